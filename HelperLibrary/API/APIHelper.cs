/*
 * Wraps one HttpClient, built from the "api" configuration value, and every endpoint class sends
 * its JSON requests through it. SetToken puts a bearer header on all later calls until ClearToken
 * removes it. Get and Post throw when the status is not a success. The OrDefault variants catch
 * that and return default(T) instead.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using Microsoft.Extensions.Configuration;

namespace HelperLibrary.API
{
	/// <summary>
	/// Owns the HttpClient pointed at the API address of the "api" setting. A call the API
	/// refuses throws, with the API's own message when it sends one.
	/// </summary>
	public class APIHelper : IAPIHelper
	{
		public HttpClient ApiClient { get; }

		public APIHelper(IConfiguration config)
		{
			// A missing "api" setting makes new Uri throw, so construction fails before any call
			// is made.
			ApiClient = new HttpClient { BaseAddress = new Uri(config["api"]) };
			ApiClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
		}

		public void SetToken(string token)
		{
			// This changes the shared default headers, so it affects every endpoint that uses this
			// instance.
			ApiClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("bearer", token);
		}

		public void ClearToken()
		{
			ApiClient.DefaultRequestHeaders.Authorization = null;
		}

		public async Task<T> Get<T>(string route)
		{
			using HttpResponseMessage response = await ApiClient.GetAsync(route);
			await EnsureSuccess(response);
			return await response.Content.ReadFromJsonAsync<T>();
		}

		public async Task<T> Post<T>(string route, object body)
		{
			using HttpResponseMessage response = await ApiClient.PostAsJsonAsync(route, body);
			await EnsureSuccess(response);
			return await response.Content.ReadFromJsonAsync<T>();
		}

		public async Task Post(string route, object body)
		{
			using HttpResponseMessage response = await ApiClient.PostAsJsonAsync(route, body);
			await EnsureSuccess(response);
		}

		public async Task<T> GetOrDefault<T>(string route)
		{
			try
			{
				return await Get<T>(route);
			}
			catch (Exception ex)
			{
				// Every exception is caught here, network and JSON errors included, so the caller
				// sees only default(T): false, null or zero.
				Console.WriteLine(ex.Message);
				return default;
			}
		}

		public async Task<T> PostOrDefault<T>(string route, object body)
		{
			try
			{
				return await Post<T>(route, body);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return default;
			}
		}

		private static async Task EnsureSuccess(HttpResponseMessage response)
		{
			if (response.IsSuccessStatusCode)
				return;
			string message = await response.Content.ReadAsStringAsync();
			// The body is trimmed of quotes because a JSON string arrives quoted, so "\"Not
			// found\"" becomes Not found. An empty or blank body falls back to the reason phrase.
			throw new Exception(string.IsNullOrWhiteSpace(message) ? response.ReasonPhrase : message.Trim('"'));
		}
	}
}
