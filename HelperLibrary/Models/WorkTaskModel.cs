/*
 * A work task: name, default billing unit and type, archive flag, default work items and a
 * BlockInfo flag.
 */
namespace HelperLibrary.Models
{
	public class WorkTaskModel
	{
		public int Id { get; set; }
		public string TaskName { get; set; }
		public BillingUnit DefaultBillingUnit { get; set; }
		public bool Archived { get; set; }
		public BillingType DefaultBillingType { get; set; }
		public List<WorkTaskItemModel> DefaultWorkItems { get; set; } = new();
		public bool BlockInfo { get; set; }
	}
}
