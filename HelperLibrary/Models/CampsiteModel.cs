/*
 * A campsite record: its name, its own Id, two separate category ids, and a first-come-first-serve
 * flag.
 */
namespace HelperLibrary.Models
{
	public class CampsiteModel
	{
		public string CampsiteName { get; set; }
		public int CheckfrontCategoryId { get; set; }
		public int RelatedCampsiteCategoryId { get; set; }
		public int Id { get; set; }
		public bool IsFirstComeFirstServeCategory { get; set; }
	}
}
