/*
 * Holds the signed-in user's details and bearer token. ResetUserModel sets all five to empty
 * strings, not null.
 */
namespace HelperLibrary.API.APIModels
{
	public class LoggedInUserModel : ILoggedInUserModel
	{
		public string Id { get; set; }
		public string EmailAddress { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string Token { get; set; }

		public void ResetUserModel()
		{
			Id = "";
			EmailAddress = "";
			FirstName = "";
			LastName = "";
			Token = "";
		}
	}
}
