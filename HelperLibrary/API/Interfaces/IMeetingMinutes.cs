/*
 * Contract for creating meeting minutes with user ids and for reading one user's sign-offs.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface IMeetingMinutes
	{
		Task<bool> CreateMeetingMinutes(MeetingMinutes model, List<string> userIds, string managementUserId);
		Task<List<MeetingMinutes>> GetSignoffs(string userId);
	}
}
