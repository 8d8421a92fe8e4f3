namespace HelperLibrary.API.APIModels
{
	/// <summary>
	/// The signed-in user, held for the whole tab.
	/// </summary>
	public interface ILoggedInUserModel
	{
		string Id { get; set; }
		string EmailAddress { get; set; }
		string FirstName { get; set; }
		string LastName { get; set; }
		string Token { get; set; }
		void ResetUserModel();
	}
}
