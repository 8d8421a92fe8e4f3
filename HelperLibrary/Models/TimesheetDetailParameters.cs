/*
 * Bundles an optional date range, id lists for clients, tasks, sites, crew members and crew leads,
 * a bool list, one detail and a timesheet id, with paging that starts at page 1 of 20.
 */
namespace HelperLibrary.Models
{
	public class TimesheetDetailParameters
	{
		public DateTime? StartDate { get; set; }
		public DateTime? EndDate { get; set; }
		public List<int> ClientId { get; set; } = new();
		public List<int> WorkTaskId { get; set; } = new();
		public List<int> WorkSiteId { get; set; } = new();
		public List<string> CrewMemberId { get; set; } = new();
		public List<string> CrewLeadId { get; set; } = new();
		public int PageNumber { get; set; } = 1;
		public int PageSize { get; set; } = 20;
		public List<bool> GetPersonalVehicle { get; set; } = new();
		public TimesheetDetailModel Detail { get; set; }
		public int TimesheetId { get; set; }
	}
}
