/*
 * Lists all item types through the shared helper. A refused call throws with the API's message.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class ItemTypeEndpoint : IItemTypeEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public ItemTypeEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<List<ItemTypeModel>> GetAll()
		{
			return _apiHelper.Get<List<ItemTypeModel>>("api/ItemType/GetAll");
		}
	}
}
