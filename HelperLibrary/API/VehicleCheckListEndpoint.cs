/*
 * Client for the vehicle checklist routes. GetVehicleCheckList fetches the item template as a
 * CheckListModel. The other reads and writes move VehicleCheckListModel records and their
 * corrective actions. Each method only formats a route and delegates to the injected IAPIHelper.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class VehicleCheckListEndpoint : IVehicleCheckListEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public VehicleCheckListEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<CheckListModel> GetVehicleCheckList()
		{
			return _apiHelper.Get<CheckListModel>("api/VehicleCheckList/GetVehicleCheckList");
		}

		public Task<bool> CreateVehicleCheckList(VehicleCheckListModel checklist)
		{
			return _apiHelper.PostOrDefault<bool>("api/VehicleCheckList/CreateVehicleCheckList", checklist);
		}

		public Task<List<VehicleCheckListModel>> GetAllVehicleCheckLists(DateTime startDate, DateTime endDate)
		{
			// The "s" format writes each bound in the culture-invariant sortable
			// year-month-dayThour:minute:second pattern. Fractions of a second and any time-zone
			// offset are dropped before the server sees the range.
			return _apiHelper.Get<List<VehicleCheckListModel>>($"api/VehicleCheckList/GetAllVehicleCheckLists?startDate={startDate:s}&endDate={endDate:s}");
		}

		public Task<VehicleCheckListModel> GetVehicleCheckListById(int id)
		{
			return _apiHelper.Get<VehicleCheckListModel>($"api/VehicleCheckList/GetVehicleCheckListById?id={id}");
		}

		public Task<VehicleCheckListModel> GetVehicleCheckListByVehicleId(int vehicleId)
		{
			return _apiHelper.Get<VehicleCheckListModel>($"api/VehicleCheckList/GetVehicleCheckListByVehicleId?vehicleId={vehicleId}");
		}

		public Task<List<VehicleCheckListModel>> GetVehicleCorrectiveActionsById(int id)
		{
			return _apiHelper.Get<List<VehicleCheckListModel>>($"api/VehicleCheckList/GetVehicleCorrectiveActionsById?id={id}");
		}

		public Task<bool> EditCorrectiveActions(VehicleCheckListModel checklist)
		{
			return _apiHelper.PostOrDefault<bool>("api/VehicleCheckList/EditCorrectiveActions", checklist);
		}
	}
}
