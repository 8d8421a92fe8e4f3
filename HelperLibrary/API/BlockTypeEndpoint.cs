/*
 * Reads and edits block types through the shared helper. Every read throws when the API refuses,
 * while EditBlockType returns false instead.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class BlockTypeEndpoint : IBlockTypeEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public BlockTypeEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<BlockTypeModel> GetBlockTypeById(int id)
		{
			return _apiHelper.Get<BlockTypeModel>($"api/BlockType/GetBlockTypeById?id={id}");
		}

		public Task<List<BlockTypeModel>> GetAll()
		{
			return _apiHelper.Get<List<BlockTypeModel>>("api/BlockType/GetAll");
		}

		public Task<List<BlockTypeModel>> GetActiveBlockTypes()
		{
			return _apiHelper.Get<List<BlockTypeModel>>("api/BlockType/GetActiveBlockTypes");
		}

		public Task<bool> EditBlockType(BlockTypeModel model)
		{
			// False means either that the API returned false or that the call failed, and the two
			// cannot be told apart here.
			return _apiHelper.PostOrDefault<bool>("api/BlockType/EditBlockType", model);
		}
	}
}
