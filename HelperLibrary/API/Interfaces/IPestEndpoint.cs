/*
 * Contract with a single call that lists every pest.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface IPestEndpoint
	{
		Task<List<PestModel>> GetAll();
	}
}
