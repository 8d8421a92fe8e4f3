/*
 * A client's block type with the blocks assigned to it; AssignedBlocks starts as an empty list.
 */
namespace HelperLibrary.Models
{
	public class BlockTypeModel
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public int ClientId { get; set; }
		public bool Archived { get; set; }
		public List<BlockModel> AssignedBlocks { get; set; } = new();
	}
}
