/*
 * Per-employee payroll totals: hours, TotalKMs, rental, GST and overall total, without the
 * per-task breakdown of the detailed model.
 */
namespace HelperLibrary.Models
{
	public class PayrollReportModel
	{
		public string UserId { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public decimal TotalHours { get; set; }
		public int TotalKMs { get; set; }
		public decimal TotalRental { get; set; }
		public decimal TotalGST { get; set; }
		public decimal Total { get; set; }
	}
}
