/*
 * Contract for user administration: listing users, fetching one by string id, and getting the
 * roles for an access level as a string-to-string map. It also covers certificates, user edits,
 * and reading and saving a user's campsite assignments.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface IUserEndpoint
	{
		Task<List<UserModel>> GetAllUsers();
		Task<List<UserModel>> GetAllCampsiteUsers();
		Task<UserModel> GetUserById(string id);
		Task<Dictionary<string, string>> GetAllRoles(string accessLevel);
		Task<List<CertificateModel>> GetUserCertificates(string id);
		Task<bool> EditUser(UserModel user);
		Task<List<CampsiteModel>> GetAllCampsiteCategories();
		Task<List<CampsiteUserAssignment>> GetCampsiteUserAssignment(string userId);
		Task<bool> SaveCampsiteAssignment(List<CampsiteUserAssignment> assignments, string userId);
	}
}
