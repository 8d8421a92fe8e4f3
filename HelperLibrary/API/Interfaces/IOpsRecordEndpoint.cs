/*
 * Contract for ops records (list, fetch, create, edit, delete and selected pests), for certified
 * users, and for herbicide sign-outs, which are created, edited, fetched by id or summarized per
 * user and client.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface IOpsRecordEndpoint
	{
		Task<List<OpsRecordModel>> GetAll();
		Task<OpsRecordModel> GetOpsRecordById(int id);
		Task<OpsRecordModel> CreateOpsRecord(OpsRecordModel model);
		Task<bool> EditOpsRecord(OpsRecordModel model);
		Task<bool> DeleteOpsRecord(OpsRecordModel model);
		Task<List<OpsPestModel>> GetSelectedPests(int id);
		Task<List<UserModel>> GetCertifiedUsers();
		Task<bool> CreateSignout(HerbicideSignoutModel model);
		Task<bool> EditSignout(HerbicideSignoutModel model);
		Task<HerbicideSignoutModel> GetSignoutById(int id);
		Task<List<HerbicideSignoutSummaryModel>> GetSignoutSummaryByUser(string userId, int clientId);
	}
}
