/*
 * One booked line with start and end kept as raw strings, plus its sku.
 */
namespace HelperLibrary.Models
{
	public class BookingLineItem
	{
		public string start { get; set; }
		public string end { get; set; }
		public string sku { get; set; }
	}
}
