/*
 * Posts the credentials as a form, and on success stores the token, gives it to the API helper,
 * loads the signed-in user into the injected logged-in model and has the state provider announce
 * the new user; LogOut removes the stored token, clears the helper and the model and announces the
 * anonymous state. Both cast the injected provider to AuthStateProvider, so any other registered
 * provider makes the cast throw.
 */
using Blazored.LocalStorage;
using HelperLibrary.API;
using HelperLibrary.API.APIModels;
using JalvoDor.Models;
using Microsoft.AspNetCore.Components.Authorization;
using System.Net.Http.Json;

namespace JalvoDor.Authentication
{
	/// <summary>
	/// Signs in against the API's token route, keeps the token in local storage and tells the
	/// AuthStateProvider; LogOut undoes all of it.
	/// </summary>
	public class AuthenticationService : IAuthenticationService
	{
		/// <summary>
		/// AuthStateProvider reads the token back from local storage under this same key.
		/// </summary>
		public const string TokenKey = "authToken";
		private readonly IAPIHelper _apiHelper;
		private readonly ILoggedInUserModel _loggedInUser;
		private readonly AuthenticationStateProvider _authStateProvider;
		private readonly ILocalStorageService _localStorage;

		public AuthenticationService(IAPIHelper apiHelper, ILoggedInUserModel loggedInUser, AuthenticationStateProvider authStateProvider, ILocalStorageService localStorage)
		{
			_apiHelper = apiHelper;
			_loggedInUser = loggedInUser;
			_authStateProvider = authStateProvider;
			_localStorage = localStorage;
		}

		/// <summary>
		/// Returns null when the API refuses the email and password.
		/// </summary>
		public async Task<AuthenticatedUserModel> Login(AuthenticationUserModel userForAuthentication)
		{
			// The token route takes form fields rather than JSON, named as in the OAuth password
			// grant.
			var data = new FormUrlEncodedContent(new[]
			{
				new KeyValuePair<string, string>("grant_type", "password"),
				new KeyValuePair<string, string>("username", userForAuthentication.Email),
				new KeyValuePair<string, string>("password", userForAuthentication.Password)
			});
			using HttpResponseMessage response = await _apiHelper.ApiClient.PostAsync("token", data);
			if (!response.IsSuccessStatusCode)
				return null;

			var result = await response.Content.ReadFromJsonAsync<AuthenticatedUserModel>();
			await _localStorage.SetItemAsync(TokenKey, result.Access_Token);
			// Set before the GetLoggedInUser request so that request can carry the new token.
			_apiHelper.SetToken(result.Access_Token);
			var user = await _apiHelper.Get<LoggedInUserModel>("api/User/GetLoggedInUser");
			// Fields are copied onto the injected model one by one instead of replacing the
			// object.
			_loggedInUser.Id = user.Id;
			_loggedInUser.EmailAddress = user.EmailAddress;
			_loggedInUser.FirstName = user.FirstName;
			_loggedInUser.LastName = user.LastName;
			_loggedInUser.Token = result.Access_Token;
			((AuthStateProvider)_authStateProvider).NotifyUserAuthentication(result.Access_Token);
			return result;
		}

		public async Task LogOut()
		{
			await _localStorage.RemoveItemAsync(TokenKey);
			_apiHelper.ClearToken();
			_loggedInUser.ResetUserModel();
			((AuthStateProvider)_authStateProvider).NotifyUserLogout();
		}
	}
}
