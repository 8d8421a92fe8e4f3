/*
 * Contract for fetching an item by id and editing it.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface IItemEndpoint
	{
		Task<ItemModel> GetItemById(int id);
		Task<bool> EditItem(ItemModel model);
	}
}
