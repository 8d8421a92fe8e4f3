/*
 * Carries one item's ids, count, price (also as text), hours, hourly rate and a selected group id
 * held as a string.
 */
namespace HelperLibrary.Models
{
	public class TimesheetItemModel
	{
		public int ItemId { get; set; }
		public int ItemTypeId { get; set; }
		public int ItemCount { get; set; }
		public decimal ItemPrice { get; set; }
		public decimal ItemHours { get; set; }
		public string ItemPriceString { get; set; }
		public string SelectedItemGroupId { get; set; }
		public decimal ItemHourRate { get; set; }
	}
}
