using System.Globalization;
using HelperLibrary.Models;

namespace JalvoDorApi
{
	/// <summary>
	/// A stored booking: the booking service's booking with the campsite category it belongs to.
	/// </summary>
	public class CampsiteBooking : BookingItem
	{
		public int categoryId { get; set; }
	}

	/// <summary>
	/// A bookable site (unit) of a campsite category.
	/// </summary>
	public class BookingSite
	{
		public int CategoryId { get; set; }
		public string Sku { get; set; }
		public string Name { get; set; }
		public int Units { get; set; } = 1;
	}

	/// <summary>
	/// A file sent with a job application: FileType is resume, driversabstract or criminalcheck.
	/// </summary>
	public class JobApplicationFile
	{
		public int ApplicationId { get; set; }
		public string FileType { get; set; }
		public byte[] Content { get; set; }
	}

	public static class CampsitesRoutes
	{
		/// <summary>
		/// seed.json writes the bookings' dates as if this day were today; they are moved to the
		/// real today once at start, so the seeded bookings always lie around the coming days.
		/// </summary>
		private static readonly DateTime SeedToday = new DateTime(2026, 1, 1);
		private static readonly string[] ActiveStatuses = { "PAID", "PART", "PEND" };
		private static readonly string[] FileTypes = { "resume", "driversabstract", "criminalcheck" };

		public static void MapCampsitesRoutes(this RouteGroupBuilder api, Store store)
		{
			PrepareBookings(store);

			api.MapGet("Checkfront/GetCampsitesForUser", (string userId, bool includeFirstComeFirstServe) =>
			{
				lock (store)
				{
					var assigned = store.CampsiteCategories
						.Where(c => store.CampsiteUserAssignments.Any(a => a.UserId == userId && a.CampsiteId == c.Id) && !c.IsFirstComeFirstServeCategory)
						.ToList();
					if (includeFirstComeFirstServe)
						assigned.AddRange(store.CampsiteCategories.Where(c => c.IsFirstComeFirstServeCategory && assigned.Any(a => a.RelatedCampsiteCategoryId == c.CheckfrontCategoryId)));
					return assigned.OrderBy(c => c.CampsiteName).ToList();
				}
			});

			api.MapGet("Checkfront/GetBookings", (int categoryId, DateTime startDate, DateTime endDate) =>
				startDate > endDate ? Results.BadRequest("Your start date must be before your end date")
				: Results.Ok(Bookings(store, categoryId, l => Start(l) <= endDate.Date && End(l) >= startDate.Date)));

			api.MapGet("Checkfront/CheckBookingFee", (int categoryId, DateTime startDate, DateTime endDate) =>
				startDate > endDate ? Results.BadRequest("Your start date must be before your end date")
				: Results.Ok(Bookings(store, categoryId, l => Start(l) >= startDate.Date && Start(l) <= endDate.Date)));

			api.MapGet("Checkfront/GetCalendarItems", (int categoryId, DateTime startDate, DateTime endDate) =>
			{
				lock (store)
				{
					var active = store.Bookings.Where(b => b.categoryId == categoryId && ActiveStatuses.Contains(b.statusId)).SelectMany(b => b.lineItems).ToList();
					return Sites(store, categoryId).Select(site => new BookingCalendarItem
					{
						name = site.Name,
						details = Days(startDate, endDate).Select(day => new BookingCalendarItemDetail
						{
							status = day.Date < DateTime.Today ? "unavailable" : "available",
							available = Math.Max(0, site.Units - active.Count(l => l.sku == site.Sku && Start(l) <= day.Date && End(l) >= day.Date))
						}).ToList()
					}).ToList();
				}
			});

			api.MapGet("Checkfront/GetBookingsForCalendar", (int categoryId, DateTime startDate, DateTime endDate) =>
			{
				lock (store)
				{
					return Sites(store, categoryId).Select(site => new CustomerBookingList
					{
						sitename = site.Name,
						bookingList = Bookings(store, categoryId, l => l.sku == site.Sku && Start(l) <= endDate.Date && End(l) >= startDate.Date)
							.OrderBy(b => b.start).ToList()
					}).ToList();
				}
			});

			api.MapGet("JobApplications/GetAll", () =>
			{
				lock (store)
					return store.JobApplications.OrderByDescending(a => a.DateCreated).ToList();
			});

			api.MapGet("JobApplications/GetById", (int id) =>
			{
				lock (store)
				{
					var application = store.JobApplications.FirstOrDefault(a => a.Id == id);
					return application is null ? Results.NotFound($"No job application {id}") : Results.Ok(application);
				}
			});

			api.MapGet("JobApplications/DownloadFiles", (int id, string fileType) =>
			{
				if (!FileTypes.Contains(fileType))
					return Results.BadRequest($"Unknown file type {fileType}");
				lock (store)
				{
					if (!store.JobApplications.Any(a => a.Id == id))
						return Results.NotFound($"No job application {id}");
					var file = store.JobApplicationFiles.FirstOrDefault(f => f.ApplicationId == id && f.FileType == fileType);
					return file is null ? Results.NotFound($"No {fileType} file for job application {id}") : Results.Ok(file.Content);
				}
			});
		}

		/// <summary>
		/// Moves the seeded dates to today and fills each booking's start and site name from its line items.
		/// </summary>
		private static void PrepareBookings(Store store)
		{
			int shift = (DateTime.Today - SeedToday).Days;
			foreach (var booking in store.Bookings)
			{
				foreach (var line in booking.lineItems)
				{
					line.start = Start(line).AddDays(shift).ToString("yyyy-MM-dd");
					line.end = End(line).AddDays(shift).ToString("yyyy-MM-dd");
				}
				booking.start = booking.lineItems.Min(Start);
				booking.sitename = store.BookingSites.FirstOrDefault(s => s.Sku == booking.lineItems[0].sku)?.Name;
			}
		}

		/// <summary>
		/// The category's bookings with a line item matching the filter, ordered by site and start.
		/// </summary>
		private static List<BookingItem> Bookings(Store store, int categoryId, Func<BookingLineItem, bool> lineFilter)
		{
			lock (store)
			{
				return store.Bookings.Where(b => b.categoryId == categoryId && b.lineItems.Any(lineFilter))
					.OrderBy(b => b.sitename).ThenBy(b => b.start).ToList<BookingItem>();
			}
		}

		private static IEnumerable<BookingSite> Sites(Store store, int categoryId) => store.BookingSites.Where(s => s.CategoryId == categoryId).OrderBy(s => s.Name);

		/// <summary>
		/// The days from start to end stepping one day, as the calendar pages build their columns.
		/// </summary>
		private static IEnumerable<DateTime> Days(DateTime start, DateTime end)
		{
			for (var day = start; day <= end; day = day.AddDays(1))
				yield return day;
		}

		private static DateTime Start(BookingLineItem line) => DateTime.Parse(line.start, CultureInfo.InvariantCulture);

		private static DateTime End(BookingLineItem line) => DateTime.Parse(line.end, CultureInfo.InvariantCulture);
	}
}
