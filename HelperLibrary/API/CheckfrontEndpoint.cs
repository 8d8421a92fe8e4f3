/*
 * Passes campsite and booking queries to the API's Checkfront routes, all as GETs that throw on a
 * refused call. The four date-range methods share one query shape: categoryId plus a start and an
 * end date.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class CheckfrontEndpoint : ICheckfrontEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public CheckfrontEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<List<CampsiteModel>> GetCampsitesForUser(string userId, bool includeFirstComeFirstServe)
		{
			// A null userId is sent as an empty value rather than dropped. The id is escaped so
			// that characters such as & or + survive.
			return _apiHelper.Get<List<CampsiteModel>>($"api/Checkfront/GetCampsitesForUser?userId={Uri.EscapeDataString(userId ?? "")}&includeFirstComeFirstServe={includeFirstComeFirstServe}");
		}

		public Task<List<BookingItem>> GetBookings(int categoryId, DateTime startDate, DateTime endDate)
		{
			// The "s" format writes yyyy-MM-ddTHH:mm:ss with no time-zone offset, so the API gets
			// only the clock time, whatever the DateTime's Kind.
			return _apiHelper.Get<List<BookingItem>>($"api/Checkfront/GetBookings?categoryId={categoryId}&startDate={startDate:s}&endDate={endDate:s}");
		}

		public Task<List<BookingCalendarItem>> GetCalendarItems(int categoryId, DateTime startDate, DateTime endDate)
		{
			return _apiHelper.Get<List<BookingCalendarItem>>($"api/Checkfront/GetCalendarItems?categoryId={categoryId}&startDate={startDate:s}&endDate={endDate:s}");
		}

		public Task<List<CustomerBookingList>> GetBookingsForCalendar(int categoryId, DateTime startDate, DateTime endDate)
		{
			return _apiHelper.Get<List<CustomerBookingList>>($"api/Checkfront/GetBookingsForCalendar?categoryId={categoryId}&startDate={startDate:s}&endDate={endDate:s}");
		}

		public Task<List<BookingItem>> CheckBookingFee(int categoryId, DateTime startDate, DateTime endDate)
		{
			return _apiHelper.Get<List<BookingItem>>($"api/Checkfront/CheckBookingFee?categoryId={categoryId}&startDate={startDate:s}&endDate={endDate:s}");
		}
	}
}
