/*
 * Contract for listing and creating vehicles and for reading their latest checklists.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface IVehicleEndpoint
	{
		Task<List<VehicleModel>> GetAll();
		Task<bool> CreateVehicle(VehicleModel vehicle);
		Task<List<VehicleSummary>> GetLatestChecklists();
	}
}
