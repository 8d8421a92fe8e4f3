/*
 * Groups the bookings for one site name, starting with an empty list.
 */
namespace HelperLibrary.Models
{
	public class CustomerBookingList
	{
		public string sitename { get; set; }
		public List<BookingItem> bookingList { get; set; } = new();
	}
}
