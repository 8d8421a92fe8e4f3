/*
 * Row type for a block report, plus three comparers that decide which rows merge when the list is
 * grouped or deduplicated: by worksite type, by worksite, or by worksite and task.
 * TimesheetDetailIds starts as an empty list, so callers can add ids without a null check.
 */
namespace HelperLibrary.Models
{
	public class BlockReportModel
	{
		public int Id { get; set; }
		public bool Selected { get; set; }
		public bool Invoiced { get; set; }
		public bool MapSubmitted { get; set; }
		public bool BlockComplete { get; set; }
		public int WorkSiteTypeId { get; set; }
		public string WorkSiteType { get; set; }
		public int WorkSiteId { get; set; }
		public string WorkSite { get; set; }
		public string WorkTask { get; set; }
		public string Role { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
		public decimal TotalHours { get; set; }
		public decimal Ha { get; set; }
		public decimal HaPrice { get; set; }
		public bool ShowItems { get; set; }
		public int ItemCount { get; set; }
		public string ItemName { get; set; }
		public decimal ItemHours { get; set; }
		public decimal ItemHourRate { get; set; }
		public decimal ItemPrice { get; set; }
		public decimal VehicleDays { get; set; }
		public decimal DayRate { get; set; }
		public int VehicleKm { get; set; }
		public decimal KmRate { get; set; }
		public string ProductName { get; set; }
		public decimal ProductLitres { get; set; }
		public string AdjuvantName { get; set; }
		public decimal AdjuvantLitres { get; set; }
		public List<int> TimesheetDetailIds { get; set; } = new();
		public bool ShowBlockDetails { get; set; }
		public bool ShowTaskDetails { get; set; }
	}

	/// <summary>
	/// One row per worksite type.
	/// </summary>
	public class WorksiteTypeComparer : IEqualityComparer<BlockReportModel>
	{
		/// <summary>
		/// Equality ignores every field but WorkSiteTypeId, so two rows with type 3 count as one
		/// whatever their worksites. A null row throws because both sides are dereferenced.
		/// </summary>
		public bool Equals(BlockReportModel x, BlockReportModel y) => x.WorkSiteTypeId == y.WorkSiteTypeId;
		/// <summary>
		/// The id itself is the hash, which agrees with Equals because equal ids give equal hashes.
		/// </summary>
		public int GetHashCode(BlockReportModel obj) => obj.WorkSiteTypeId;
	}

	/// <summary>
	/// One row per worksite.
	/// </summary>
	public class ClientBlockComparer : IEqualityComparer<BlockReportModel>
	{
		/// <summary>
		/// Both id and name must match, with ordinal, case-sensitive string comparison: id 7 named
		/// "North" and id 7 named "north" stay two rows.
		/// </summary>
		public bool Equals(BlockReportModel x, BlockReportModel y) => x.WorkSiteId == y.WorkSiteId && x.WorkSite == y.WorkSite;
		public int GetHashCode(BlockReportModel obj) => HashCode.Combine(obj.WorkSiteId, obj.WorkSite);
	}

	/// <summary>
	/// One row per task within a worksite.
	/// </summary>
	public class BlockTaskComparer : IEqualityComparer<BlockReportModel>
	{
		public bool Equals(BlockReportModel x, BlockReportModel y) => x.WorkSiteId == y.WorkSiteId && x.WorkTask == y.WorkTask;
		/// <summary>
		/// A worksite with two different WorkTask values yields one row per task.
		/// </summary>
		public int GetHashCode(BlockReportModel obj) => HashCode.Combine(obj.WorkSiteId, obj.WorkTask);
	}
}
