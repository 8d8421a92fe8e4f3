/*
 * Drives the timesheet and crew pages and their endpoints against a freshly started host, then
 * checks both the rendered markup and the rows left in the host's in-memory store. Each test
 * starts its own host with await using, so it is disposed at the end of the test and no state
 * carries over between tests. Page tests sign in, render a component with bUnit and call
 * TestHost.Settle before acting on it. Two helpers build a timesheet and a detail to send through
 * the endpoints, and a third picks a client and a task from the full task list.
 */
using Bunit;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using JalvoDor.Pages.OpsRecords;
using JalvoDor.Pages.Timesheets;
using Microsoft.AspNetCore.Components;
using Xunit;

namespace JalvoDor.Tests
{
	public class TimesheetsTests
	{
		/// <summary>
		/// Ids of users the store is seeded with; tests look users up by them and compare crew
		/// members and details against them.
		/// </summary>
		private const string AdminId = "8d4c1f36-0a51-4c8e-9b1e-3f7a2d9e0a01";
		private const string LeadId = "8d4c1f36-0a51-4c8e-9b1e-3f7a2d9e0a02";
		private const string EmployeeId = "8d4c1f36-0a51-4c8e-9b1e-3f7a2d9e0a03";

		[Fact]
		public async Task NewTimeSheetRecordsTheCrewsDayListsItDeletesADetailAfterTheDialogAndSubmits()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			var page = host.Context.Render<NewTimeSheet>();
			page.WaitForAssertion(() => Assert.Contains("North Forest Ltd", page.Markup));
			TestHost.Settle(page);
			// A worksite task for a client without a matching worksite type says so.
			page.Find("#client").Change("2");
			// The select gets both an input and a change event, as a browser raises both when a
			// choice is made.
			page.Find("#task").Input("3");
			page.Find("#task").Change("3");
			Assert.Contains("This task requires a worksite, but there are no worksites for this client.", page.Markup);

			// After the worksite error, client 1 and the same task 3 are picked from all tasks;
			// the saved details are later checked for client 1 and task 3.
			PickFromAllTasks(page, "1", "3");
			page.Find("input#hours").Input("30");
			page.Find("input#hours").Change("30");
			// 30 hours breaks the rule in the message, and no add button is rendered while it
			// stands, so nothing can be saved.
			Assert.Contains("Please make sure you enter more than 0 hours and less than 24.", page.Markup);
			Assert.Empty(page.FindAll("#btn_add"));

			page.Find("input#hours").Input("8");
			page.Find("input#hours").Change("8");
			// The truck and its 40 km belong only to the first detail: details[0] gets one vehicle
			// use and details[1] none.
			page.Find("#addTruck").Click();
			page.WaitForElement("#Truck").Change("1");
			page.WaitForElement("#totalKM").Change("40");
			// A reimbursement taken at its catalogue price is worth that price.
			page.WaitForElement("#addItem0").Click();
			page.WaitForElement("#category1").Input("3");
			page.WaitForElement("#rental1").Input("6");
			page.WaitForElement("#btn_add").Click();

			// One add saves a detail for each crew member; the admin's crew here is the admin and
			// then the employee, in that order.
			page.WaitForAssertion(() => Assert.Equal(2, host.Store.Timesheets.Single().TimesheetDetails.Count));
			var details = host.Store.Timesheets.Single().TimesheetDetails;
			Assert.Equal(new[] { AdminId, EmployeeId }, details.Select(d => d.CrewMember));
			// The tuple checks hours, client and task together for every detail.
			Assert.All(details, d => Assert.Equal((8m, 1, 3), (d.Hours, d.Client, d.WorkTask)));
			Assert.Equal(40, Assert.Single(details[0].VehicleUse).DailyKm);
			// Only one rental is stored across both details, so the reimbursement is not copied to
			// each crew member.
			Assert.Equal(0.55m, Assert.Single(details.SelectMany(d => d.RentalList)).Amount);
			Assert.Empty(details[1].VehicleUse);

			// The shown list has one row per saved detail.
			page.Find("#showData").Click();
			page.WaitForAssertion(() => Assert.Equal(2, page.FindAll("tbody tr").Count));
			// While saving, the page lists the new records without ids; act on the saved ones.
			page.WaitForAssertion(() => Assert.Contains($"/{details[1].Id}/Emma Employee/", page.Markup));
			// The row is found by name, so the click hits Emma's detail whatever the row order;
			// the click runs through InvokeAsync on the renderer's dispatcher.
			await page.InvokeAsync(() => page.FindAll("tbody tr").First(tr => tr.TextContent.Contains("Emma Employee")).QuerySelector("#trash").Click());
			// The dialog names the member first; only OK deletes, leaving the admin's detail alone
			// in the store.
			Assert.Contains("Name: Emma Employee", page.Find(".modal").TextContent);
			page.Find("#dialog_ok").Click();
			page.WaitForAssertion(() => Assert.Equal(AdminId, Assert.Single(host.Store.Timesheets.Single().TimesheetDetails).CrewMember));

			// Submitting moves the stored timesheet from status 1 to status 2.
			page.FindAll("button").First(b => b.TextContent == "Submit Timesheet").Click();
			page.WaitForAssertion(() => Assert.Contains("Timesheet is now submitted for payroll.", page.Markup));
			Assert.Equal(2, host.Store.Timesheets.Single().Status.Id);
		}

		[Fact]
		public async Task NewTimeSheetKeepsEachSavedDayAcrossPayPeriodsAndComesBackToTheTaskPicked()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			// Index 1 is the period holding today, as the pay period test checks, so its first two
			// days are valid dates for details.
			var period = (await host.Get<ITimesheetEndpoint>().GetCurrentPayPeriods())[1];
			var page = host.Context.Render<NewTimeSheet>();
			page.WaitForAssertion(() => Assert.Contains("Coastal Timber", page.Markup));
			TestHost.Settle(page);
			// Coastal Timber's own task 3 is another task, so General Labour is picked from all tasks.
			PickFromAllTasks(page, "2", "3");
			// Each day saves a detail per crew member, so the stored count goes to 2 and then 4.
			foreach (int day in new[] { 0, 1 })
			{
				page.Find("#date").Change(period.StartDate.AddDays(day).ToString("yyyy-MM-dd"));
				page.WaitForElement("input#hours").Input("8");
				page.Find("input#hours").Change("8");
				page.WaitForElement("#btn_add").Click();
				page.WaitForAssertion(() => Assert.Equal(2 * (day + 1), host.Store.Timesheets.Single().TimesheetDetails.Count));
			}

			// Leaving the pay period and coming back shows both saved days.
			page.Find("select[aria-label='Pay Period']").Change((period.Id - 1).ToString());
			// Switching to the previous period id and back reloads the timesheet from the store,
			// and "Total Days: 2" shows both dates were kept.
			page.Find("select[aria-label='Pay Period']").Change(period.Id.ToString());
			page.WaitForAssertion(() => Assert.Contains("Total Days: 2", page.Markup));

			// Back from the crew page, the task is the one picked from all tasks.
			string queryString = page.Find("#a_addcrew").GetAttribute("href").Split('/', 4)[3];
			// Split with a limit of 4 leaves everything after the third slash whole: "/a/b/c/d"
			// gives "", "a", "b" and "c/d", so index 3 is the query string the crew link carries.
			var back = host.Context.Render<NewTimeSheet>(p => p.Add(x => x.queryString, queryString));
			// The all-tasks select holds 3 again, and the hours field is shown, so the form is
			// ready to add with that task.
			back.WaitForAssertion(() => Assert.Equal("3", back.Find("#alltasks").GetAttribute("value")));
			Assert.NotNull(back.Find("input#hours"));
		}

		[Fact]
		public async Task NewTimeSheetSplitsItemsAcrossTheCrewWithinTheCount()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			// Three more users join the admin's crew at pro rate 1, giving a crew of five once
			// AddCrew stores it.
			var lead = await host.Get<ITimesheetEndpoint>().GetUserById(AdminId);
			foreach (string id in new[] { LeadId, "8d4c1f36-0a51-4c8e-9b1e-3f7a2d9e0a04", "8d4c1f36-0a51-4c8e-9b1e-3f7a2d9e0a05" })
				lead.CrewList.CrewMembers.Add(new CrewMemberModel { crewMember = new UserModel { Id = id }, ProRate = 1 });
			// AddCrew gives null when it refuses a crew, so NotNull shows the crew was stored.
			Assert.NotNull(await host.Get<ICrewListEndpoint>().AddCrew(lead.CrewList));
			// Task 3 gets work item 1 as a default, changed in the store directly before the page
			// loads.
			host.Store.WorkTasks.Single(t => t.Id == 3).DefaultWorkItems.Add(new WorkTaskItemModel { WorkTaskId = 3, WorkItem = new WorkItemModel { Id = 1 } });

			var page = host.Context.Render<NewTimeSheet>();
			page.WaitForAssertion(() => Assert.Contains("North Forest Ltd", page.Markup));
			TestHost.Settle(page);
			PickFromAllTasks(page, "1", "3");
			page.Find("#addItem").Click();
			page.Find("#workitemgroup").Change("1");
			page.Find("#workitems").Input("1");
			page.Find("#itemcount").Change("3");
			page.WaitForElement("input#hours").Input("8");
			page.Find("input#hours").Change("8");
			page.WaitForElement("#btn_add").Click();

			// Three items for a crew of five: the others' shares stay within the count, and the first takes the rest.
			page.WaitForAssertion(() => Assert.Equal(5, host.Store.Timesheets.Single().TimesheetDetails.Count));
			// The five counts add up to the 3 entered: 3 + 0 + 0 + 0 + 0.
			Assert.Equal(new[] { 3, 0, 0, 0, 0 }, host.Store.Timesheets.Single().TimesheetDetails.Select(d => d.TimesheetItems.Single().ItemCount));
		}

		[Fact]
		public async Task EditTimesheetDetailAndEditTimesheetOpsStoreTheirChangesAndGoBack()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			var period = (await host.Get<ITimesheetEndpoint>().GetCurrentPayPeriods())[1];
			// An ops record on block 5 treating 3 ha with 6 litres at rate 2; the test later edits
			// its litres.
			var ops = await host.Get<IOpsRecordEndpoint>().CreateOpsRecord(new OpsRecordModel
			{
				Date = period.StartDate, UserId = AdminId, ClientId = 1, BlockTypeId = 2, BlockId = 5, AreaTreated = 3, ProductLitres = 6, Rate = 2, ProductId = 1,
				SelectedPests = { new OpsPestModel { Pest = host.Store.Pests[0] } }
			});
			var detail = Detail(period.StartDate, AdminId, 8);
			(detail.WorkTask, detail.BlockType, detail.Worksite, detail.DailyHa, detail.OpsRecordId) = (2, 2, 5, 3, ops.Id);
			var saved = await host.Get<ITimesheetEndpoint>().AddTimesheet(Timesheet(period, AdminId, detail));
			// Saving 3 daily ha leaves block 5 with 9; after the edit to 2 ha it has 10, so the
			// block gets back the hectare the detail gave up.
			Assert.Equal(9m, host.Store.Blocks.Single(b => b.Id == 5).RemainingHa);

			// Route values are passed as component parameters; "q" is the query string the page
			// returns with.
			var edit = host.Context.Render<EditTimesheetDetail>(p => p.Add(x => x.userId, AdminId).Add(x => x.TimesheetPayperiodId, period.Id.ToString())
				.Add(x => x.DetailId, saved.TimesheetDetails[0].Id.ToString()).Add(x => x.fullName, "Ada Admin").Add(x => x.clientName, "North Forest Ltd")
				.Add(x => x.taskName, "Brushing").Add(x => x.queryString, "q").Add(x => x.opsId, ops.Id.ToString()).Add(x => x.block, "BR-01"));
			edit.WaitForAssertion(() => edit.Find("#dailyha"));
			TestHost.Settle(edit);
			edit.Find("input#hours").Change("30");
			edit.Find("#btn_savecrewmember").Click();
			TestHost.Settle(edit);
			Assert.Contains("Please make sure you enter more than 0 hours and less than 24.", edit.Markup);
			// The page's own check stops 30 hours, so the API's failure message is not shown.
			Assert.DoesNotContain("Your timesheet was not updated.", edit.Markup);

			edit.Find("input#hours").Change("6.5");
			edit.Find("#dailyha").Change("2");
			// The API refuses a date outside the timesheet's pay period; the form keeps what was entered.
			edit.Find("input#date").Change(period.EndDate.AddDays(1).ToString("yyyy-MM-dd"));
			edit.Find("#btn_savecrewmember").Click();
			// The refused save leaves the form as entered, so only the date needs changing before
			// the next save.
			edit.WaitForAssertion(() => Assert.Contains("Your timesheet was not updated.", edit.Markup));
			edit.Find("input#date").Change(period.StartDate.ToString("yyyy-MM-dd"));
			edit.Find("#btn_savecrewmember").Click();
			// A successful save navigates back to the new timesheet page with the query string
			// passed in.
			edit.WaitForAssertion(() => Assert.EndsWith("/newtimesheet/q", host.Get<NavigationManager>().Uri));
			var stored = host.Store.Timesheets.Single().TimesheetDetails.Single();
			Assert.Equal((6.5m, 2m), (stored.Hours, stored.DailyHa));
			Assert.Equal(10m, host.Store.Blocks.Single(b => b.Id == 5).RemainingHa);
			Assert.Contains("Edit Ops Record", edit.Markup);

			// The return page and the other parameters given here come back in the path checked
			// after saving.
			var opsPage = host.Context.Render<EditTimesheetOps>(p => p.Add(x => x.returnPage, "edittimesheetdetail").Add(x => x.userId, AdminId)
				.Add(x => x.TimesheetPayperiodId, period.Id.ToString()).Add(x => x.DetailId, stored.Id.ToString()).Add(x => x.fullName, "Ada Admin")
				.Add(x => x.clientName, "North Forest Ltd").Add(x => x.taskName, "Brushing").Add(x => x.queryString, "q").Add(x => x.opsId, ops.Id.ToString()).Add(x => x.block, "BR-01"));
			opsPage.WaitForAssertion(() => Assert.Contains("Brushkill RTU", opsPage.Markup));
			TestHost.Settle(opsPage);
			opsPage.Find("#productlitres").Change("4.5");
			opsPage.Find("#btn_saveopsrecord").Click();
			// The Uri is unescaped because values such as "Ada Admin" hold spaces.
			opsPage.WaitForAssertion(() => Assert.EndsWith($"/edittimesheetdetail/{AdminId}/{period.Id}/{stored.Id}/Ada Admin/North Forest Ltd/Brushing/q/{ops.Id}/BR-01",
				Uri.UnescapeDataString(host.Get<NavigationManager>().Uri)));
			var record = host.Store.OpsRecords.Single();
			// Area stays 3 and the rate follows the litres per hectare: 4.5 / 3 = 1.5, as 6 / 3
			// gave 2 before.
			Assert.Equal((4.5m, 3m, 1.5m), (record.ProductLitres, record.AreaTreated, record.Rate));
		}

		[Fact]
		public async Task TheDetailEditPagesKeepAnItemOutsideTheTasksGroupsAndSaveNothingTheyCouldNotLoad()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			var period = (await host.Get<ITimesheetEndpoint>().GetCurrentPayPeriods())[1];
			var detail = Detail(period.StartDate, AdminId, 8);
			(detail.WorkTask, detail.BlockType, detail.Worksite) = (1, 1, 1);
			detail.TimesheetItems.Add(new TimesheetItemModel { ItemId = 1, ItemTypeId = 1, ItemCount = 100, ItemHours = 8 });
			var saved = await host.Get<ITimesheetEndpoint>().AddTimesheet(Timesheet(period, AdminId, detail));
			// Planting's Seedlings group is swapped for another after the item was saved.
			host.Store.WorkTasks.Single(t => t.Id == 1).DefaultWorkItems[0].WorkItem = new WorkItemModel { Id = 2 };

			// Renders the edit page for any detail id, with every other parameter fixed.
			IRenderedComponent<EditTimesheetDetail> Edit(string detailId) => host.Context.Render<EditTimesheetDetail>(p => p.Add(x => x.userId, AdminId)
				.Add(x => x.TimesheetPayperiodId, period.Id.ToString()).Add(x => x.DetailId, detailId).Add(x => x.fullName, "Ada Admin")
				.Add(x => x.clientName, "North Forest Ltd").Add(x => x.taskName, "Planting").Add(x => x.queryString, "q").Add(x => x.opsId, "0").Add(x => x.block, "PU-01"));
			var edit = Edit(saved.TimesheetDetails[0].Id.ToString());
			// One work item group is shown with no load error, though the saved item is no longer
			// among task 1's default items.
			edit.WaitForAssertion(() => Assert.Single(edit.FindAll("#workitemgroup")));
			Assert.DoesNotContain("could not be loaded", edit.Markup);

			const string message = "The timesheet detail could not be loaded. Please reload the page.";
			// There is no detail 99, so the page shows the load message and clicking save leaves
			// it in place.
			var missing = Edit("99");
			missing.WaitForAssertion(() => Assert.Contains(message, missing.Markup));
			missing.Find("#btn_savecrewmember").Click();
			Assert.Contains(message, missing.Markup);
			// The summary detail page shows the same message for the missing detail.
			var summary = host.Context.Render<JalvoDor.Pages.Reports.EditTimesheetSummaryDetail>(p => p.Add(x => x.userId, AdminId).Add(x => x.TimesheetId, saved.Id.ToString())
				.Add(x => x.DetailId, "99").Add(x => x.fullName, "Ada Admin").Add(x => x.clientName, "North Forest Ltd").Add(x => x.taskName, "Planting")
				.Add(x => x.queryString, "q").Add(x => x.opsId, "0").Add(x => x.block, "PU-01"));
			summary.WaitForAssertion(() => Assert.Contains(message, summary.Markup));
			// The stored detail still has its 8 hours: neither page saved anything for the detail
			// it could not load.
			Assert.Equal(8m, host.Store.Timesheets.Single().TimesheetDetails.Single().Hours);
		}

		[Fact]
		public async Task AddCrewStoresTheCrewAndEditCrewMemberItsProRate()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			var crew = host.Context.Render<AddCrew>(p => p.Add(x => x.userId, AdminId).Add(x => x.queryString, "q"));
			crew.WaitForAssertion(() => Assert.Contains("Liam", crew.Markup));
			TestHost.Settle(crew);
			// Liam Lead's button adds him to the crew in the list shown; the save then stores it.
			await crew.InvokeAsync(() => crew.FindAll("li").First(li => li.TextContent.Contains("Liam Lead")).QuerySelector("button").Click());
			crew.Find("#btn_savecrewlist").Click();

			crew.WaitForAssertion(() => Assert.Equal(3, host.Store.CrewLists.First(c => c.CrewLeadId == AdminId).CrewMembers.Count));
			var added = host.Store.CrewLists.First(c => c.CrewLeadId == AdminId).CrewMembers.Last();
			// The new member gets crew member id 5 and pro rate 1.
			Assert.Equal((LeadId, 5, 1m), (added.crewMember.Id, added.Id, added.ProRate));
			Assert.Contains("Crew Lead:", crew.Markup);

			// Id "5" is the crew member id just given, not a user id.
			var member = host.Context.Render<EditCrewMember>(p => p.Add(x => x.Id, "5").Add(x => x.userId, AdminId));
			member.WaitForAssertion(() => Assert.Contains("Liam Lead", member.Markup));
			TestHost.Settle(member);
			member.Find("#prorate").Change("0.75");
			member.Find("#btn_savecrewmember").Click();

			member.WaitForAssertion(() => Assert.EndsWith("/addcrew/" + AdminId, host.Get<NavigationManager>().Uri));
			// added is the stored object itself, so the change saved through the page shows on it.
			Assert.Equal(0.75m, added.ProRate);
		}

		[Fact]
		public async Task AProRateOutOfRangeShowsTheRuleAndIsNotStored()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			var member = host.Context.Render<EditCrewMember>(p => p.Add(x => x.Id, "2").Add(x => x.userId, AdminId));
			member.WaitForAssertion(() => Assert.Contains("Emma Employee", member.Markup));
			TestHost.Settle(member);
			// 3 is outside 0 to 2; the form is submitted and the save button clicked, and neither
			// stores the value.
			member.Find("#prorate").Change("3");
			member.Find("form").Submit();
			member.Find("#btn_savecrewmember").Click();
			TestHost.Settle(member);

			Assert.Contains("Pro Rate must be between 0 and 2.", member.Markup);
			Assert.DoesNotContain("Your crew member was not updated.", member.Markup);
			// The crew member shown as Emma Employee keeps its stored pro rate of 1.
			Assert.Equal(1m, host.Store.CrewLists[0].CrewMembers[1].ProRate);
		}

		[Fact]
		public async Task CrewsRefuseUnknownOrRepeatedMembersAndRemovedMembersStayNamed()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			var crews = host.Get<ICrewListEndpoint>();
			var timesheets = host.Get<ITimesheetEndpoint>();
			var lead = await timesheets.GetUserById(LeadId);
			Assert.Equal(new[] { LeadId, EmployeeId }, lead.CrewList.CrewMembers.Select(m => m.crewMember.Id));
			// The lead is first in their own crew and is flagged as lead on both the crew member
			// and the user.
			Assert.True(lead.CrewList.CrewMembers[0].IsLead && lead.CrewList.CrewMembers[0].crewMember.IsLead);

			var twice = new CrewListModel { CrewLeadId = LeadId, CrewMembers = { lead.CrewList.CrewMembers[0], lead.CrewList.CrewMembers[0] } };
			// A member listed twice is refused with null, and so is a user id the store does not
			// hold.
			Assert.Null(await crews.AddCrew(twice));
			var stranger = new CrewListModel { CrewLeadId = LeadId, CrewMembers = { new CrewMemberModel { crewMember = new UserModel { Id = "nobody" } } } };
			Assert.Null(await crews.AddCrew(stranger));
			// There is no crew 99, so the call throws.
			await Assert.ThrowsAnyAsync<Exception>(() => crews.GetById(99));

			// A crew lead without a stored crew still finds themself on it.
			var manager = await timesheets.GetUserById("8d4c1f36-0a51-4c8e-9b1e-3f7a2d9e0a04");
			Assert.Equal("8d4c1f36-0a51-4c8e-9b1e-3f7a2d9e0a04", Assert.Single(manager.CrewList.CrewMembers).crewMember.Id);

			// Emma works a day on Liam's timesheet, then leaves the crew: she is a removed user.
			var periods = await timesheets.GetCurrentPayPeriods();
			// Emma has a detail on Liam's timesheet.
			var saved = await timesheets.AddTimesheet(Timesheet(periods[1], LeadId, Detail(periods[1].StartDate, EmployeeId, 8)));
			lead.CrewList.CrewMembers.RemoveAt(1);
			// Liam's crew is stored again without Emma, at index 1.
			Assert.NotNull(await crews.AddCrew(lead.CrewList));
			// Emma comes back as removed: she has a detail on the timesheet but is no longer in
			// the crew.
			var removed = await timesheets.GetRemovedUsers(new List<int> { saved.Id });
			Assert.Equal("Emma", Assert.Single(removed).FirstName);
		}

		[Fact]
		public async Task PayPeriodsFollowTodayAndTimesheetsKeepToTheirRules()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			var timesheets = host.Get<ITimesheetEndpoint>();
			var periods = await timesheets.GetCurrentPayPeriods();
			// Three periods in a row: the one holding today, the one before and the one after,
			// each 14 days long, since end minus start is 13 days.
			Assert.Equal(3, periods.Count);
			Assert.InRange(DateTime.Today, periods[1].StartDate, periods[1].EndDate);
			Assert.Equal(periods[1].StartDate.AddDays(-1), periods[0].EndDate);
			Assert.Equal(periods[1].EndDate.AddDays(1), periods[2].StartDate);
			Assert.Equal(13, (periods[1].EndDate - periods[1].StartDate).Days);

			var current = periods[1];
			// A detail dated the day before the period, or with 25 hours, gets the whole timesheet
			// refused with null, and nothing is stored.
			Assert.Null(await timesheets.AddTimesheet(Timesheet(current, AdminId, Detail(current.StartDate.AddDays(-1), AdminId, 8))));
			Assert.Null(await timesheets.AddTimesheet(Timesheet(current, AdminId, Detail(current.StartDate, AdminId, 25))));
			Assert.Empty(host.Store.Timesheets);

			var saved = await timesheets.AddTimesheet(Timesheet(current, AdminId, Detail(current.StartDate, AdminId, 8), Detail(current.StartDate, EmployeeId, 8)));
			// The first names are filled in from the stored users.
			Assert.Equal(new[] { "Ada", "Emma" }, saved.TimesheetDetails.Select(d => d.FirstName));
			saved.TimesheetDetails.Add(Detail(current.EndDate, AdminId, 4));
			// Sending the saved timesheet again with one more detail keeps ids 1 and 2 and gives
			// the new detail 3.
			saved = await timesheets.AddTimesheet(saved);
			Assert.Equal(new[] { 1, 2, 3 }, saved.TimesheetDetails.Select(d => d.Id));

			var edited = saved.TimesheetDetails[2];
			edited.Hours = 6.5m;
			Assert.Equal(6.5m, (await timesheets.EditTimesheetDetail(edited)).Hours);
			Assert.True(await timesheets.DeleteTimesheetDetail(saved.TimesheetDetails[1]));
			// The second delete of the same detail gives false, as it is already gone.
			Assert.False(await timesheets.DeleteTimesheetDetail(saved.TimesheetDetails[1]));
			// The detail left after the deletes are the admin's 8 hours and the edited 6.5.
			Assert.Equal(new[] { 8m, 6.5m }, host.Store.Timesheets.Single().TimesheetDetails.Select(d => d.Hours));

			saved.Status = new TimesheetStatusModel { Id = 2 };
			// Status 2 submits the timesheet; sending it again gives false, and editing a detail
			// or adding a timesheet for the same lead and period is refused.
			Assert.True(await timesheets.SubmitTimesheet(saved));
			Assert.False(await timesheets.SubmitTimesheet(saved));
			Assert.Null(await timesheets.EditTimesheetDetail(edited));
			Assert.Null(await timesheets.AddTimesheet(Timesheet(current, AdminId, Detail(current.StartDate, AdminId, 8))));
			saved.Status = new TimesheetStatusModel { Id = 1 };
			// Status 1 opens it again, as the timesheet list then shows.
			Assert.True(await timesheets.SubmitTimesheet(saved));
			Assert.Equal(1, (await timesheets.GetTimesheetList(periods, AdminId)).Single().Status.Id);
		}

		/// <summary>
		/// Picks the client, then the task from the full task list rather than the client's own.
		/// </summary>
		private static void PickFromAllTasks(IRenderedComponent<NewTimeSheet> page, string client, string task)
		{
			page.Find("#client").Change(client);
			// The value "all" switches to the full task list, where the task is then picked.
			page.Find("#task").Input("all");
			page.Find("#task").Change("all");
			page.Find("#alltasks").Input(task);
			page.Find("#alltasks").Change(task);
		}

		/// <summary>
		/// Starts at status 1, the status in which the endpoints accept edits; details keep their
		/// argument order.
		/// </summary>
		private static TimesheetModel Timesheet(PayPeriodModel period, string leadId, params TimesheetDetailModel[] details) =>
			new() { PayPeriod = period, CrewLeadId = leadId, Status = new TimesheetStatusModel { Id = 1 }, TimesheetDetails = details.ToList() };

		/// <summary>
		/// The time 09:00 is added to the given day; client 1, task 2 and billing unit 1 stay
		/// unless a test sets others.
		/// </summary>
		private static TimesheetDetailModel Detail(DateTime date, string crewMember, decimal hours) =>
			new() { Date = date.AddHours(9), CrewMember = crewMember, Client = 1, WorkTask = 2, BillingUnit = 1, Hours = hours };
	}
}
