/*
 * Thin client for the vehicle routes: listing vehicles, creating one through PostOrDefault, and
 * fetching a VehicleSummary list from GetLatestChecklists, all through the injected IAPIHelper.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class VehicleEndpoint : IVehicleEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public VehicleEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<List<VehicleModel>> GetAll()
		{
			return _apiHelper.Get<List<VehicleModel>>("api/Vehicle/GetAll");
		}

		public Task<bool> CreateVehicle(VehicleModel vehicle)
		{
			return _apiHelper.PostOrDefault<bool>("api/Vehicle/CreateVehicle", vehicle);
		}

		public Task<List<VehicleSummary>> GetLatestChecklists()
		{
			return _apiHelper.Get<List<VehicleSummary>>("api/Vehicle/GetLatestChecklists");
		}
	}
}
