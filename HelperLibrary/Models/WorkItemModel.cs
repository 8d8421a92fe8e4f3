namespace HelperLibrary.Models
{
	public class WorkItemModel
	{
		public string Project { get; set; }
		public int Id { get; set; }
		public bool Archived { get; set; }
		public int ClientId { get; set; }
		public List<ItemModel> AssignedItems { get; set; } = new();
		public bool IsRental { get; set; }
	}
}
