/*
 * Sends ops record and herbicide sign-out requests to the API's OpsRecord routes through the
 * shared helper. Writes use PostOrDefault, so they return false or null on any failure, while
 * reads use Get and throw.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class OpsRecordEndpoint : IOpsRecordEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public OpsRecordEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<List<OpsRecordModel>> GetAll()
		{
			return _apiHelper.Get<List<OpsRecordModel>>("api/OpsRecord/GetAll");
		}

		public Task<OpsRecordModel> GetOpsRecordById(int id)
		{
			return _apiHelper.Get<OpsRecordModel>($"api/OpsRecord/GetOpsRecordById?id={id}");
		}

		public Task<OpsRecordModel> CreateOpsRecord(OpsRecordModel model)
		{
			// Returns the record the API sends back, or null when the call fails.
			return _apiHelper.PostOrDefault<OpsRecordModel>("api/OpsRecord/CreateOpsRecord", model);
		}

		public Task<bool> EditOpsRecord(OpsRecordModel model)
		{
			return _apiHelper.PostOrDefault<bool>("api/OpsRecord/EditOpsRecord", model);
		}

		public Task<bool> DeleteOpsRecord(OpsRecordModel model)
		{
			// Deletion is a POST that carries the whole record as its body, not just an id.
			return _apiHelper.PostOrDefault<bool>("api/OpsRecord/DeleteOpsRecord", model);
		}

		public Task<List<OpsPestModel>> GetSelectedPests(int id)
		{
			return _apiHelper.Get<List<OpsPestModel>>($"api/OpsRecord/GetSelectedPests?id={id}");
		}

		public Task<List<UserModel>> GetCertifiedUsers()
		{
			return _apiHelper.Get<List<UserModel>>("api/OpsRecord/GetCertifiedUsers");
		}

		public Task<bool> CreateSignout(HerbicideSignoutModel model)
		{
			return _apiHelper.PostOrDefault<bool>("api/OpsRecord/CreateSignout", model);
		}

		public Task<bool> EditSignout(HerbicideSignoutModel model)
		{
			// As with CreateSignout, false covers both a refused edit and a failed request.
			return _apiHelper.PostOrDefault<bool>("api/OpsRecord/EditSignout", model);
		}

		public Task<HerbicideSignoutModel> GetSignoutById(int id)
		{
			return _apiHelper.Get<HerbicideSignoutModel>($"api/OpsRecord/GetSignoutById?id={id}");
		}

		public Task<List<HerbicideSignoutSummaryModel>> GetSignoutSummaryByUser(string userId, int clientId)
		{
			// A null userId goes out as an empty value, and clientId narrows the summary to one
			// client.
			return _apiHelper.Get<List<HerbicideSignoutSummaryModel>>($"api/OpsRecord/GetSignoutSummaryByUser?userId={Uri.EscapeDataString(userId ?? "")}&clientId={clientId}");
		}
	}
}
