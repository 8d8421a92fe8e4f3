/*
 * Ties a timesheet id and crew lead id to a pay period, a status, and detail and ops lists, each
 * starting non-null and empty.
 */
namespace HelperLibrary.Models
{
	public class TimesheetModel
	{
		public int Id { get; set; }
		public PayPeriodModel PayPeriod { get; set; } = new();
		public string CrewLeadId { get; set; }
		public TimesheetStatusModel Status { get; set; } = new();
		public List<TimesheetDetailModel> TimesheetDetails { get; set; } = new();
		public List<TimesheetOpsModel> TimesheetOps { get; set; } = new();
	}
}
