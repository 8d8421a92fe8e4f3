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

		public async Task<bool> CreateBlock(BlockModel model)
		{
			try
			{
				return await _apiHelper.Post<bool>("api/Block/CreateBlock", model);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}

		public Task<BlockModel> GetBlockById(int id)
		{
			return _apiHelper.Get<BlockModel>($"api/Block/GetBlockById?id={id}");
		}

		public Task UpdateBlockStatus(int id, bool mapSubmitted, bool invoiced)
		{
			return _apiHelper.Post($"api/Block/UpdateBlockStatus?id={id}&mapSubmitted={mapSubmitted}&invoiced={invoiced}", null);
		}
	}
}
