/*
 * Contract for fetching and creating safety sign-offs and for listing completed ones for a set of
 * users within a date range.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface IJobEmployeeSafetySignOff
	{
		Task<JobEmployeeSafetySignOffModel> GetJSBById(int id);
		Task<bool> CreateSignOff(JobEmployeeSafetySignOffModel model);
		Task<List<JobEmployeeSafetySignOffModel>> GetCompletedJSBs(List<string> userIds, DateTime startDate, DateTime endDate);
	}
}
