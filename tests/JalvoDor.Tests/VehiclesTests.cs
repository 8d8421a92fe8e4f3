/*
 * Tests for the vehicle and inspection pages and the endpoints behind them. Each test starts its
 * own host and signs in. It then either renders a page with bUnit and drives its inputs, or calls
 * the endpoints taken from the host directly. Finally it checks the host's Store or the rendered
 * markup. The Inspection helper seeds checklists so that listing and viewing pages have data
 * without going through the entry form.
 */
using Bunit;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using JalvoDor.Pages.VehicleCheckList;
using JalvoDor.Pages.Vehicles;
using Microsoft.AspNetCore.Components;
using Xunit;

namespace JalvoDor.Tests
{
	public class VehiclesTests
	{
		/// <summary>
		/// Expected as the OperatorId of checklists entered by the signed-in user, as the
		/// NewVehicleCheckList test asserts.
		/// </summary>
		private const string AdminId = "8d4c1f36-0a51-4c8e-9b1e-3f7a2d9e0a01";
		/// <summary>
		/// Used as the other party: the vehicle's assigned user and whoever takes a corrective
		/// action.
		/// </summary>
		private const string LeadId = "8d4c1f36-0a51-4c8e-9b1e-3f7a2d9e0a02";

		/// <summary>
		/// An inspection of a seeded vehicle in which item 2 (tires) failed; done dates its corrective action.
		/// </summary>
		private static VehicleCheckListModel Inspection(int vehicleId, DateTime date, DateTime? done = null) => new()
		{
			Vehicle = new VehicleModel { Id = vehicleId },
			OperatorId = AdminId,
			InspectionDate = date,
			Kms = 130000,
			NextServiceKms = 135000,
			ChecklistItems = new()
			{
				new() { CheckListItem = new CheckListItemModel { Id = 1 }, Result = "yes" },
				new()
				{
					CheckListItem = new CheckListItemModel { Id = 2 }, Result = "no",
					CorrectiveAction = new ChecklistCorrectiveAction { CompletedChecklistItemId = 2, ProblemDescription = "Worn tire", ActionDescription = "Replace",
						Priority = "2", ActionTakenByUserId = LeadId, DueDate = date.AddDays(7), DateCompleted = done }
				}
			}
		};

		[Fact]
		public async Task NewVehicleStoresTheFormAndShowsTheRefusalOfADuplicate()
		{
			// The host is disposed when the test ends, so no store or page state carries over to
			// another test.
			await using var host = await TestHost.Start();
			await host.SignIn();
			var page = host.Context.Render<NewVehicle>();
			// Waiting for the user list to contain "Liam" ensures the options exist before LeadId
			// is chosen from the #user select below.
			page.WaitForAssertion(() => Assert.Contains("Liam", page.Find("#user").InnerHtml));
			TestHost.Settle(page);

			page.Find("#unitnumber").Change("T-300");
			page.Find("#license").Change("XYZ 300");
			page.Find("#kmrate").Change("0.65");
			page.Find("#dayrate").Change("55");
			page.Find("#startkm").Change("1000");
			page.Find("#chk_personal").Change(true);
			page.Find("#user").Change(LeadId);
			page.Find("form").Submit();

			// A successful save navigates to the vehicle list, so the URI change shows the save
			// finished before the store is read.
			page.WaitForAssertion(() => Assert.EndsWith("/vehiclelist", host.Get<NavigationManager>().Uri));
			var stored = host.Store.Vehicles.Single(v => v.UnitNumber == "T-300");
			// Comparing one tuple checks every stored field in one assertion; 0.65 and 55 must
			// arrive as decimals parsed from the text inputs.
			Assert.Equal(("XYZ 300", 0.65m, 55m, 1000, true, LeadId), (stored.License, stored.KmRate, stored.DayRate, stored.StartKm, stored.Personal, stored.User));

			// The save's own render can still be under way after the navigation.
			await page.InvokeAsync(() => page.Find("#unitnumber").Change("t-300 "));
			// "t-300 " differs from the stored "T-300" only by case and a trailing space, yet the
			// save is expected to be refused, so the duplicate check must ignore both.
			await page.InvokeAsync(() => page.Find("#license").Change("NEW 1"));
			await page.InvokeAsync(() => page.Find("form").Submit());
			page.WaitForAssertion(() => Assert.Contains("You may already have a vehicle with that VIN, license plate or unit number.", page.Markup));
			// Four means the three seeded vehicles plus T-300, so the refused duplicate was not
			// added.
			Assert.Equal(4, host.Store.Vehicles.Count);
		}

		[Fact]
		public async Task VehicleListShowsEachVehiclesLatestInspectionAndItsActions()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			var checklists = host.Get<IVehicleCheckListEndpoint>();
			// Two inspections of vehicle 1: March 2, whose tire action stays open, and March 9,
			// whose action was completed on March 10.
			Assert.True(await checklists.CreateVehicleCheckList(Inspection(1, new DateTime(2026, 3, 2))));
			Assert.True(await checklists.CreateVehicleCheckList(Inspection(1, new DateTime(2026, 3, 9), done: new DateTime(2026, 3, 10))));

			var page = host.Context.Render<VehicleList>();

			page.WaitForAssertion(() => Assert.Contains("T-101 (ABC 101)", page.Markup));
			// The vehicles can show before the inspection summaries, which load after them.
			page.WaitForAssertion(() => page.Find("tbody td a"));
			var rows = page.FindAll("tbody tr");
			// The first row belongs to vehicle 1 and shows its latest inspection date, March 9
			// rather than March 2.
			Assert.Contains("2026-03-09", rows[0].TextContent);
			// The counts span both inspections: the open action from March 2 gives "1 Incomplete"
			// and the finished one from March 9 gives "1 Complete".
			Assert.Contains("1 Incomplete", rows[0].TextContent);
			Assert.Contains("1 Complete", rows[0].TextContent);
			// The link carries "vehiclelist" as the page to return to.
			Assert.Equal("viewvehiclechecklist/1/vehiclelist", rows[0].QuerySelector("td a").GetAttribute("href"));
			// The second row's vehicle was never inspected.
			Assert.Contains("No Inspections", rows[1].TextContent);
		}

		[Fact]
		public async Task NewChecklistAsksEveryItemThenStoresResultsAndCorrectiveAction()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			var page = host.Context.Render<NewVehicleCheckList>();
			page.WaitForAssertion(() => Assert.Contains("Fire extinguisher", page.Markup));
			TestHost.Settle(page);
			// Only the checklist items offered for inspection are asked, and "Tape deck" must not
			// be among them.
			Assert.DoesNotContain("Tape deck", page.Markup);
			Assert.Equal("1", page.Find("#vehicle").GetAttribute("value"));

			page.Find("#kms").Change("130500");
			// Items 1, 3, 4 and 5 pass and item 2 fails, but item 6 has no answer, so the first
			// submit must be refused.
			foreach (int id in new[] { 1, 3, 4, 5 })
				page.Find($"input[id='option1+{id}']").Change(true);
			page.Find("input[id='option2+2']").Change(true);
			page.Find("form").Submit();
			Assert.Contains("Please complete all checklist items", page.Markup);

			// The third option on item 6 is stored as "n/a".
			page.Find("input[id='option3+6']").Change(true);
			page.Find("form").Submit();
			// A failed item cannot be saved without a problem description for its corrective
			// action; item 2 is named "Tires and wheels".
			Assert.Contains("Please enter a problem description for corrective action Tires and wheels", page.Markup);

			page.Find("#problem").Change("Worn tire");
			page.Find("#action").Change("Replace tire");
			page.Find("#priority").Change("3");
			page.Find("#actiontakenby").Change(LeadId);
			page.Find("form").Submit();

			page.WaitForAssertion(() => Assert.Single(host.Store.VehicleCheckLists));
			var stored = host.Store.VehicleCheckLists[0];
			Assert.Equal((1, AdminId, 130500, 6), (stored.Vehicle.Id, stored.OperatorId, stored.Kms, stored.ChecklistItems.Count));
			Assert.Equal("n/a", stored.ChecklistItems.Single(i => i.CheckListItem.Id == 6).Result);
			var action = stored.ChecklistItems.Single(i => i.Result == "no").CorrectiveAction;
			// The due date was never entered, so the expected value of today is what the form
			// supplies.
			Assert.Equal(("Worn tire", "Replace tire", "3", LeadId, (DateTime?)DateTime.Today), (action.ProblemDescription, action.ActionDescription, action.Priority, action.ActionTakenByUserId, action.DueDate));
			// Six distinct ids show that each stored item received its own id.
			Assert.Equal(6, stored.ChecklistItems.Select(i => i.Id).Distinct().Count());
		}

		[Fact]
		public async Task InspectionListsShowStoredInspectionsBetweenDatesAndByVehicle()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			var checklists = host.Get<IVehicleCheckListEndpoint>();
			// Dates are relative to the first of the current month so the default date range gives
			// the same result whenever the test runs.
			var thisMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			// Vehicle 2 is inspected on the first of the month. Vehicle 1 is inspected 20 days
			// earlier with its action completed on the first, and again three months back with its
			// action still open.
			await checklists.CreateVehicleCheckList(Inspection(2, thisMonth));
			await checklists.CreateVehicleCheckList(Inspection(1, thisMonth.AddDays(-20), done: thisMonth));
			await checklists.CreateVehicleCheckList(Inspection(1, thisMonth.AddMonths(-3)));

			var list = host.Context.Render<ListVehicleInspections>();
			list.WaitForAssertion(() => Assert.Contains("T-102 (ABC 102)", list.Markup));
			TestHost.Settle(list);
			// The default range excludes the inspection 20 days before the month began, so vehicle
			// 1 is absent.
			Assert.DoesNotContain("T-101", list.Markup);
			Assert.Contains("Ada Admin", list.Markup);
			// Moving the start back one month takes in the inspection 20 days earlier but still
			// leaves out the one from three months ago.
			list.FindAll("input[type=date]")[0].Change(thisMonth.AddMonths(-1).ToString("yyyy-MM-dd"));
			list.Find("#btn_save").Click();
			list.WaitForAssertion(() => Assert.Contains("T-101 (ABC 101)", list.Markup));
			// Each inspection in range is expected as one row with the table-info class, so there
			// are two rows.
			Assert.Equal(2, list.FindAll("tr.table-info").Count);
			Assert.DoesNotContain(thisMonth.AddMonths(-3).ToString("yyyy-MM-dd"), list.Markup);

			// An inspection by someone no longer among the users is still listed.
			host.Store.VehicleCheckLists.Single(c => c.InspectionDate == thisMonth.AddMonths(-3)).OperatorId = "a-former-employee";
			// The "incomplete" status shows only vehicle 1's inspections that have an open action.
			var byVehicle = host.Context.Render<ListVehicleInspectionsByVehicle>(p => p.Add(x => x.Id, "1").Add(x => x.Status, "incomplete"));
			byVehicle.WaitForAssertion(() => Assert.Contains(thisMonth.AddMonths(-3).ToString("yyyy-MM-dd"), byVehicle.Find("tbody").TextContent));
			TestHost.Settle(byVehicle);
			// The inspection from 20 days earlier is hidden because its only action was completed.
			Assert.DoesNotContain(thisMonth.AddDays(-20).ToString("yyyy-MM-dd"), byVehicle.Find("tbody").TextContent);
			Assert.Contains("1 Incomplete", byVehicle.Markup);
			// The "all" filter brings back the completed inspection; vehicle 2 never appears
			// because the page is limited to vehicle 1.
			byVehicle.Find("#all").Click();
			Assert.Contains(thisMonth.AddDays(-20).ToString("yyyy-MM-dd"), byVehicle.Find("tbody").TextContent);
			Assert.DoesNotContain("T-102", byVehicle.Markup);
			// View keeps to this vehicle, whatever else was inspected between the dates.
			byVehicle.FindAll("input[type=date]")[0].Change(thisMonth.AddMonths(-1).ToString("yyyy-MM-dd"));
			byVehicle.FindAll("input[type=date]")[1].Change(thisMonth.ToString("yyyy-MM-dd"));
			byVehicle.Find("#btn_save").Click();
			// With the range set from last month to this month, the three-month-old inspection
			// drops out.
			byVehicle.WaitForAssertion(() => Assert.DoesNotContain(thisMonth.AddMonths(-3).ToString("yyyy-MM-dd"), byVehicle.Find("tbody").TextContent));
			Assert.Contains(thisMonth.AddDays(-20).ToString("yyyy-MM-dd"), byVehicle.Find("tbody").TextContent);
			Assert.DoesNotContain("T-102", byVehicle.Markup);
		}

		[Fact]
		public async Task ViewShowsAnInspectionAndRecordsTheActionTaken()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			await host.Get<IVehicleCheckListEndpoint>().CreateVehicleCheckList(Inspection(1, new DateTime(2026, 3, 2)));
			var checklist = host.Store.VehicleCheckLists[0];
			// Clearing the assignee sets up the check that a completion date cannot be saved for
			// an unassigned action.
			checklist.ChecklistItems[1].CorrectiveAction.ActionTakenByUserId = null;

			var page = host.Context.Render<ViewVehicleCheckList>(p => p.Add(x => x.Id, checklist.Id.ToString())
				.Add(x => x.ReturnString, "listvehicleinspectionsbyvehicle").Add(x => x.Status, "incomplete"));
			page.WaitForAssertion(() => Assert.Contains("Worn tire", page.Find("#problem").GetAttribute("value")));
			TestHost.Settle(page);
			Assert.True(page.Find("input[id='option1+1']").HasAttribute("checked"));
			Assert.True(page.Find("input[id='option2+2']").HasAttribute("checked"));
			// The back link is built from ReturnString, the vehicle id and Status.
			Assert.EndsWith("/listvehicleinspectionsbyvehicle/1/incomplete", page.Find("h3 a").GetAttribute("href"));

			page.Find("#dateCompleted").Change("2026-03-05");
			page.Find("#btn_savevehiclechecklist").Click();
			Assert.Contains("Please assign the action to someone.", page.Markup);
			// The refused save leaves the stored action unassigned.
			Assert.Null(checklist.ChecklistItems[1].CorrectiveAction.ActionTakenByUserId);

			page.Find("#actiontakenby").Change(LeadId);
			page.Find("#btn_savevehiclechecklist").Click();

			// A successful save returns to the page named by the back link.
			page.WaitForAssertion(() => Assert.EndsWith("/listvehicleinspectionsbyvehicle/1/incomplete", host.Get<NavigationManager>().Uri));
			var action = checklist.ChecklistItems[1].CorrectiveAction;
			Assert.Equal((new DateTime(2026, 3, 5), LeadId), (action.DateCompleted, action.ActionTakenByUserId));
			var summary = Assert.Single(await host.Get<IVehicleEndpoint>().GetLatestChecklists());
			// Completing the only action moves the vehicle's summary from one incomplete action to
			// one complete action.
			Assert.Equal((0, 1), (summary.IncompleteCorrectiveActions, summary.CompleteCorrectiveActions));
		}

		[Fact]
		public async Task StubRefusesDuplicateVehiclesUnknownVehiclesAndUnknownInspections()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			var vehicles = host.Get<IVehicleEndpoint>();
			var checklists = host.Get<IVehicleCheckListEndpoint>();

			// "abc 102" matches seeded T-102's "ABC 102" apart from case, so it is refused.
			Assert.False(await vehicles.CreateVehicle(new VehicleModel { UnitNumber = "T-900", License = "abc 102" }));
			// This VIN is already held by a seeded vehicle, so the new unit number and license do
			// not help.
			Assert.False(await vehicles.CreateVehicle(new VehicleModel { UnitNumber = "T-901", License = "N 901", Vin = "1FTEX1EP5JKE00101" }));
			Assert.True(await vehicles.CreateVehicle(new VehicleModel { UnitNumber = "T-902", License = "N 902" }));
			Assert.True(await vehicles.CreateVehicle(new VehicleModel { UnitNumber = "T-903", License = "N 903" }));
			// The list keeps the seeded order and adds new vehicles after it; the two refused
			// vehicles are absent.
			Assert.Equal(new[] { "T-101", "T-102", "P-201", "T-902", "T-903" }, (await vehicles.GetAll()).Select(v => v.UnitNumber));

			// A checklist for the unknown vehicle 99 and corrective-action edits for the unknown
			// checklist 42 are both refused.
			Assert.False(await checklists.CreateVehicleCheckList(Inspection(99, DateTime.Today)));
			Assert.False(await checklists.EditCorrectiveActions(new VehicleCheckListModel { Id = 42 }));
			// Refused calls store nothing, so asking for vehicle 2's latest inspection must fail
			// with the message below.
			Assert.Empty(host.Store.VehicleCheckLists);
			var none = await Assert.ThrowsAnyAsync<Exception>(() => checklists.GetVehicleCheckListByVehicleId(2));
			Assert.Contains("Vehicle 2 has no inspections.", none.Message);

			await checklists.CreateVehicleCheckList(Inspection(2, new DateTime(2026, 3, 1)));
			await checklists.CreateVehicleCheckList(Inspection(2, new DateTime(2026, 3, 8)));
			// With two inspections of vehicle 2, the latest one, March 8, is returned.
			Assert.Equal(new DateTime(2026, 3, 8), (await checklists.GetVehicleCheckListByVehicleId(2)).InspectionDate);
		}
	}
}
