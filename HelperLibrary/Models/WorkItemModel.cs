/*
 * A client's work item with assigned items and archive and rental flags; [Required] makes
 * validation reject a null, empty or blank Project.
 */
using System.ComponentModel.DataAnnotations;

namespace HelperLibrary.Models
{
	public class WorkItemModel
	{
		[Required]
		public string Project { get; set; }
		public int Id { get; set; }
		public bool Archived { get; set; }
		public int ClientId { get; set; }
		public List<ItemModel> AssignedItems { get; set; } = new();
		public bool IsRental { get; set; }
	}
}
