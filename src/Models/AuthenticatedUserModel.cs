/*
 * Holds the access token and user name of a signed-in user.
 */
namespace JalvoDor.Models
{
	public class AuthenticatedUserModel
	{
		public string Access_Token { get; set; }
		public string UserName { get; set; }
	}
}
