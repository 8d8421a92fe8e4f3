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

		public async Task<bool> CreateVehicle(VehicleModel vehicle)
		{
			try
			{
				return await _apiHelper.Post<bool>("api/Vehicle/CreateVehicle", vehicle);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}

		public Task<List<VehicleSummary>> GetLatestChecklists()
		{
			return _apiHelper.Get<List<VehicleSummary>>("api/Vehicle/GetLatestChecklists");
		}
	}
}
