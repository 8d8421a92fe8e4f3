/*
 * Flat payroll row for export, holding names rather than ids. It has a RegularHours field beside
 * TotalHours, item, rental, GST and overall totals, TotalKMs, reimbursement and notes, but no
 * detail ids or nested rentals.
 */
namespace HelperLibrary.Models
{
	public class DetailedPayrollCSVExportModel
	{
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string TaskName { get; set; }
		public decimal TotalHours { get; set; }
		public decimal RegularHours { get; set; }
		public decimal Ha { get; set; }
		public decimal HaPrice { get; set; }
		public string ItemType { get; set; }
		public decimal ItemPrice { get; set; }
		public decimal ItemHours { get; set; }
		public decimal ItemHourRate { get; set; }
		public decimal TotalRental { get; set; }
		public decimal TotalGST { get; set; }
		public decimal Total { get; set; }
		public int TotalKMs { get; set; }
		public decimal TotalReimbursement { get; set; }
		public string Notes { get; set; }
	}
}
