/*
 * The sign-in and sign-out pair that AuthenticationService implements.
 */
using JalvoDor.Models;

namespace JalvoDor.Authentication
{
	public interface IAuthenticationService
	{
		Task<AuthenticatedUserModel> Login(AuthenticationUserModel userForAuthentication);
		Task LogOut();
	}
}
