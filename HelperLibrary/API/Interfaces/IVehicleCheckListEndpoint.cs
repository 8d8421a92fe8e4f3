/*
 * Contract for vehicle checklists: getting a CheckListModel, creating a checklist, listing those
 * between two dates, fetching one by its id or by a vehicle id, and reading and editing corrective
 * actions.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface IVehicleCheckListEndpoint
	{
		Task<CheckListModel> GetVehicleCheckList();
		Task<bool> CreateVehicleCheckList(VehicleCheckListModel checklist);
		Task<List<VehicleCheckListModel>> GetAllVehicleCheckLists(DateTime startDate, DateTime endDate);
		Task<VehicleCheckListModel> GetVehicleCheckListById(int id);
		Task<VehicleCheckListModel> GetVehicleCheckListByVehicleId(int vehicleId);
		Task<List<VehicleCheckListModel>> GetVehicleCorrectiveActionsById(int id);
		Task<bool> EditCorrectiveActions(VehicleCheckListModel checklist);
	}
}
