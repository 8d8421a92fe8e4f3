/*
 * Contract for the completed safety orientation sign-offs of several users within a date range.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface ISafetyOrientationEndpoint
	{
		Task<List<SafetyOrientation>> GetCompletedSignoffs(List<string> userIds, DateTime startDate, DateTime endDate);
	}
}
