/*
 * Calls the API's Block routes through the shared helper. CreateBlock reports failure as false,
 * while the read and the status update throw on a refused call.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class BlockEndpoint : IBlockEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public BlockEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<bool> CreateBlock(BlockModel model)
		{
			return _apiHelper.PostOrDefault<bool>("api/Block/CreateBlock", model);
		}

		public Task<BlockModel> GetBlockById(int id)
		{
			return _apiHelper.Get<BlockModel>($"api/Block/GetBlockById?id={id}");
		}

		public Task UpdateBlockStatus(int id, bool mapSubmitted, bool invoiced)
		{
			// The flags go in the query, so id 7, true, false gives
			// ?id=7&mapSubmitted=True&invoiced=False. The body is JSON null.
			return _apiHelper.Post($"api/Block/UpdateBlockStatus?id={id}&mapSubmitted={mapSubmitted}&invoiced={invoiced}", null);
		}
	}
}
