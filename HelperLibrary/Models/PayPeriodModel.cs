/*
 * A pay period as an id with start and end dates.
 */
namespace HelperLibrary.Models
{
	public class PayPeriodModel
	{
		public int Id { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
	}
}
