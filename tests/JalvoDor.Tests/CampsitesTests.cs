/*
 * Each test starts its own TestHost and signs in, then renders campsite and job-application pages
 * with bUnit or calls the client endpoints from host.Get directly. Page data loads asynchronously,
 * so every check on loaded markup first waits in WaitForAssertion. The tests read host.Store to
 * see what the routes stored, or change it to alter what the next call returns. The campsite
 * category ids used here (101, 102, 104) and the booking codes come from the host's seed data.
 */
using System.Net;
using Bunit;
using HelperLibrary.API;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using JalvoDor.Pages.Checkfront;
using JalvoDor.Pages.JobApplications;
using Microsoft.JSInterop;
using Xunit;

namespace JalvoDor.Tests
{
	public class CampsitesTests
	{
		/// <summary>
		/// The host account is assigned campsites and gets the campsite select. The manager account
		/// has no campsite, so BookingIndex asks it to select one.
		/// </summary>
		private const string HostEmail = "host@jalvodor.test";
		private const string HostPassword = "Host#2026";
		private const string ManagerEmail = "manager@jalvodor.test";
		private const string ManagerPassword = "Manager#2026";

		/// <summary>
		/// Turns an offset from today into the yyyy-MM-dd text that the date inputs take and the
		/// fee page prints. For example, Day(3) is the date three days after today.
		/// </summary>
		private static string Day(int offset) => DateTime.Today.AddDays(offset).ToString("yyyy-MM-dd");

		[Fact]
		public async Task BookingIndexListsTheHostsCampsitesAndTheChosenOnesActiveBookings()
		{
			await using var host = await TestHost.Start();
			await host.SignIn(HostEmail, HostPassword);
			// Category "0" means no campsite is chosen yet. The page shows the select first, and
			// picking 101 loads that campsite's bookings.
			var page = host.Context.Render<BookingIndex>(p => p.Add(x => x.category, "0"));

			page.WaitForAssertion(() => Assert.Equal(new[] { "Select One", "Lakeview", "Riverside" }, page.FindAll("select option").Select(o => o.TextContent)));
			page.Find("select").Change("101");

			// The test expects only three rows for Lakeview, with LVBK-1004 and LVBK-1005 left
			// out. The third row must carry the occupant, the extra-vehicle item, the amount due
			// and the total.
			page.WaitForAssertion(() => Assert.Equal(3, page.FindAll("tbody tr").Count));
			var rows = page.FindAll("tbody tr").Select(r => r.TextContent).ToList();
			Assert.Contains("LVBK-1001", rows[0]);
			Assert.Contains("PEND", rows[1]);
			Assert.Contains("Ben Carter", rows[2]);
			Assert.Contains("Occupant: Sam Carter", rows[2]);
			Assert.Contains("lakeview-2 Additional Vehicle", rows[2]);
			Assert.Contains("Due-", rows[2]);
			Assert.Contains("80.00", rows[2]);
			Assert.DoesNotContain("LVBK-1004", page.Markup);
			Assert.DoesNotContain("LVBK-1005", page.Markup);
			Assert.Contains("href=\"bookingindexcalendar/101\"", page.Markup);
		}

		[Fact]
		public async Task BookingIndexChecksTheDateRangeAndTellsAUserWithNoCampsite()
		{
			await using var host = await TestHost.Start();
			await host.SignIn(HostEmail, HostPassword);
			var page = host.Context.Render<BookingIndex>(p => p.Add(x => x.category, "102"));
			page.WaitForAssertion(() => Assert.Contains("RVBK-2001", page.Markup));
			TestHost.Settle(page);

			// With the start moved to Day(30) and the end still earlier, the page shows its range
			// message. Moving the end to Day(40) makes the range valid, but no booking falls in
			// it.
			page.FindAll("input[type=date]")[0].Change(Day(30));
			Assert.Contains("Your start date must be before your end date", page.Markup);
			page.FindAll("input[type=date]")[1].Change(Day(40));
			page.WaitForAssertion(() => Assert.Contains("No Bookings.", page.Markup));

			// Signing in again on the same host switches the user for the pages rendered after
			// this.
			await host.SignIn(ManagerEmail, ManagerPassword);
			var none = host.Context.Render<BookingIndex>(p => p.Add(x => x.category, "0"));
			none.WaitForAssertion(() => Assert.Contains("Please select a campsite", none.Markup));
		}

		[Fact]
		public async Task CalendarPagesShowTheSameBookingsTheirWay()
		{
			await using var host = await TestHost.Start();
			await host.SignIn(HostEmail, HostPassword);

			var calendar = host.Context.Render<CalendarView>(p => p.Add(x => x.category, "101"));
			calendar.WaitForAssertion(() => Assert.Equal(3, calendar.FindAll("tbody tr").Count));
			var lakeview1 = calendar.FindAll("tbody tr")[0].QuerySelectorAll("td").Select(td => td.TextContent).ToList();
			// Each site row has 16 cells. The first is the site name and the next six are per-day
			// counts, 0 or 1.
			Assert.Equal(16, lakeview1.Count);
			Assert.Equal(new[] { "Lakeview 1", "0", "0", "1", "0", "0", "1" }, lakeview1.Take(7));

			var customers = host.Context.Render<CustomerCalendar>(p => p.Add(x => x.category, "101"));
			customers.WaitForAssertion(() => Assert.Equal(4, customers.FindAll("tbody tr").Count));
			Assert.Contains("Alice Brown LP: ABC 123", customers.Markup);
			Assert.Contains("Henry Irwin", customers.FindAll("tbody tr")[3].TextContent);
			// A colspan of 3 means this booking's cell spans three day columns.
			Assert.Equal("3", customers.FindAll("td.bg-success").First(td => td.TextContent.Contains("Ben Carter")).GetAttribute("colspan"));
			Assert.DoesNotContain("Dan Evans", customers.Markup);

			var fees = host.Context.Render<CheckBookingFee>(p => p.Add(x => x.category, "0"));
			fees.WaitForAssertion(() => Assert.Equal(new[] { "Select One", "Lakeview", "Riverside" }, fees.FindAll("#campaign option").Select(o => o.TextContent)));
			await fees.InvokeAsync(() => fees.Find("#campaign").Change("101"));
			fees.WaitForAssertion(() => Assert.Equal(2, fees.FindAll("tbody tr").Count));
			Assert.Contains("LVBK-1002", fees.Markup);
			Assert.DoesNotContain("LVBK-1001", fees.Markup);
			// The first fee row is expected to show the date three days from today.
			Assert.Contains(Day(3), fees.FindAll("tbody tr")[0].TextContent);
		}

		[Fact]
		public async Task CampsitesForUserAndCalendarDaysFollowTheStoredData()
		{
			await using var host = await TestHost.Start();
			await host.SignIn(HostEmail, HostPassword);
			var checkfront = host.Get<ICheckfrontEndpoint>();
			// The host's user id is read from the first seeded assignment, so it follows the seed
			// data.
			string hostId = host.Store.CampsiteUserAssignments[0].UserId;

			Assert.Equal(new[] { "Lakeview", "Lakeview First Come First Serve", "Riverside" },
				(await checkfront.GetCampsitesForUser(hostId, true)).Select(c => c.CampsiteName));
			// After campsite 2's assignments are removed, the call with false returns exactly one
			// campsite, linked to category 104.
			host.Store.CampsiteUserAssignments.RemoveAll(a => a.CampsiteId == 2);
			Assert.Equal(104, Assert.Single(await checkfront.GetCampsitesForUser(hostId, false)).RelatedCampsiteCategoryId);

			// The range runs from two days ago to tomorrow, which gives four days of details per
			// site.
			var items = await checkfront.GetCalendarItems(101, DateTime.Today.AddDays(-2), DateTime.Today.AddDays(1));
			var lakeview1 = items.Single(i => i.name == "Lakeview 1").details;
			Assert.Equal(new[] { "unavailable", "unavailable", "available", "available" }, lakeview1.Select(d => d.status));
			Assert.All(lakeview1, d => Assert.Equal(0, d.available));
			Assert.All(items.Single(i => i.name == "Lakeview 3").details, d => Assert.Equal(1, d.available));

			// An end date before the start date must make the call throw.
			await Assert.ThrowsAnyAsync<Exception>(() => checkfront.GetBookings(101, DateTime.Today, DateTime.Today.AddDays(-1)));
			// Once the token is cleared, a raw request to the bookings route gets 401, so the
			// route needs a signed-in user.
			host.Get<IAPIHelper>().ClearToken();
			var refused = await host.Get<IAPIHelper>().ApiClient.GetAsync("api/Checkfront/GetBookings?categoryId=101&startDate=2026-01-01&endDate=2026-01-02");
			Assert.Equal(HttpStatusCode.Unauthorized, refused.StatusCode);
		}

		[Fact]
		public async Task JobApplicationsListAndDetailsDownloadTheResume()
		{
			await using var host = await TestHost.Start();
			await host.SignIn(ManagerEmail, ManagerPassword);
			var list = host.Context.Render<CampsiteJobApplications>();
			list.WaitForAssertion(() => Assert.Equal(4, list.FindAll("tbody tr").Count));
			var rows = list.FindAll("tbody tr");
			Assert.Equal("2026-11-20 Ann Lee", rows[0].QuerySelector("a").TextContent);
			Assert.Equal("viewJobApplicationDetails/1", rows[0].QuerySelector("a").GetAttribute("href"));
			Assert.Contains("Tent trailer", rows[1].TextContent);
			Assert.Equal("table-secondary", rows[3].GetAttribute("class"));
			Assert.Equal(" Tom Novak", rows[3].QuerySelector("a").TextContent);

			// The handler keeps only the first invocation, so the checked name and content belong
			// to the first download.
			string fileName = null, content = null;
			var download = host.Context.JSInterop.SetupVoid("downloadFileFromStream", invocation =>
			{
				if (content == null)
				{
					fileName = (string)invocation.Arguments[0];
					content = new StreamReader(((DotNetStreamReference)invocation.Arguments[1]).Stream).ReadToEnd();
				}
				return true;
			});
			// Gives the JS call a result so the page's awaited call completes.
			download.SetVoidResult();
			var details = host.Context.Render<ViewJobApplicationDetails>(p => p.Add(x => x.Id, "1"));
			details.WaitForAssertion(() => Assert.Equal("ann.lee@example.com", details.Find("#email").GetAttribute("value")));
			// Application 1 has three files to download, and application 2 has two.
			Assert.Equal(3, details.FindAll("button.btn-link").Count);
			details.FindAll("button.btn-link").First(b => b.TextContent == "Download Resume").Click();

			details.WaitForAssertion(() => Assert.Equal("Ann_Lee_Resume.pdf", fileName));
			Assert.StartsWith("Ann Lee - resume", content);
			Assert.DoesNotContain("alert-danger", details.Markup);
		}

		[Fact]
		public async Task AMissingFileOrApplicationShowsThePagesMessage()
		{
			await using var host = await TestHost.Start();
			await host.SignIn(ManagerEmail, ManagerPassword);
			var details = host.Context.Render<ViewJobApplicationDetails>(p => p.Add(x => x.Id, "2"));
			details.WaitForAssertion(() => Assert.Equal(2, details.FindAll("button.btn-link").Count));
			Assert.DoesNotContain("Download Criminal Check", details.Markup);

			details.FindAll("button.btn-link").First(b => b.TextContent == "Download Drivers Abstract").Click();
			details.WaitForAssertion(() => Assert.Contains("Something went wrong. No File was downloaded", details.Markup));
			// A file kind the application does not have gives null from the endpoint.
			Assert.Null(await host.Get<IJobApplicationsEndpoint>().DownloadFiles(1, "payslip"));

			// No application has id 99, so the page shows its empty message.
			var unknown = host.Context.Render<ViewJobApplicationDetails>(p => p.Add(x => x.Id, "99"));
			unknown.WaitForAssertion(() => Assert.Contains("No applications have been loaded.", unknown.Markup));
		}
	}
}
