/*
 * Links one WorkItemModel to a work task by the task's id.
 */
namespace HelperLibrary.Models
{
	public class WorkTaskItemModel
	{
		public WorkItemModel WorkItem { get; set; }
		public int WorkTaskId { get; set; }
	}
}
