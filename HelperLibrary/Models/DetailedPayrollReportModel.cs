/*
 * Payroll row for one employee and task, carrying a DetailIds list and rental reimbursements keyed
 * by string. PayrollListComparer collapses these rows to one per employee.
 */
namespace HelperLibrary.Models
{
	public class DetailedPayrollReportModel
	{
		public string UserId { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public int TaskId { get; set; }
		public string TaskName { get; set; }
		public decimal TotalHours { get; set; }
		public decimal Ha { get; set; }
		public decimal HaPrice { get; set; }
		public int ItemCount { get; set; }
		public decimal ItemPrice { get; set; }
		public decimal ItemHours { get; set; }
		public decimal ItemHourRate { get; set; }
		public string ItemType { get; set; }
		public int TotalKMs { get; set; }
		public decimal TotalRental { get; set; }
		public decimal TotalGST { get; set; }
		public decimal Total { get; set; }
		public Dictionary<string, RentalReimbursementModel> RentalReimbursements { get; set; } = new();
		public List<int> DetailIds { get; set; } = new();
		public string Notes { get; set; }
		public bool ShowDetails { get; set; }
	}

	/// <summary>
	/// One summary row per employee.
	/// </summary>
	public class PayrollListComparer : IEqualityComparer<DetailedPayrollReportModel>
	{
		/// <summary>
		/// The null-conditional reads let null rows compare: two null rows, or two rows whose
		/// UserId is null, are equal.
		/// </summary>
		public bool Equals(DetailedPayrollReportModel x, DetailedPayrollReportModel y) => x?.UserId == y?.UserId;
		/// <summary>
		/// A null UserId hashes to 0, matching Equals, so all such rows fall into one group. A null
		/// row itself still throws here.
		/// </summary>
		public int GetHashCode(DetailedPayrollReportModel obj) => obj.UserId?.GetHashCode() ?? 0;
	}
}
