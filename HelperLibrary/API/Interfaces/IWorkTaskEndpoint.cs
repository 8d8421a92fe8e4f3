/*
 * Contract for fetching and editing a work task, listing its unassigned work items, and reading
 * billing units and active tasks.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface IWorkTaskEndpoint
	{
		Task<WorkTaskModel> GetWorkTaskByID(int id);
		Task<List<BillingUnit>> GetBillingUnits();
		Task<List<WorkItemModel>> GetUnassignedWorkItems(int id);
		Task<bool> EditWorkTask(WorkTaskModel model);
		Task<List<WorkTaskModel>> GetActive();
	}
}
