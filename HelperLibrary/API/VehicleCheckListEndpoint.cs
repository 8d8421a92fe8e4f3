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

		public async Task<bool> CreateVehicleCheckList(VehicleCheckListModel checklist)
		{
			try
			{
				return await _apiHelper.Post<bool>("api/VehicleCheckList/CreateVehicleCheckList", checklist);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}

		public Task<List<VehicleCheckListModel>> GetAllVehicleCheckLists(DateTime startDate, DateTime endDate)
		{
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

		public async Task<bool> EditCorrectiveActions(VehicleCheckListModel checklist)
		{
			try
			{
				return await _apiHelper.Post<bool>("api/VehicleCheckList/EditCorrectiveActions", checklist);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}
	}
}
