/*
 * Creates meeting minutes and lists a user's sign-offs through the shared helper.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class MeetingMinutesEndpoint : IMeetingMinutes
	{
		private readonly IAPIHelper _apiHelper;

		public MeetingMinutesEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<bool> CreateMeetingMinutes(MeetingMinutes model, List<string> userIds, string managementUserId)
		{
			// The minutes travel as the JSON body, while the user ids, one userIds pair each, and
			// the management user id go in the query. Any failure returns false.
			return _apiHelper.PostOrDefault<bool>($"api/MeetingMinutes/CreateMeetingMinutes?{string.Join("&", userIds.Select(x => $"userIds={Uri.EscapeDataString(x)}"))}&managementUserId={Uri.EscapeDataString(managementUserId ?? "")}", model);
		}

		public Task<List<MeetingMinutes>> GetSignoffs(string userId)
		{
			return _apiHelper.Get<List<MeetingMinutes>>($"api/MeetingMinutes/GetSignoffs?userId={Uri.EscapeDataString(userId ?? "")}");
		}
	}
}
