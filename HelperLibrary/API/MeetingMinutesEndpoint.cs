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

		public async Task<bool> CreateMeetingMinutes(MeetingMinutes model, List<string> userIds, string managementUserId)
		{
			try
			{
				return await _apiHelper.Post<bool>($"api/MeetingMinutes/CreateMeetingMinutes?{string.Join("&", userIds.Select(x => $"userIds={Uri.EscapeDataString(x)}"))}&managementUserId={Uri.EscapeDataString(managementUserId ?? "")}", model);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}

		public Task<List<MeetingMinutes>> GetSignoffs(string userId)
		{
			return _apiHelper.Get<List<MeetingMinutes>>($"api/MeetingMinutes/GetSignoffs?userId={Uri.EscapeDataString(userId ?? "")}");
		}
	}
}
