namespace HelperLibrary.API
{
	/// <summary>
	/// The one HttpClient the endpoints call the web API with, and the bearer token it sends.
	/// </summary>
	public interface IAPIHelper
	{
		HttpClient ApiClient { get; }
		void SetToken(string token);
		void ClearToken();
		Task<T> Get<T>(string route);
		Task<T> Post<T>(string route, object body);
		Task Post(string route, object body);
		/// <summary>
		/// As Get and Post, but a call the API refuses gives default(T) (false, null): what the
		/// pages check for.
		/// </summary>
		Task<T> GetOrDefault<T>(string route);
		Task<T> PostOrDefault<T>(string route, object body);
	}
}
