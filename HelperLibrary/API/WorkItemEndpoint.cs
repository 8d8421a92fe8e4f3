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

		public async Task<bool> CreateWorkItem(WorkItemModel model)
		{
			try
			{
				return await _apiHelper.Post<bool>("api/WorkItem/CreateWorkItem", model);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}

		public Task<WorkItemModel> GetWorkItemById(int id)
		{
			return _apiHelper.Get<WorkItemModel>($"api/WorkItem/GetWorkItemById?id={id}");
		}

		public async Task<bool> EditWorkItem(WorkItemModel model)
		{
			try
			{
				return await _apiHelper.Post<bool>("api/WorkItem/EditWorkItem", model);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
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
