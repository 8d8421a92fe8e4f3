/*
 * One priced item linked to a work item and item type, with the client as text, species,
 * description, a RequestKey and an archive flag.
 */
namespace HelperLibrary.Models
{
	public class ItemModel
	{
		public int Id { get; set; }
		public int WorkItemId { get; set; }
		public string Client { get; set; }
		public int ItemTypeId { get; set; }
		public string RequestKey { get; set; }
		public string Species { get; set; }
		public string Description { get; set; }
		public decimal Price { get; set; }
		public bool Archived { get; set; }
	}
}
