/*
 * Corrective action tied to one completed checklist item. DueDate and DateCompleted are nullable,
 * so an open action can leave them unset.
 */
namespace HelperLibrary.Models
{
	public class ChecklistCorrectiveAction
	{
		public int CompletedChecklistItemId { get; set; }
		public string ProblemDescription { get; set; }
		public string ActionDescription { get; set; }
		public string Priority { get; set; }
		public string ActionTakenByUserId { get; set; }
		public DateTime? DueDate { get; set; }
		public DateTime? DateCompleted { get; set; }
	}
}
