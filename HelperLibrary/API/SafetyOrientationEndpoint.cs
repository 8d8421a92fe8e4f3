/*
 * Lists the completed safety orientation sign-offs for several users in a date range.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class SafetyOrientationEndpoint : ISafetyOrientationEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public SafetyOrientationEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<List<SafetyOrientation>> GetCompletedSignoffs(List<string> userIds, DateTime startDate, DateTime endDate)
		{
			// Builds one userIds pair per id, then adds the two dates in the "s" format. A null
			// list throws before anything is sent.
			return _apiHelper.Get<List<SafetyOrientation>>($"api/SafetyOrientation/GetCompletedSignoffs?{string.Join("&", userIds.Select(x => $"userIds={Uri.EscapeDataString(x)}"))}&startDate={startDate:s}&endDate={endDate:s}");
		}
	}
}
