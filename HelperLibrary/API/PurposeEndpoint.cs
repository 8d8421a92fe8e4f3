/*
 * Lists all purposes through the shared helper. A refused call throws with the API's message.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class PurposeEndpoint : IPurposeEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public PurposeEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<List<PurposeModel>> GetAll()
		{
			return _apiHelper.Get<List<PurposeModel>>("api/Purpose/GetAll");
		}
	}
}
