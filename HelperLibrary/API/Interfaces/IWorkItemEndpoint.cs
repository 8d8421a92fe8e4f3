/*
 * Contract for creating, fetching, editing and listing work items, plus a separate rental list.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface IWorkItemEndpoint
	{
		Task<bool> CreateWorkItem(WorkItemModel model);
		Task<WorkItemModel> GetWorkItemById(int id);
		Task<bool> EditWorkItem(WorkItemModel model);
		Task<List<WorkItemModel>> GetAll();
		Task<List<WorkItemModel>> GetRental();
	}
}
