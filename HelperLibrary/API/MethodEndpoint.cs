/*
 * Lists all methods through the shared helper. A refused call throws with the API's message.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class MethodEndpoint : IMethodEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public MethodEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<List<MethodModel>> GetAll()
		{
			return _apiHelper.Get<List<MethodModel>>("api/Method/GetAll");
		}
	}
}
