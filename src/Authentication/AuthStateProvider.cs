/*
 * Reads the saved token on every state request, hands it to the API helper and turns it into a
 * claims principal; with no saved token it returns one shared anonymous state. The Notify methods
 * push a new state to subscribers without reading or writing storage, so the caller keeps storage
 * in step.
 */
using Blazored.LocalStorage;
using HelperLibrary.API;
using Microsoft.AspNetCore.Components.Authorization;
using System.Security.Claims;
using System.Text.Json;

namespace JalvoDor.Authentication
{
	/// <summary>
	/// Builds the signed-in user from the JWT kept in local storage: each claim of the token's
	/// payload becomes a claim, one per value where the payload holds a list (the roles).
	/// </summary>
	public class AuthStateProvider : AuthenticationStateProvider
	{
		private readonly ILocalStorageService _localStorage;
		private readonly IAPIHelper _apiHelper;
		/// <summary>
		/// An identity built without an authentication type reports IsAuthenticated as false, so
		/// this one instance serves every signed-out answer.
		/// </summary>
		private readonly AuthenticationState _anonymous = new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity()));

		public AuthStateProvider(ILocalStorageService localStorage, IAPIHelper apiHelper)
		{
			_localStorage = localStorage;
			_apiHelper = apiHelper;
		}

		public override async Task<AuthenticationState> GetAuthenticationStateAsync()
		{
			string token = await _localStorage.GetItemAsync<string>(AuthenticationService.TokenKey);
			if (string.IsNullOrWhiteSpace(token))
				return _anonymous;
			// Giving the helper the stored token here means API calls carry it whenever the state
			// is rebuilt, not only right after Login.
			_apiHelper.SetToken(token);
			return BuildState(token);
		}

		public void NotifyUserAuthentication(string token)
		{
			NotifyAuthenticationStateChanged(Task.FromResult(BuildState(token)));
		}

		public void NotifyUserLogout()
		{
			NotifyAuthenticationStateChanged(Task.FromResult(_anonymous));
		}

		private static AuthenticationState BuildState(string token)
		{
			// The non-empty authentication type is what makes this identity count as
			// authenticated.
			return new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity(ParseClaims(token), "jwtAuthType")));
		}

		private static IEnumerable<Claim> ParseClaims(string jwt)
		{
			// The payload is the second dot-separated part, in base64url; swapping - and _ back to
			// + and / gives plain base64.
			string payload = jwt.Split('.')[1].Replace('-', '+').Replace('_', '/');
			// Pads to a multiple of 4: a 22-character payload gets (4 - 2) % 4 = 2 '=' signs, a
			// 24-character one gets (4 - 0) % 4 = 0.
			payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
			var values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(Convert.FromBase64String(payload));
			foreach (var pair in values)
			{
				// A list value gives one claim per element; a JSON string element yields its text
				// without quotes.
				if (pair.Value.ValueKind == JsonValueKind.Array)
				{
					foreach (var item in pair.Value.EnumerateArray())
						yield return new Claim(pair.Key, item.ToString());
				}
				else
				{
					// Numbers and booleans become their raw JSON text, so a numeric exp stays a
					// digit string.
					yield return new Claim(pair.Key, pair.Value.ToString());
				}
			}
		}
	}
}
