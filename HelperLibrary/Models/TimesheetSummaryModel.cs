/*
 * Gathers a summary: lookup tables from ids to text, the list of id combinations found, counts of
 * records, dates, clients, tasks, blocks, crew and leads, and totals of hours, Ha, items, truck
 * days, km, rental and ops. The using brings in TimesheetSummaryDetails, which sits in the
 * Services namespace.
 */
using HelperLibrary.Services;

namespace HelperLibrary.Models
{
	public class TimesheetSummaryModel
	{
		public Dictionary<int, string> ClientList { get; set; } = new();
		public Dictionary<int, string> TaskList { get; set; } = new();
		public Dictionary<int, string> BlockList { get; set; } = new();
		public Dictionary<string, string> CrewMemberList { get; set; } = new();
		public Dictionary<string, string> LeadList { get; set; } = new();
		public Dictionary<int, string> VehicleList { get; set; } = new();
		public Dictionary<int, string> ItemList { get; set; } = new();
		/// <summary>
		/// Unlike the other lookups, each key here maps to an int and string pair, not straight to
		/// text.
		/// </summary>
		public Dictionary<int, KeyValuePair<int, string>> OpsList { get; set; } = new();
		public List<TimesheetSummaryDetails> TimesheetSummaryDetails { get; set; } = new();
		public int CountRecords { get; set; }
		public int CountDates { get; set; }
		public int CountClients { get; set; }
		public int CountTasks { get; set; }
		public int CountBlocks { get; set; }
		public int CountCrew { get; set; }
		public int CountLeads { get; set; }
		public decimal SumHours { get; set; }
		public decimal SumHa { get; set; }
		public decimal SumHaPrice { get; set; }
		public int SumItems { get; set; }
		public decimal SumItemPrice { get; set; }
		public decimal SumTruckDays { get; set; }
		public int SumKm { get; set; }
		public decimal SumRental { get; set; }
		public decimal SumOps { get; set; }
	}
}
