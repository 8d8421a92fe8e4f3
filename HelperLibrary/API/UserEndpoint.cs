/*
 * Sends user, role, certificate and campsite-assignment requests. Each method builds a relative
 * route under api/User, adds any query value, and returns the injected IAPIHelper's task without
 * awaiting it. Reads use Get, and writes send the model as the body.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class UserEndpoint : IUserEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public UserEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<List<UserModel>> GetAllUsers()
		{
			return _apiHelper.Get<List<UserModel>>("api/User/GetAllUsers");
		}

		public Task<List<UserModel>> GetAllCampsiteUsers()
		{
			return _apiHelper.Get<List<UserModel>>("api/User/GetAllCampsiteUsers");
		}

		public Task<UserModel> GetUserById(string id)
		{
			// A null id becomes an empty string before escaping, so the query ends in id= instead
			// of throwing. Escaping turns "a b&c" into "a%20b%26c", so an ampersand cannot start a
			// new query field.
			return _apiHelper.Get<UserModel>($"api/User/GetUserById?id={Uri.EscapeDataString(id ?? "")}");
		}

		public Task<Dictionary<string, string>> GetAllRoles(string accessLevel)
		{
			return _apiHelper.Get<Dictionary<string, string>>($"api/User/GetAllRoles?accessLevel={Uri.EscapeDataString(accessLevel ?? "")}");
		}

		public Task<List<CertificateModel>> GetUserCertificates(string id)
		{
			return _apiHelper.Get<List<CertificateModel>>($"api/User/GetUserCertificates?id={Uri.EscapeDataString(id ?? "")}");
		}

		public Task<bool> EditUser(UserModel user)
		{
			return _apiHelper.PostOrDefault<bool>("api/User/EditUser", user);
		}

		public Task<List<CampsiteModel>> GetAllCampsiteCategories()
		{
			return _apiHelper.Get<List<CampsiteModel>>("api/User/GetAllCampsiteCategories");
		}

		public Task<List<CampsiteUserAssignment>> GetCampsiteUserAssignment(string userId)
		{
			return _apiHelper.Get<List<CampsiteUserAssignment>>($"api/User/GetCampsiteUserAssignment?userId={Uri.EscapeDataString(userId ?? "")}");
		}

		public Task<bool> SaveCampsiteAssignment(List<CampsiteUserAssignment> assignments, string userId)
		{
			// The user id goes in the query string and the whole assignment list is the body.
			return _apiHelper.Post<bool>($"api/User/SaveCampsiteAssignment?userId={Uri.EscapeDataString(userId ?? "")}", assignments);
		}
	}
}
