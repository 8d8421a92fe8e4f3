/*
 * Fetches an item by id, which throws on a refused call, and edits one, which returns false on any
 * failure.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class ItemEndpoint : IItemEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public ItemEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<ItemModel> GetItemById(int id)
		{
			return _apiHelper.Get<ItemModel>($"api/Item/GetItemById?id={id}");
		}

		public Task<bool> EditItem(ItemModel model)
		{
			return _apiHelper.PostOrDefault<bool>("api/Item/EditItem", model);
		}
	}
}
