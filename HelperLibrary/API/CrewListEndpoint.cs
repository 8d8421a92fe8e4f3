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

		public async Task<CrewListModel> AddCrew(CrewListModel crewList)
		{
			try
			{
				return await _apiHelper.Post<CrewListModel>("api/CrewList/AddCrew", crewList);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return null;
			}
		}

		public Task<CrewMemberModel> GetById(int id)
		{
			return _apiHelper.Get<CrewMemberModel>($"api/CrewList/GetById?id={id}");
		}

		public async Task<bool> EditCrewMember(CrewMemberModel crewMember)
		{
			try
			{
				return await _apiHelper.Post<bool>("api/CrewList/EditCrewMember", crewMember);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}
	}
}
