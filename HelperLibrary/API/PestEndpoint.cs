/*
 * Lists all pests through the shared helper. A refused call throws with the API's message.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class PestEndpoint : IPestEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public PestEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<List<PestModel>> GetAll()
		{
			return _apiHelper.Get<List<PestModel>>("api/Pest/GetAll");
		}
	}
}
