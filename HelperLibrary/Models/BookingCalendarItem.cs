/*
 * A named calendar entry holding per-status availability details, starting with an empty details
 * list.
 */
namespace HelperLibrary.Models
{
	public class BookingCalendarItem
	{
		public string name { get; set; }
		public List<BookingCalendarItemDetail> details { get; set; } = new();
	}
}
