/*
 * Row type for a client task report, plus three comparers that pick which rows count as the same
 * when grouping or deduplicating: by task and pay kind, by task and worksite, or by task, pay kind
 * and role. Strings compare ordinally, so task names that differ only in case stay apart.
 */
namespace HelperLibrary.Models
{
	public class ClientTaskReportModel
	{
		public int Id { get; set; }
		public bool Selected { get; set; }
		public bool Invoiced { get; set; }
		public DateTime Date { get; set; }
		public string WorkTask { get; set; }
		public string Role { get; set; }
		public string WorkSite { get; set; }
		public string ItemType { get; set; }
		public decimal TotalHours { get; set; }
		public decimal ItemHours { get; set; }
		public decimal Ha { get; set; }
		public decimal HaPrice { get; set; }
		public decimal ItemCount { get; set; }
		public decimal ItemHourRate { get; set; }
		public decimal ItemPrice { get; set; }
		public decimal VehicleDays { get; set; }
		public decimal DayRate { get; set; }
		public int VehicleKm { get; set; }
		public decimal KmRate { get; set; }
		public List<int> TimesheetDetailIds { get; set; } = new();
		public bool PieceRate { get; set; }
		public bool ShowTaskDetails { get; set; }
		public bool ShowRoleDetails { get; set; }
	}

	/// <summary>
	/// One row per task and kind of pay (piece rate or hourly).
	/// </summary>
	public class TaskComparer : IEqualityComparer<ClientTaskReportModel>
	{
		/// <summary>
		/// A piece-rate row and an hourly row for the same task, such as "Planting" with PieceRate
		/// true and false, remain two rows.
		/// </summary>
		public bool Equals(ClientTaskReportModel x, ClientTaskReportModel y) => x.WorkTask == y.WorkTask && x.PieceRate == y.PieceRate;
		public int GetHashCode(ClientTaskReportModel obj) => HashCode.Combine(obj.WorkTask, obj.PieceRate);
	}

	/// <summary>
	/// One row per task and worksite.
	/// </summary>
	public class TaskBlockComparer : IEqualityComparer<ClientTaskReportModel>
	{
		/// <summary>
		/// Unlike TaskComparer, this ignores PieceRate, so hourly and piece-rate work on one
		/// worksite merge into a single row.
		/// </summary>
		public bool Equals(ClientTaskReportModel x, ClientTaskReportModel y) => x.WorkTask == y.WorkTask && x.WorkSite == y.WorkSite;
		public int GetHashCode(ClientTaskReportModel obj) => HashCode.Combine(obj.WorkTask, obj.WorkSite);
	}

	/// <summary>
	/// One row per task, kind of pay and role.
	/// </summary>
	public class TaskRoleComparer : IEqualityComparer<ClientTaskReportModel>
	{
		public bool Equals(ClientTaskReportModel x, ClientTaskReportModel y) => x.WorkTask == y.WorkTask && x.PieceRate == y.PieceRate && x.Role == y.Role;
		/// <summary>
		/// Each field tested in Equals is also in the hash, which keeps equal rows in the same
		/// bucket.
		/// </summary>
		public int GetHashCode(ClientTaskReportModel obj) => HashCode.Combine(obj.WorkTask, obj.PieceRate, obj.Role);
	}
}
