/*
 * Lists active users and adds or edits crew through the shared helper. Only the GETs throw.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class CrewListEndpoint : ICrewListEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public CrewListEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<List<UserModel>> GetActiveUsers()
		{
			return _apiHelper.Get<List<UserModel>>("api/CrewList/GetActiveUsers");
		}

		public Task<CrewListModel> AddCrew(CrewListModel crewList)
		{
			// Returns the CrewListModel the API sends back, or null when the call fails.
			return _apiHelper.PostOrDefault<CrewListModel>("api/CrewList/AddCrew", crewList);
		}

		public Task<CrewMemberModel> GetById(int id)
		{
			return _apiHelper.Get<CrewMemberModel>($"api/CrewList/GetById?id={id}");
		}

		public Task<bool> EditCrewMember(CrewMemberModel crewMember)
		{
			// Returns false on any failure rather than throwing.
			return _apiHelper.PostOrDefault<bool>("api/CrewList/EditCrewMember", crewMember);
		}
	}
}
