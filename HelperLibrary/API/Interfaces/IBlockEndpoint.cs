/*
 * Contract for creating and fetching blocks and for setting their map-submitted and invoiced
 * flags.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface IBlockEndpoint
	{
		Task<bool> CreateBlock(BlockModel model);
		Task<BlockModel> GetBlockById(int id);
		Task UpdateBlockStatus(int id, bool mapSubmitted, bool invoiced);
	}
}
