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

		public async Task<bool> EditItem(ItemModel model)
		{
			try
			{
				return await _apiHelper.Post<bool>("api/Item/EditItem", model);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}
	}
}
