/*
 * Exercises the payroll, timesheet summary, client task and block report pages and the report and
 * timesheet endpoints against a test host. Seed adds a block type, blocks, an item, a personal
 * vehicle and two timesheets in one pay period, one submitted and one open, so tests can check
 * totals worked out from known numbers. Tests sign in as different users to see what each role is
 * shown, drive the pages with bUnit and read exported CSV text from the FileSaveAs interop call.
 * Eventually and Cells are small helpers for polling the store and reading a table row.
 */
using System.Globalization;
using Bunit;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using JalvoDor.Components;
using JalvoDor.Pages.Reports;
using Xunit;

namespace JalvoDor.Tests
{
	public class ReportsTests
	{
		/// <summary>
		/// User ids of the three seeded users, used below as crew members and crew leads.
		/// </summary>
		private const string Ada = "8d4c1f36-0a51-4c8e-9b1e-3f7a2d9e0a01", Liam = "8d4c1f36-0a51-4c8e-9b1e-3f7a2d9e0a02", Emma = "8d4c1f36-0a51-4c8e-9b1e-3f7a2d9e0a03";

		/// <summary>
		/// Formats an amount as currency in the current culture with the given decimals, so the
		/// expectations match whatever culture the tests run under; item prices use 4, as in
		/// C(0.2m, 4).
		/// </summary>
		private static string C(decimal amount, int decimals = 2) => amount.ToString("C" + decimals, CultureInfo.CurrentCulture);

		/// <summary>
		/// Ada's crew's submitted timesheet in the period the payroll pages open on (the third listed):
		/// Emma brushes Block A (8 h, 2 ha at 100, a day in her own truck, a $40 saw rental), then plants
		/// Block B (300 seedlings, 100 km in her truck); Liam plants Block B (500 seedlings). Liam's own
		/// open timesheet holds one more record, which only the summaries show.
		/// </summary>
		private static async Task<PayPeriodModel> Seed(TestHost host)
		{
			// Index 2 of the period list, so the list must hold at least three periods.
			var period = (await host.Get<ITimesheetEndpoint>().GetAllPayPeriods())[2];
			// The client task report opens on the year of the last record: keep the records in one year.
			var first = period.StartDate.AddDays(1);
			// If the three record days would cross into a new year, they all start on the first
			// day of the next year instead.
			if (first.Year != first.AddDays(2).Year)
				first = new DateTime(first.Year + 1, 1, 1);
			var s = host.Store;
			// Client 1 and tasks 1 Planting and 2 Brushing are seeded; the rest gets ids of its own.
			s.BlockTypes.Add(new BlockTypeModel { Id = 71, Name = "Planting Units", ClientId = 1 });
			// Blocks 71 and 72 both sit in the new block type 71.
			s.Blocks.AddRange(new[] { new BlockModel { Id = 71, BlockTypeId = 71, BlockName = "Block A" }, new BlockModel { Id = 72, BlockTypeId = 71, BlockName = "Block B" } });
			s.ItemTypes.Add(new ItemTypeModel { Id = 71, TypeName = "Seedling" });
			s.Items.Add(new ItemModel { Id = 71, ItemTypeId = 71, Description = "Pine" });
			// The employee's personal vehicle: 100 a day and 0.5 a km, the rates behind the
			// payroll vehicle totals.
			s.Vehicles.Add(new VehicleModel { Id = 71, UnitNumber = "T-71", Personal = true, User = Emma, DayRate = 100, KmRate = 0.5m });

			// Makes a detail on client 1 and block type 71, dated day − 1 days after the first
			// record day, so day 1 is that first day.
			TimesheetDetailModel Detail(int id, string who, int task, int site, decimal hours, int day) =>
				new() { Id = id, Date = first.AddDays(day - 1), CrewMember = who, Client = 1, WorkTask = task, BlockType = 71, Worksite = site, Hours = hours };
			var brushing = Detail(1, Emma, 2, 71, 8, 1);
			(brushing.DailyHa, brushing.HaPrice) = (2, 100);
			// A day of the personal vehicle at 100 and a 40 rental, both on the brushing record.
			brushing.VehicleUse.Add(new VehicleUseModel { VehicleId = 71, DayPart = 1, DayRate = 100 });
			brushing.RentalList.Add(new RentalReimbursementModel { Id = 1, Description = "Saw rental", Units = 1, UnitAmount = 40, Amount = 40 });
			var liam = Detail(2, Liam, 1, 72, 6, 2);
			liam.TimesheetItems.Add(new TimesheetItemModel { ItemId = 71, ItemCount = 500, ItemPrice = 0.2m, ItemHours = 6 });
			var emma = Detail(3, Emma, 1, 72, 4, 2);
			emma.TimesheetItems.Add(new TimesheetItemModel { ItemId = 71, ItemCount = 300, ItemPrice = 0.2m, ItemHours = 4 });
			// 100 km at 0.5 is 50, which with the 100 day rate makes the 150 vehicle total.
			emma.VehicleUse.Add(new VehicleUseModel { VehicleId = 71, DailyKm = 100, KmRate = 0.5m });
			// Status 2 marks the submitted timesheet that the payroll pages report.
			s.Timesheets.Add(new TimesheetModel { Id = 1, CrewLeadId = Ada, PayPeriod = period, Status = new() { Id = 2 }, TimesheetDetails = { brushing, liam, emma } });
			// The lead's own timesheet, status 1, holds detail 4: 9 h of brushing on Block A on
			// day 3.
			s.Timesheets.Add(new TimesheetModel { Id = 2, CrewLeadId = Liam, PayPeriod = period, Status = new() { Id = 1 }, TimesheetDetails = { Detail(4, Liam, 2, 71, 9, 3) } });
			return period;
		}

		/// <summary>
		/// Polls up to 50 times at 100 ms, about 5 s, then asserts once more; used for store
		/// changes that no wait on the rendered page covers.
		/// </summary>
		private static async Task Eventually(Func<bool> condition)
		{
			for (int i = 0; i < 50 && !condition(); i++)
				await Task.Delay(100);
			Assert.True(condition());
		}

		/// <summary>
		/// Trimmed text of each cell in the first body row that contains the name; if several rows
		/// contain it, the first one wins.
		/// </summary>
		private static string[] Cells<T>(IRenderedComponent<T> page, string name) where T : Microsoft.AspNetCore.Components.IComponent =>
			page.FindAll("tbody tr").First(r => r.TextContent.Contains(name)).QuerySelectorAll("td").Select(td => td.TextContent.Trim()).ToArray();

		[Fact]
		public async Task PayrollPagesTotalTheSubmittedPeriodPerEmployeeAndExportCsv()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			await Seed(host);

			var payroll = host.Context.Render<Payroll>();
			payroll.WaitForAssertion(() => Assert.Contains("Emma", payroll.Markup));
			// 12 h = 8 + 4; vehicles 150 = 100 for the day + 100 km × 0.5; GST 7.5 is 5% of 150;
			// 157.5 is their sum.
			Assert.Equal(new[] { "Emma Employee", "12", "100", C(150), C(7.5m), C(157.5m), "", "" }, Cells(payroll, "Emma"));
			// The lead shows only the 6 h from the submitted timesheet; the 9 h on the lead's open
			// timesheet are left out.
			Assert.Equal(new[] { "Liam Lead", "6", "", "", "", "", "", "" }, Cells(payroll, "Liam"));

			var page = host.Context.Render<DetailedPayroll>();
			page.WaitForAssertion(() => Assert.Contains("Emma", page.Markup));
			TestHost.Settle(page);
			// Name, total and regular hours, ha, ha price, hourly items, tree bonus, piece-rate items, item price, km, rental, GST, total, reimbursements.
			Assert.Equal(new[] { "Emma Employee", "12", "", "2", C(100), "", "", "300", C(0.2m, 4), "100", C(150), C(7.5m), C(157.5m), C(40) }, Cells(page, "Emma"));

			// Clicking the employee's name lists their tasks; the rental link then opens a card,
			// and the card's button closes it.
			await page.InvokeAsync(() => page.FindAll("a").First(a => a.TextContent.Contains("Emma")).Click());
			Assert.Contains("Brushing - Piece Rate Ha", page.Markup);
			await page.InvokeAsync(() => page.FindAll("a").First(a => a.TextContent.StartsWith("Saw rental")).Click());
			Assert.Contains("card-title\">Saw rental", page.Markup);
			await page.InvokeAsync(() => page.Find(".card button").Click());
			Assert.DoesNotContain("card-title", page.Markup);

			// Exports one CSV with a row per task, each row repeating the employee's vehicle, GST,
			// total and reimbursement figures.
			page.Find("button.btn-primary").Click();
			page.WaitForAssertion(() => Assert.Single(host.Context.JSInterop.Invocations["FileSaveAs"]));
			var csv = (string)host.Context.JSInterop.Invocations["FileSaveAs"][0].Arguments[1];
			Assert.StartsWith("FirstName,LastName,TaskName,TotalHours,RegularHours,Ha,HaPrice,ItemType,", csv);
			Assert.Contains("\nEmma,Employee,Planting,4,0,0,0,Seedling,0.2,4,0,100,150.0,7.50,157.50,0,", csv);
			Assert.Contains("\nEmma,Employee,Brushing,8,0,2,100,,0,0,0,100,150.0,7.50,157.50,40,", csv);
		}

		[Fact]
		public async Task DetailedSummaryFiltersPagesAndDeletesAfterTheDialogConfirms()
		{
			await using var host = await TestHost.Start();
			await host.SignIn("reports@jalvodor.test", "Reports#2026");
			var period = await Seed(host);
			// Ada's record with no worksite: no worksite filter lists or drops it, and the crew filter lists her.
			var brushing = host.Store.Timesheets[0].TimesheetDetails[0];
			// Detail 5 has 2 h and no block type or worksite.
			host.Store.Timesheets[0].TimesheetDetails.Add(new TimesheetDetailModel { Id = 5, Date = brushing.Date, CrewMember = Ada, Client = 1, WorkTask = 2, Hours = 2 });
			var page = host.Context.Render<DetailedTimesheetSummary>();
			page.WaitForAssertion(() => page.Find("select"));
			TestHost.Settle(page);

			page.Find("select").Input(period.Id.ToString());
			// Five records, the four seeded plus detail 5; the hours header is 8 + 6 + 4 + 9 + 2 =
			// 29.
			page.WaitForAssertion(() => Assert.Contains("Displaying records 1 to 5 of 5", page.Markup));
			Assert.Contains("<th class=\"text-end\" scope=\"col\">29</th>", page.Markup);

			await page.InvokeAsync(() => page.Find("#showFilters").Click());
			Assert.Contains(page.FindAll("label"), l => l.TextContent == "Ada Admin" && l.GetAttribute("for")?.StartsWith("crew") == true);
			var liam = page.FindAll("label").First(l => l.TextContent == "Liam Lead" && l.GetAttribute("for").StartsWith("crew"));
			// Unticking the lead's crew box and applying drops details 2 and 4, which leaves 3.
			page.Find("#" + liam.GetAttribute("for")).Input(false);
			page.Find("button.btn-success").Click();
			page.WaitForAssertion(() => Assert.Equal(3, page.FindAll("i#trash").Count));
			Assert.Contains("Displaying records 1 to 3 of 3", page.Markup);
			Assert.DoesNotContain("Liam Lead</td>", page.Markup);

			page.Find("#clearFilters").Click();
			page.WaitForAssertion(() => Assert.Equal(5, page.FindAll("i#trash").Count));
			// Renders of the reload may still follow: open the Dialog once they have settled.
			page.WaitForAssertion(() => { page.FindAll("i#trash").Last().Click(); Assert.Contains("Name: Liam Lead", page.Find(".modal-body").TextContent); });
			// Confirming deletes detail 4 from the open timesheet, which leaves 4 records.
			page.Find("#dialog_ok").Click();
			page.WaitForAssertion(() => Assert.Contains("of 4", page.Markup));
			Assert.DoesNotContain(host.Store.Timesheets.SelectMany(t => t.TimesheetDetails), d => d.Id == 4);

			// A record of a submitted timesheet stays: the stub refuses and the page says so.
			page.WaitForAssertion(() => { page.FindAll("i#trash").First().Click(); page.Find("#dialog_ok").Click(); });
			page.WaitForAssertion(() => Assert.Contains("Your timesheet detail was not deleted.", page.Markup));

			// Choosing a period again starts from fresh filters.
			page.Find("select").Input(period.Id.ToString());
			// Still 4 rows: the period reloads without the earlier crew filter, and detail 4 stays
			// deleted.
			page.WaitForAssertion(() => Assert.Equal(4, page.FindAll("i#trash").Count));
		}

		[Fact]
		public async Task EditFromTheSummaryKeepsTheFormOnARefusedSaveThenStoresTheEdit()
		{
			await using var host = await TestHost.Start();
			await host.SignIn("reports@jalvodor.test", "Reports#2026");
			var period = await Seed(host);
			// Opens detail 4 of timesheet 2, the lead's own; the query string "q" comes back in
			// the return route checked below.
			var edit = host.Context.Render<EditTimesheetSummaryDetail>(p => p.Add(x => x.userId, Liam).Add(x => x.TimesheetId, "2").Add(x => x.DetailId, "4")
				.Add(x => x.fullName, "Liam Lead").Add(x => x.clientName, "North Forest Ltd").Add(x => x.taskName, "Brushing").Add(x => x.queryString, "q")
				.Add(x => x.opsId, "0").Add(x => x.block, "Block A"));
			edit.WaitForAssertion(() => Assert.Equal("9", edit.Find("input#hours").GetAttribute("value")));
			TestHost.Settle(edit);
			// 30 hours fails the page's own 0 to 24 check before any save, so the API's refusal
			// message does not appear.
			edit.Find("input#hours").Change("30");
			edit.Find("#btn_savecrewmember").Click();
			TestHost.Settle(edit);
			Assert.Contains("Please make sure you enter more than 0 hours and less than 24.", edit.Markup);
			Assert.DoesNotContain("Your timesheet was not updated.", edit.Markup);

			edit.Find("input#hours").Change("7");
			// The API refuses a date outside the timesheet's pay period; the form keeps what was entered.
			edit.Find("input#date").Change(period.EndDate.AddDays(1).ToString("yyyy-MM-dd"));
			edit.Find("#btn_savecrewmember").Click();
			edit.WaitForAssertion(() => Assert.Contains("Your timesheet was not updated.", edit.Markup));
			// The refused save left the stored 9 hours unchanged.
			Assert.Equal(9m, host.Store.Timesheets[1].TimesheetDetails.Single().Hours);
			edit.Find("input#date").Change(period.StartDate.ToString("yyyy-MM-dd"));
			edit.Find("#btn_savecrewmember").Click();
			// A date inside the period saves and returns to the summary with the query string
			// handed in.
			edit.WaitForAssertion(() => Assert.EndsWith("/detailedtimesheetsummary/q", host.Get<Microsoft.AspNetCore.Components.NavigationManager>().Uri));
			Assert.Equal(7m, host.Store.Timesheets[1].TimesheetDetails.Single().Hours);
		}

		[Fact]
		public async Task SummaryReopensWithTheFiltersTheEditPageHandsBack()
		{
			await using var host = await TestHost.Start();
			await host.SignIn("reports@jalvodor.test", "Reports#2026");
			var period = await Seed(host);
			// Page 1, Brushing only, of Emma and of someone whose records are gone since.
			string back = $"{period.Id}&{period.StartDate:yyyy-MM-dd}&{period.EndDate:yyyy-MM-dd}&1&2&71&{Emma},gone-user&{Ada},{Liam}&1&True";
			// The return string also holds a crew id with no records, and the reload still works;
			// only the employee's brushing record, detail 1, matches.
			var page = host.Context.Render<DetailedTimesheetSummary>(p => p.Add(x => x.queryString, back));
			page.WaitForAssertion(() => Assert.Contains("Displaying records 1 to 1 of 1", page.Markup));
			Assert.Contains("Emma Employee</td>", page.Markup);
			// The start date filter is rendered, so the filter panel comes back open.
			Assert.NotNull(page.Find("#startdate_filter"));
		}

		[Fact]
		public async Task EmployeeSummaryShowsOnlyTheSignedInEmployeesRecords()
		{
			await using var host = await TestHost.Start();
			await host.SignIn("employee@jalvodor.test", "Employee#2026");
			var period = await Seed(host);
			// Emma's second day: 301 items over two of her vehicles.
			host.Store.Vehicles.Add(new VehicleModel { Id = 72, UnitNumber = "T-72", Personal = true, User = Emma });
			// Detail 3 now uses two of the employee's vehicles.
			host.Store.Timesheets[0].TimesheetDetails[2].VehicleUse.Add(new VehicleUseModel { VehicleId = 72, DayPart = 1 });
			host.Store.Timesheets[0].TimesheetDetails[2].TimesheetItems[0].ItemCount = 301;
			var page = host.Context.Render<EmployeeTimesheetSummary>();
			page.WaitForAssertion(() => page.Find("select"));
			TestHost.Settle(page);

			page.Find("select").Input(period.Id.ToString());
			// Only the employee's two records; the hours header is 8 + 4 = 12.
			page.WaitForAssertion(() => Assert.Contains("Displaying records 1 to 2 of 2", page.Markup));
			Assert.Contains("<th class=\"text-end\" scope=\"col\">12</th>", page.Markup);
			Assert.DoesNotContain("Liam", page.Find("tbody").TextContent);
			// The export splits the items over the vehicles without losing any.
			await page.InvokeAsync(() => page.FindAll("button").First(b => b.TextContent.Contains("Export to CSV")).Click());
			page.WaitForAssertion(() => Assert.Single(host.Context.JSInterop.Invocations["FileSaveAs"]));
			var rows = ((string)host.Context.JSInterop.Invocations["FileSaveAs"][0].Arguments[1]).Trim().Split('\n').Skip(1);
			// Column 9 holds the item count, and the rows sum to 301 however the items are split
			// across the vehicles.
			Assert.Equal(301, rows.Sum(r => int.Parse(r.Split(',')[9])));

			// A start date past every record keeps the filters with the no-data message, and ticking a filter keeps the chosen date.
			var day2 = host.Store.Timesheets[0].TimesheetDetails[2].Date;
			await page.InvokeAsync(() => page.Find("#showFilters").Click());
			// The day after day 2 matches nothing, yet the filter panel stays.
			await page.InvokeAsync(() => page.Find("#startdate_filter").Change(day2.AddDays(1).ToString("yyyy-MM-dd")));
			page.WaitForAssertion(() => Assert.Contains("There is no data for the selected parameters.", page.Markup));
			await page.InvokeAsync(() => page.Find("#startdate_filter").Change(day2.ToString("yyyy-MM-dd")));
			page.WaitForAssertion(() => Assert.Contains("Displaying records 1 to 1 of 1", page.Markup));
			// Unticking the first client checkbox renders again, and the start date stays as
			// chosen.
			await page.InvokeAsync(() => page.Find("#client0").Input(false));
			Assert.Equal(day2.ToString("yyyy-MM-dd"), page.Find("#startdate_filter").GetAttribute("value"));
		}

		[Fact]
		public async Task ClientTaskReportShowsTheClientsTasksAndMarksThemInvoiced()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			await Seed(host);
			var page = host.Context.Render<ClientTaskReport>();
			page.WaitForAssertion(() => page.Find("#client"));
			TestHost.Settle(page);

			// Planting on client 1 by both planters: hours 6 + 4 = 10 and items 500 + 300 = 800.
			page.Find("#client").Input("1");
			page.WaitForAssertion(() => Assert.Contains("Planting (Piece Rate)", page.Markup));
			var planting = page.FindAll("tr.table-secondary").First(r => r.TextContent.Contains("Planting"));
			Assert.Equal("10", planting.QuerySelectorAll("td")[4].TextContent.Trim());
			Assert.Equal("800", planting.QuerySelectorAll("td")[7].TextContent.Trim());

			// Marking the Planting row invoiced sets every task 1 detail; brushing detail 0 stays
			// uninvoiced.
			planting.QuerySelector("input[id$=invoiced]").Change(true);
			page.WaitForAssertion(() => Assert.True(host.Store.Timesheets[0].TimesheetDetails.Where(d => d.WorkTask == 1).All(d => d.Invoiced)));
			Assert.False(host.Store.Timesheets[0].TimesheetDetails[0].Invoiced);
		}

		[Fact]
		public async Task BlockReportSumsWorksitesAndMarksAMapSubmitted()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			await Seed(host);
			var page = host.Context.Render<BlockReport>();
			page.WaitForAssertion(() => page.Find("#client"));
			TestHost.Settle(page);

			page.Find("#client").Input("1");
			page.WaitForAssertion(() => page.Find("#worksitetype"));
			// Cell 1 is skipped: 18 h = 8 + 6 + 4 from the submitted timesheet's records, 2 ha at
			// 100 gives 200, and 800 items.
			Assert.Equal(new[] { "Total", "18", "2", C(200), "", "800" }, Cells(page, "Total").Where((c, i) => i != 1).Take(6));
			page.Find("#worksitetype").Input("71");
			page.WaitForAssertion(() => Assert.Contains("Block A", page.Markup));

			// Show Tasks lists the block records; after the first map box is ticked, Eventually
			// polls the store until the flag is set.
			await page.InvokeAsync(() => page.FindAll("a").First(a => a.TextContent == "Show Tasks").Click());
			page.FindAll("input[id$=map]").First().Change(true);
			await Eventually(() => host.Store.Timesheets[0].TimesheetDetails[0].MapSubmitted);
			// The worksite-type summary then reports Block A as map submitted and Block B as not.
			var rows = await host.Get<IReportEndpoint>().GetSummaryByWorksiteType(1, "North Forest Ltd", 71, "Planting Units");
			Assert.Equal(new[] { "Block A:True", "Block B:False" }, rows.Select(r => r.WorkSite + ":" + r.MapSubmitted));
		}

		[Fact]
		public async Task SummaryRoutesFilterPageAndCountTheStoredRecords()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			var period = await Seed(host);
			var endpoint = host.Get<ITimesheetEndpoint>();
			var all = new TimesheetDetailParameters { StartDate = period.StartDate, EndDate = period.EndDate };

			// All four details, the open timesheet included: 3 days, 2 tasks, 2 blocks, 2 leads;
			// 27 h = 8 + 6 + 4 + 9; ha price 200 = 2 × 100; 800 items at 0.2 give 160; one truck
			// day, 100 km and the 40 rental.
			var summary = await endpoint.GetTimesheetSummary(all);
			Assert.Equal((4, 3, 2, 2, 2, 27m, 2m, 200m, 800, 160m, 1m, 100, 40m), (summary.CountRecords, summary.CountDates, summary.CountTasks, summary.CountBlocks, summary.CountLeads,
				summary.SumHours, summary.SumHa, summary.SumHaPrice, summary.SumItems, summary.SumItemPrice, summary.SumTruckDays, summary.SumKm, summary.SumRental));
			Assert.Equal(new[] { "Emma Employee", "Liam Lead" }, summary.CrewMemberList.Values.OrderBy(v => v));

			// Planting only, one record per page, page 2.
			var filtered = new TimesheetDetailParameters { StartDate = period.StartDate, EndDate = period.EndDate, WorkTaskId = { 1 }, PageSize = 1, PageNumber = 2 };
			// The count ignores paging and counts both planting records.
			Assert.Equal(2, (await endpoint.GetTimesheetSummary(filtered)).CountRecords);
			var page = Assert.Single(await endpoint.GetAllTimesheets(filtered));
			// Page 2 holds detail 3, the employee's planting on timesheet 1, whose crew lead is
			// the admin.
			Assert.Equal((3, 1, Ada), (page.Detail.Id, page.TimesheetId, page.CrewLeadId[0]));

			// The employee's own trucks only, and nothing outside the dates.
			var own = new TimesheetDetailParameters { StartDate = period.StartDate, EndDate = period.EndDate, CrewMemberId = { Liam }, GetPersonalVehicle = { true } };
			// The lead has two records but no personal vehicle use, so there are no km and no
			// vehicles.
			Assert.Equal((2, 0, 0), ((await endpoint.GetEmployeeTimesheetSummary(own)).CountRecords, (await endpoint.GetEmployeeTimesheetSummary(own)).SumKm, (await endpoint.GetEmployeeTimesheetSummary(own)).VehicleList.Count));
			// A start date after the period matches nothing.
			Assert.Empty(await endpoint.GetAllTimesheets(new TimesheetDetailParameters { StartDate = period.EndDate.AddDays(1) }));
		}

		[Fact]
		public async Task StatusUpdatesSkipUnknownRecordsAndReportRoutesNeedAToken()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			await Seed(host);
			// Detail 99 does not exist and is skipped; detail 2 comes back map submitted and not
			// invoiced.
			var updated = await host.Get<ITimesheetEndpoint>().UpdateTimesheetDetailStatus(new List<int> { 2, 99 }, true, false);
			Assert.Equal(2, Assert.Single(updated).Id);
			Assert.True(updated[0].MapSubmitted);
			Assert.False(updated[0].Invoiced);

			var dates = await host.Get<IReportEndpoint>().GetClientDates(1);
			Assert.Equal(new[] { 1, 2, 3 }, dates.Keys.OrderBy(k => k));
			// A null request to the detailed payroll report returns null rather than throwing.
			Assert.Null(await host.Get<IReportEndpoint>().GetDetailedPayrollReport(null));

			// Once the token is cleared, the report endpoint call throws.
			host.Get<HelperLibrary.API.IAPIHelper>().ClearToken();
			await Assert.ThrowsAnyAsync<Exception>(() => host.Get<IReportEndpoint>().GetActiveClients());
		}
	}
}
