/*
 * Per vehicle id: last inspection date and counts of incomplete and complete corrective actions.
 */
namespace HelperLibrary.Models
{
	public class VehicleSummary
	{
		public int VehicleId { get; set; }
		public DateTime LastInspectionDate { get; set; }
		public int IncompleteCorrectiveActions { get; set; }
		public int CompleteCorrectiveActions { get; set; }
	}
}
