/*
 * Flat export row for one timesheet line. Date is already text, and crew lead, client, worksite,
 * task and crew member are strings. The Ha, hour, item, vehicle and reimbursement figures sit side
 * by side with the map and invoice flags.
 */
namespace HelperLibrary.Models
{
	public class CsvExportModel
	{
		public string Date { get; set; }
		public string CrewLead { get; set; }
		public string Client { get; set; }
		public string Worksite { get; set; }
		public string Task { get; set; }
		public string CrewMember { get; set; }
		public decimal DailyHa { get; set; }
		public decimal HaPrice { get; set; }
		public decimal DailyHours { get; set; }
		public string ItemDescription { get; set; }
		public int ItemCount { get; set; }
		public decimal ItemHourRate { get; set; }
		public decimal ItemPrice { get; set; }
		public string VehicleUnit { get; set; }
		public decimal VehicleDays { get; set; }
		public decimal DayRate { get; set; }
		public int VehicleKm { get; set; }
		public decimal KmRate { get; set; }
		public decimal Reimbursement { get; set; }
		public string Notes { get; set; }
		public bool MapSubmitted { get; set; }
		public bool Invoiced { get; set; }
	}
}
