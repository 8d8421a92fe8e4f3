/*
 * Contract for reading block types, either all or only the active ones, and for editing one.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface IBlockTypeEndpoint
	{
		Task<BlockTypeModel> GetBlockTypeById(int id);
		Task<List<BlockTypeModel>> GetAll();
		Task<List<BlockTypeModel>> GetActiveBlockTypes();
		Task<bool> EditBlockType(BlockTypeModel model);
	}
}
