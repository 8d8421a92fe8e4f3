/*
 * One row of client, work task and work site ids, with crew member and crew lead ids as strings.
 */
using HelperLibrary.Models;

namespace HelperLibrary.Services
{
	public class TimesheetSummaryDetails
	{
		public int clientId { get; set; }
		public int worktaskId { get; set; }
		public int worksiteId { get; set; }
		public string crewmemberId { get; set; }
		public string crewleadId { get; set; }
	}
}
