/*
 * Contract with a single call that lists every item type.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface IItemTypeEndpoint
	{
		Task<List<ItemTypeModel>> GetAll();
	}
}
