/*
 * Contract for campsite and booking queries. Four of the five take a category id plus a start and
 * an end date, while GetCampsitesForUser takes a user id and a flag.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface ICheckfrontEndpoint
	{
		Task<List<CampsiteModel>> GetCampsitesForUser(string userId, bool includeFirstComeFirstServe);
		Task<List<BookingItem>> GetBookings(int categoryId, DateTime startDate, DateTime endDate);
		Task<List<BookingCalendarItem>> GetCalendarItems(int categoryId, DateTime startDate, DateTime endDate);
		Task<List<CustomerBookingList>> GetBookingsForCalendar(int categoryId, DateTime startDate, DateTime endDate);
		Task<List<BookingItem>> CheckBookingFee(int categoryId, DateTime startDate, DateTime endDate);
	}
}
