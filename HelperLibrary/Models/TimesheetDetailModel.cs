/*
 * One timesheet line for a crew member on a date. Client, task, billing unit, block type and
 * worksite are int values, alongside DailyHa, HaPrice, hours and notes. The lists of items,
 * rentals and vehicle use start empty.
 */
using System.ComponentModel.DataAnnotations;

namespace HelperLibrary.Models
{
	public class TimesheetDetailModel
	{
		public int Id { get; set; }
		public DateTime Date { get; set; }
		public string CrewMember { get; set; }
		public int Client { get; set; }
		public int WorkTask { get; set; }
		public int BillingUnit { get; set; }
		public int BlockType { get; set; }
		public int Worksite { get; set; }
		public decimal DailyHa { get; set; }
		public decimal HaPrice { get; set; }
		public List<TimesheetItemModel> TimesheetItems { get; set; } = new();
		public List<RentalReimbursementModel> RentalList { get; set; } = new();
		/// <summary>
		/// Both bounds are inclusive: 0 fails, 0.01 and 24 pass, and 24.5 fails.
		/// </summary>
		[Range(typeof(decimal), "0.01", "24", ErrorMessage = "Please make sure you enter more than 0 hours and less than 24.")]
		public decimal Hours { get; set; }
		public string Notes { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public int OpsRecordId { get; set; }
		public List<VehicleUseModel> VehicleUse { get; set; } = new();
		public bool MapSubmitted { get; set; }
		public bool Invoiced { get; set; }
	}
}
