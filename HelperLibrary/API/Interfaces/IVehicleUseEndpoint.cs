/*
 * Declares no members, so an implementing class only has to name it.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface IVehicleUseEndpoint
	{
	}
}
