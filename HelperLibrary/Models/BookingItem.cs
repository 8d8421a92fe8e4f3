/*
 * One booking with its line items, customer name and email, and custom fields. paidTotal and total
 * are int, so they hold whole numbers only, while start here is a DateTime.
 */
namespace HelperLibrary.Models
{
	public class BookingItem
	{
		public string statusId { get; set; }
		public List<BookingLineItem> lineItems { get; set; } = new();
		public string code { get; set; }
		public string itemSummary { get; set; }
		public string firstName { get; set; }
		public string lastName { get; set; }
		public string email { get; set; }
		public BookingFields fields { get; set; }
		public int paidTotal { get; set; }
		public int total { get; set; }
		public DateTime start { get; set; }
		public string sitename { get; set; }
	}
}
