/*
 * Client for work-item routes under api/WorkItem. It creates and edits a WorkItemModel by posting
 * it whole, fetches one by integer id, and lists either all items or the set GetRental returns.
 * Every call passes straight to the injected IAPIHelper.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class WorkItemEndpoint : IWorkItemEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public WorkItemEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<bool> CreateWorkItem(WorkItemModel model)
		{
			return _apiHelper.PostOrDefault<bool>("api/WorkItem/CreateWorkItem", model);
		}

		public Task<WorkItemModel> GetWorkItemById(int id)
		{
			return _apiHelper.Get<WorkItemModel>($"api/WorkItem/GetWorkItemById?id={id}");
		}

		public Task<bool> EditWorkItem(WorkItemModel model)
		{
			return _apiHelper.PostOrDefault<bool>("api/WorkItem/EditWorkItem", model);
		}

		public Task<List<WorkItemModel>> GetAll()
		{
			return _apiHelper.Get<List<WorkItemModel>>("api/WorkItem/GetAll");
		}

		public Task<List<WorkItemModel>> GetRental()
		{
			return _apiHelper.Get<List<WorkItemModel>>("api/WorkItem/GetRental");
		}
	}
}
