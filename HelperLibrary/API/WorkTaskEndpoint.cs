/*
 * Client for work-task routes. It reads a task by id, the billing-unit list, the active tasks, and
 * the unassigned work items for a given id, and posts an edited WorkTaskModel back. Non-negative
 * int ids format as plain digits, so unlike string ids they go into the query unescaped.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class WorkTaskEndpoint : IWorkTaskEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public WorkTaskEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<WorkTaskModel> GetWorkTaskByID(int id)
		{
			return _apiHelper.Get<WorkTaskModel>($"api/WorkTask/GetWorkTaskByID?id={id}");
		}

		public Task<List<BillingUnit>> GetBillingUnits()
		{
			return _apiHelper.Get<List<BillingUnit>>("api/WorkTask/GetBillingUnits");
		}

		public Task<List<WorkItemModel>> GetUnassignedWorkItems(int id)
		{
			return _apiHelper.Get<List<WorkItemModel>>($"api/WorkTask/GetUnassignedWorkItems?id={id}");
		}

		public Task<bool> EditWorkTask(WorkTaskModel model)
		{
			return _apiHelper.PostOrDefault<bool>("api/WorkTask/EditWorkTask", model);
		}

		public Task<List<WorkTaskModel>> GetActive()
		{
			return _apiHelper.Get<List<WorkTaskModel>>("api/WorkTask/GetActive");
		}
	}
}
