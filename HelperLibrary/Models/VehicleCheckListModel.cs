/*
 * Records one vehicle inspection: operator id, date, km reading, next service km, comments, damage
 * text, who it was reported to, a photo path and the completed checklist items.
 */
namespace HelperLibrary.Models
{
	public class VehicleCheckListModel
	{
		public int Id { get; set; }
		public VehicleModel Vehicle { get; set; } = new();
		public string OperatorId { get; set; }
		public DateTime InspectionDate { get; set; }
		public int Kms { get; set; }
		public int NextServiceKms { get; set; }
		public string Comments { get; set; }
		public string DamageDescription { get; set; }
		public string DamageReportedTo { get; set; }
		public string DamagePhotoPath { get; set; }
		public List<CompletedCheckListItemModel> ChecklistItems { get; set; } = new();
	}
}
