/*
 * Fetches, creates and lists safety sign-offs. CreateSignOff uses Post rather than PostOrDefault,
 * so a refused call throws instead of returning false.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class JobEmployeeSafetySignOffEndpoint : IJobEmployeeSafetySignOff
	{
		private readonly IAPIHelper _apiHelper;

		public JobEmployeeSafetySignOffEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<JobEmployeeSafetySignOffModel> GetJSBById(int id)
		{
			return _apiHelper.Get<JobEmployeeSafetySignOffModel>($"api/JobEmployeeSafetySignOff/GetJSBById?id={id}");
		}

		public Task<bool> CreateSignOff(JobEmployeeSafetySignOffModel model)
		{
			return _apiHelper.Post<bool>("api/JobEmployeeSafetySignOff/CreateSignOff", model);
		}

		public Task<List<JobEmployeeSafetySignOffModel>> GetCompletedJSBs(List<string> userIds, DateTime startDate, DateTime endDate)
		{
			// Each user id becomes its own escaped pair, so ids a and b give
			// ?userIds=a&userIds=b&startDate=.... A null list throws before any request is sent.
			return _apiHelper.Get<List<JobEmployeeSafetySignOffModel>>($"api/JobEmployeeSafetySignOff/GetCompletedJSBs?{string.Join("&", userIds.Select(x => $"userIds={Uri.EscapeDataString(x)}"))}&startDate={startDate:s}&endDate={endDate:s}");
		}
	}
}
