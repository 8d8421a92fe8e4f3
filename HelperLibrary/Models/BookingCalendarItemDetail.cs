/*
 * Pairs a status string with an integer available count.
 */
namespace HelperLibrary.Models
{
	public class BookingCalendarItemDetail
	{
		public string status { get; set; }
		public int available { get; set; }
	}
}
