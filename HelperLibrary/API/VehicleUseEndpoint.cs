/*
 * Stores the shared IAPIHelper for vehicle-use calls but defines no request methods of its own.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class VehicleUseEndpoint : IVehicleUseEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public VehicleUseEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}
	}
}
