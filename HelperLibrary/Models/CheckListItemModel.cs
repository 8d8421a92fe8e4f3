/*
 * One checklist question with its category and three separate bools: RequiresYes, RequiresNo and
 * RequiresNA.
 */
namespace HelperLibrary.Models
{
	public class CheckListItemModel
	{
		public int Id { get; set; }
		public string Description { get; set; }
		public string Category { get; set; }
		public bool Archived { get; set; }
		public bool RequiresYes { get; set; }
		public bool RequiresNo { get; set; }
		public bool RequiresNA { get; set; }
	}
}
