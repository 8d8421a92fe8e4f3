/*
 * Contract for listing active users and for adding, fetching and editing crew.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface ICrewListEndpoint
	{
		Task<List<UserModel>> GetActiveUsers();
		Task<CrewListModel> AddCrew(CrewListModel crewList);
		Task<CrewMemberModel> GetById(int id);
		Task<bool> EditCrewMember(CrewMemberModel crewMember);
	}
}
