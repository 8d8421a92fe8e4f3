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

		public async Task<OpsRecordModel> CreateOpsRecord(OpsRecordModel model)
		{
			try
			{
				return await _apiHelper.Post<OpsRecordModel>("api/OpsRecord/CreateOpsRecord", model);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return null;
			}
		}

		public async Task<bool> EditOpsRecord(OpsRecordModel model)
		{
			try
			{
				return await _apiHelper.Post<bool>("api/OpsRecord/EditOpsRecord", model);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}

		public async Task<bool> DeleteOpsRecord(OpsRecordModel model)
		{
			try
			{
				return await _apiHelper.Post<bool>("api/OpsRecord/DeleteOpsRecord", model);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}

		public Task<List<OpsPestModel>> GetSelectedPests(int id)
		{
			return _apiHelper.Get<List<OpsPestModel>>($"api/OpsRecord/GetSelectedPests?id={id}");
		}

		public Task<List<UserModel>> GetCertifiedUsers()
		{
			return _apiHelper.Get<List<UserModel>>("api/OpsRecord/GetCertifiedUsers");
		}

		public async Task<bool> CreateSignout(HerbicideSignoutModel model)
		{
			try
			{
				return await _apiHelper.Post<bool>("api/OpsRecord/CreateSignout", model);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}

		public async Task<bool> EditSignout(HerbicideSignoutModel model)
		{
			try
			{
				return await _apiHelper.Post<bool>("api/OpsRecord/EditSignout", model);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}

		public Task<HerbicideSignoutModel> GetSignoutById(int id)
		{
			return _apiHelper.Get<HerbicideSignoutModel>($"api/OpsRecord/GetSignoutById?id={id}");
		}

		public Task<List<HerbicideSignoutSummaryModel>> GetSignoutSummaryByUser(string userId, int clientId)
		{
			return _apiHelper.Get<List<HerbicideSignoutSummaryModel>>($"api/OpsRecord/GetSignoutSummaryByUser?userId={Uri.EscapeDataString(userId ?? "")}&clientId={clientId}");
		}
	}
}
