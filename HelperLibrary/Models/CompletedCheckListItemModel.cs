/*
 * A filled-in checklist item: the template item, the answer as a string, and any corrective
 * action.
 */
namespace HelperLibrary.Models
{
	public class CompletedCheckListItemModel
	{
		public int Id { get; set; }
		public CheckListItemModel CheckListItem { get; set; }
		public string Result { get; set; }
		public ChecklistCorrectiveAction CorrectiveAction { get; set; }
	}
}
