/*
 * Contract with a single call that lists every purpose.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface IPurposeEndpoint
	{
		Task<List<PurposeModel>> GetAll();
	}
}
