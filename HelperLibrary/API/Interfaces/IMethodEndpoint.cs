/*
 * Contract with a single call that lists every method.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface IMethodEndpoint
	{
		Task<List<MethodModel>> GetAll();
	}
}
