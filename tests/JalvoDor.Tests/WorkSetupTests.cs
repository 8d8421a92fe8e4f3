/*
 * Exercises the work task, work item, item, worksite type, worksite and CSV import pages, plus
 * some endpoint reads, on a host already signed in as the admin through the local Start helper.
 * The small helpers wrap each find-and-fire in InvokeAsync. Tests detect a save by polling
 * NavigationManager.Uri, which a successful save changes and a refused one leaves at bUnit's
 * starting root. Assertions check both the page and the API's Store, so each test covers what the
 * user sees and what was saved.
 */
using Bunit;
using HelperLibrary.API.Interfaces;
using JalvoDor.Pages.Blocks;
using JalvoDor.Pages.Tasks;
using JalvoDor.Pages.WorkItems;
using JalvoDor.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Xunit;

namespace JalvoDor.Tests
{
	/// <summary>
	/// Work tasks, work items and items, worksite types and worksites (issue 4). The item and worksite
	/// pages also read the clients that the employees-and-clients area serves (clients 1 and 2).
	/// </summary>
	public class WorkSetupTests
	{
		/// <summary>
		/// Every test here acts as the admin, so signing in is folded into starting the host.
		/// </summary>
		private static async Task<TestHost> Start()
		{
			var host = await TestHost.Start();
			await host.SignIn();
			return host;
		}

		private static string Uri(TestHost host) => host.Get<NavigationManager>().Uri;

		// Find and fire in one go on the renderer's thread, so a render from a finished load can't come between.
		private static Task Change<T>(IRenderedComponent<T> page, string selector, object value) where T : IComponent
			=> page.InvokeAsync(() => page.Find(selector).Change(value));

		private static Task Click<T>(IRenderedComponent<T> page, string selector) where T : IComponent
			=> page.InvokeAsync(() => page.Find(selector).Click());

		private static Task Submit<T>(IRenderedComponent<T> page) where T : IComponent
			=> page.InvokeAsync(() => page.Find("form").Submit());

		/// <summary>
		/// Finds the first element matching the selector whose text contains the given text, then
		/// clicks the first button or link inside it; for example ("li", "Seedlings") clicks the
		/// control in the Seedlings entry.
		/// </summary>
		private static Task ClickIn<T>(IRenderedComponent<T> page, string selector, string text) where T : IComponent
			=> page.InvokeAsync(() => page.FindAll(selector).First(e => e.TextContent.Contains(text)).QuerySelector("button, a").Click());

		[Fact]
		public async Task EditWorkTaskMovesWorkItemsAndSavesBackToTheClient()
		{
			await using var host = await Start();
			// backPage 2 makes the save return to client 2's edit page, as the URI check after
			// saving shows.
			var page = host.Context.Render<EditWorkTasks>(p => p.Add(x => x.Id, "1").Add(x => x.backPage, "2"));
			page.WaitForAssertion(() => Assert.Contains("Available Work Items", page.Markup));
			Assert.Equal("Planting", page.Find("#task-name").GetAttribute("value"));
			Assert.Equal("2", page.Find("#billing-unit").GetAttribute("value"));

			// Each click moves a work item between the available and assigned lists: two are added
			// and Seedlings, assigned before, is removed, which the page announces.
			await ClickIn(page, "li", "Equipment Rental");
			await ClickIn(page, "li", "Fertilizer");
			await ClickIn(page, "li", "Seedlings");
			Assert.Contains("Removing Seedlings", page.Markup);
			// Billing unit 1 is the one named Standard, as read back after the save.
			await Change(page, "#billing-unit", "1");
			await Click(page, "#btn_editworktask");

			page.WaitForAssertion(() => Assert.Equal("http://localhost/editclients/2", Uri(host)));
			var task = await host.Get<IWorkTaskEndpoint>().GetWorkTaskByID(1);
			Assert.Equal(new[] { "Equipment Rental", "Fertilizer" }, task.DefaultWorkItems.Select(x => x.WorkItem.Project));
			Assert.Equal("Standard", task.DefaultBillingUnit.Name);
			var unassigned = await host.Get<IWorkTaskEndpoint>().GetUnassignedWorkItems(1);
			// Seedlings now counts as unassigned again, listed before Mileage Reimbursement.
			Assert.Equal(new[] { "Seedlings", "Mileage Reimbursement" }, unassigned.Select(x => x.Project));
		}

		[Fact]
		public async Task EditWorkTaskRefusesAnotherTasksNameAndStaysPut()
		{
			await using var host = await Start();
			var page = host.Context.Render<EditWorkTasks>(p => p.Add(x => x.Id, "3"));
			page.WaitForAssertion(() => Assert.Contains("Available Work Items", page.Markup));
			// Another task's name in different letter case is refused by the API.
			await Change(page, "#task-name", "brushing");
			await Click(page, "#btn_editworktask");

			page.WaitForAssertion(() => Assert.Contains("You may already have a task with that name.", page.Markup));
			Assert.Equal("General Labour", host.Store.WorkTasks.Single(t => t.Id == 3).TaskName);
			// A refused save does not navigate, so the URI stays at the root.
			Assert.Equal("http://localhost/", Uri(host));
		}

		[Fact]
		public async Task NewWorkItemNeedsAProjectAndAClientThenIsStored()
		{
			await using var host = await Start();
			var page = host.Context.Render<NewWorkItem>();
			// The client select has loaded once it holds more than one option.
			page.WaitForState(() => page.FindAll("#client option").Count > 1);
			await Submit(page);
			page.WaitForAssertion(() => Assert.Contains("The Project field is required.", page.Markup));

			await Change(page, "#project", "Cone Collection");
			await Submit(page);
			// With a project set but no client, the page's own check stops the save.
			page.WaitForAssertion(() => Assert.Contains("Select Client.", page.Markup));

			await Change(page, "#client", "2");
			await Submit(page);
			page.WaitForAssertion(() => Assert.Equal("http://localhost/workitemlist", Uri(host)));
			var item = host.Store.WorkItems.Single(w => w.Project == "Cone Collection");
			// After five seeded work items the new one is stored as id 6, with client 2 from the
			// select.
			Assert.Equal((6, 2), (item.Id, item.ClientId));

			// The same name again is refused by the API and the page says so.
			page = host.Context.Render<NewWorkItem>();
			page.WaitForState(() => page.FindAll("#client option").Count > 1);
			// The same project in different case, with a trailing space and for another client, is
			// still refused, and the count stays at six.
			await Change(page, "#project", "cone collection ");
			await Change(page, "#client", "1");
			await Submit(page);
			page.WaitForAssertion(() => Assert.Contains("You may already have a work item with that name.", page.Markup));
			Assert.Equal(6, host.Store.WorkItems.Count);
		}

		[Fact]
		public async Task EditWorkItemListsItsItemsAndEditItemChangesTypeAndReturns()
		{
			await using var host = await Start();
			var workItem = host.Context.Render<EditWorkItem>(p => p.Add(x => x.Id, "1").Add(x => x.ClientId, "1"));
			workItem.WaitForState(() => workItem.FindAll("#client option").Count > 1);
			// Active items first, archived last, each group by request key.
			Assert.Equal(new[] { "edititem/1/1", "edititem/2/1", "edititem/3/1" }, workItem.FindAll("li a").Select(a => a.GetAttribute("href")));
			// The #category field edits the work item's Project, as the Store check shows.
			await Change(workItem, "#category", "Seedlings 2026");
			await Click(workItem, "#btn_saveworkitem");
			workItem.WaitForAssertion(() => Assert.Equal("http://localhost/workitemlist", Uri(host)));
			Assert.Equal("Seedlings 2026", host.Store.WorkItems.Single(w => w.Id == 1).Project);

			// After the save the page returns to the edit page of work item 1 for client 1.
			var page = host.Context.Render<EditItem>(p => p.Add(x => x.Id, "2").Add(x => x.Client, "1"));
			// The item is fetched twice; the first load puts the item's own id in the project select.
			page.WaitForAssertion(() => Assert.Equal(("1", "PL-101"), (page.Find("#workitem").GetAttribute("value"), page.Find("#requestkey input").GetAttribute("value"))));
			// The first fetch alone shows the same values; the client's name comes with the loads after it.
			page.WaitForAssertion(() => Assert.Equal("North Forest Ltd", page.Find("#client").GetAttribute("value")));
			Assert.Contains("Request Key", page.Markup);
			// Switching to type 2 relabels the fields for equipment and clears the request key, so
			// every field is filled anew before saving.
			await Change(page, "select#type", "2");
			Assert.Contains("Equipment", page.Markup);
			Assert.Equal("", page.Find("#requestkey input").GetAttribute("value"));
			await Change(page, "#requestkey input", "Skidder");
			await Change(page, "#species input", "Hours");
			await Change(page, "input#price", "95.5");
			// The text 95.5 is stored as the decimal price 95.5m.
			await Click(page, "#btn_saveitem");

			page.WaitForAssertion(() => Assert.Equal("http://localhost/editworkitem/1/1", Uri(host)));
			var item = host.Store.Items.Single(i => i.Id == 2);
			Assert.Equal((2, "Skidder", "Hours", 95.5m), (item.ItemTypeId, item.RequestKey, item.Species, item.Price));
		}

		[Fact]
		public async Task EditItemWithNoTypeAndEditWorkItemWithATakenNameAreRefused()
		{
			await using var host = await Start();
			var page = host.Context.Render<EditItem>(p => p.Add(x => x.Id, "4").Add(x => x.Client, "1"));
			page.WaitForAssertion(() => Assert.Equal(("2", "Quad"), (page.Find("#workitem").GetAttribute("value"), page.Find("#requestkey input").GetAttribute("value"))));
			page.WaitForAssertion(() => Assert.Equal("North Forest Ltd", page.Find("#client").GetAttribute("value")));
			// Type 0 hides the request-key field, the save is refused, and the Store keeps
			// ItemTypeId 2.
			await Change(page, "select#type", "0");
			Assert.True(page.Find("div#requestkey").HasAttribute("hidden"));
			await Click(page, "#btn_saveitem");
			page.WaitForAssertion(() => Assert.Contains("Your work item was not updated.", page.Markup));
			Assert.Equal(2, host.Store.Items.Single(i => i.Id == 4).ItemTypeId);

			var workItem = host.Context.Render<EditWorkItem>(p => p.Add(x => x.Id, "2").Add(x => x.ClientId, "1"));
			workItem.WaitForState(() => workItem.FindAll("#client option").Count > 1);
			// Fertilizer is another work item's project, so the rename is refused and Equipment
			// Rental stays.
			await Change(workItem, "#category", "Fertilizer");
			await Click(workItem, "#btn_saveworkitem");
			workItem.WaitForAssertion(() => Assert.Contains("You may already have a work item with that name", workItem.Markup));
			Assert.Equal("Equipment Rental", host.Store.WorkItems.Single(w => w.Id == 2).Project);
		}

		[Fact]
		public async Task RentalListHoldsActiveRentalAndReimbursementProjectsWithTheirItems()
		{
			await using var host = await Start();
			// An archived rental work item is added straight to the Store to show that GetRental
			// leaves archived ones out.
			host.Store.WorkItems.Add(new() { Id = 9, Project = "Truck Rental", ClientId = 1, Archived = true });
			var rental = await host.Get<IWorkItemEndpoint>().GetRental();
			Assert.Equal(new[] { "Equipment Rental", "Mileage Reimbursement" }, rental.Select(x => x.Project));
			// The first rental project's items in the order returned, priced 80 and 25.
			Assert.Equal(new[] { 80m, 25m }, rental[0].AssignedItems.Select(x => x.Price));
		}

		[Fact]
		public async Task EditBlockTypeShowsProgressFiltersWorksitesAndSaves()
		{
			await using var host = await Start();
			var page = host.Context.Render<EditBlockTypes>(p => p.Add(x => x.Id, "1"));
			page.WaitForAssertion(() => Assert.Contains("Percent Complete", page.Markup));
			// Archived PU-04 is left out of the totals: 10 + 8 + 5 ha, 13 remaining, 43.48 % done.
			Assert.Contains("23.00", page.Markup);
			Assert.Contains("13.00", page.Markup);
			Assert.Contains("43.48", page.Markup);
			Assert.Contains("In Progress: 3.00 ha remaining", page.Markup);
			// All four worksites are listed until the filters change; unchecking #showNot and
			// #showArch leaves PU-02 and PU-03.
			Assert.Equal(4, page.FindAll("li").Count);
			await Change(page, "#showNot", false);
			await Change(page, "#showArch", false);
			Assert.Equal(new[] { "PU-02", "PU-03" }, page.FindAll("li a").Select(a => a.TextContent));

			await Change(page, "#blocktype-name", "Planting Units 2026");
			await Click(page, "#btn_saveblocktype");
			page.WaitForAssertion(() => Assert.Equal("http://localhost/blocktypes", Uri(host)));
			Assert.Equal("Planting Units 2026", host.Store.BlockTypes.Single(b => b.Id == 1).Name);
			// Renaming the type adds or removes no worksite, so the six seeded ones remain.
			Assert.Equal(6, host.Store.Blocks.Count);
		}

		[Fact]
		public async Task NewBlockStartsWithItsFullAreaRemainingAndRefusesABadOne()
		{
			await using var host = await Start();
			var page = host.Context.Render<NewBlock>(p => p.Add(x => x.Id, "2"));
			page.WaitForAssertion(() => Assert.Contains("Brushing Blocks", page.Markup));
			await Change(page, "#blockha", "7.5");
			await Submit(page);
			// An area without a name is stopped by validation before any call.
			Assert.Contains("The BlockName field is required.", page.Markup);

			await Change(page, "#blockname", "br-01");
			await Submit(page);
			// The API refuses br-01 as a worksite name already in use.
			page.WaitForAssertion(() => Assert.Contains("You may already have a worksite with that name", page.Markup));

			await Change(page, "#blockname", "BR-03");
			await Change(page, "#blockprice", "140");
			await Submit(page);
			page.WaitForAssertion(() => Assert.Equal("http://localhost/editblocktypes/2", Uri(host)));
			var block = host.Store.Blocks.Single(b => b.BlockName == "BR-03");
			// RemainingHa starts equal to BlockHa, both 7.5, and ClientId is 1, taken from
			// worksite type 2.
			Assert.Equal((2, 1, 7.5m, 7.5m, 140m), (block.BlockTypeId, block.ClientId, block.BlockHa, block.RemainingHa, block.BlockPrice));

			// Another client's worksite type picked in the form takes its client along.
			var other = host.Context.Render<NewBlock>(p => p.Add(x => x.Id, "2"));
			other.WaitForAssertion(() => Assert.Contains("Thinning Blocks", other.Markup));
			// Picking type 3 in the form overrides the route's type 2, so the new worksite takes
			// type 3's client 2 and the save returns to type 3's page.
			await Change(other, "#blocktype", "3");
			await Change(other, "#blockname", "TH-01");
			await Change(other, "#blockha", "2");
			await Submit(other);
			other.WaitForAssertion(() => Assert.Equal("http://localhost/editblocktypes/3", Uri(host)));
			Assert.Equal((3, 2), host.Store.Blocks.Where(b => b.BlockName == "TH-01").Select(b => (b.BlockTypeId, b.ClientId)).Single());
		}

		[Fact]
		public async Task ImportBlocksAddsGoodRowsAndReportsTheBadOnes()
		{
			await using var host = await Start();
			var page = host.Context.Render<ImportBlocks>(p => p.Add(x => x.Id, "1"));
			page.WaitForState(() => host.Get<MessageService>().InfoMessage != null); // set once the type is loaded
			// Records after the header are numbered 1 to 6: PU-10 and PU-11 load, with PU-11's
			// blank price stored as 0; record 3 has no name, record 4 a non-numeric area and
			// record 5 only two columns. PU-01 already exists, keeps its area of 10 and is not
			// counted among the invalid records.
			string csv = "Worksite,Ha,Price\nPU-10,3.5,100\nPU-11,2,\n,4,5\nPU-12,abc,1\nPU-13,1\nPU-01,9,9\n";
			page.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText(csv, "sites.csv"));

			page.WaitForAssertion(() => Assert.Equal("http://localhost/editblocktypes/1", Uri(host)));
			Assert.Equal("Loading Records...3 blank or invalid records were not loaded.\n\rRecords 3, 4, 5 had missing or invalid data.",
				host.Get<MessageService>().InfoMessage);
			var blocks = host.Store.Blocks.Where(b => b.BlockTypeId == 1).ToList();
			// Seeded worksites come first, then the imported ones in file order.
			Assert.Equal(new[] { "PU-01", "PU-02", "PU-03", "PU-04", "PU-10", "PU-11" }, blocks.Select(b => b.BlockName));
			Assert.Equal(10m, blocks[0].BlockHa);
			// Imported PU-10 gets RemainingHa equal to its area, 3.5, price 100, and client 1 from
			// the worksite type.
			Assert.Equal((3.5m, 3.5m, 100m, 1), (blocks[4].BlockHa, blocks[4].RemainingHa, blocks[4].BlockPrice, blocks[4].ClientId));
			Assert.Equal(0m, blocks[5].BlockPrice);
		}

		/// <summary>
		/// A .txt name is refused by the page before reading; semicolons leave one column per row,
		/// so the column count check fails; an empty file is reported as blank.
		/// </summary>
		[Theory]
		[InlineData("sites.txt", "Worksite,Ha,Price\nX,1,1\n", null)]
		[InlineData("sites.csv", "Worksite;Ha;Price\nX;1;1\n", "Data does not match the required number of columns. Ensure data is comma delimited. Loading previous records...")]
		[InlineData("sites.csv", "", "CSV is blank. Loading previous records...")]
		public async Task ImportBlocksRefusesAFileItCannotRead(string name, string csv, string message)
		{
			await using var host = await Start();
			var page = host.Context.Render<ImportBlocks>(p => p.Add(x => x.Id, "1"));
			page.WaitForState(() => host.Get<MessageService>().InfoMessage != null); // set once the type is loaded
			page.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText(csv, name));

			// A null message marks the file-name case, which the page shows in its markup rather
			// than through MessageService.
			if (message == null)
				page.WaitForAssertion(() => Assert.Contains("File must end in .csv", page.Markup));
			else
				page.WaitForAssertion(() => Assert.Equal(message, host.Get<MessageService>().ErrorMessage));
			// Whatever the refusal, the six seeded worksites are all that remain.
			Assert.Equal(6, host.Store.Blocks.Count);
		}

		[Fact]
		public async Task TimesheetReadsFillTasksAndWorksitesAndBlockStatusIsStored()
		{
			await using var host = await Start();
			// GetActive leaves out Old Survey; Planting arrives with its billing unit and its
			// single default work item, whose three items are loaded too.
			var tasks = await host.Get<IWorkTaskEndpoint>().GetActive();
			Assert.DoesNotContain(tasks, t => t.TaskName == "Old Survey");
			var planting = tasks.Single(t => t.TaskName == "Planting");
			Assert.Equal("Piece Rate", planting.DefaultBillingUnit.Name);
			Assert.Equal(3, planting.DefaultWorkItems.Single().WorkItem.AssignedItems.Count);

			var types = await host.Get<IBlockTypeEndpoint>().GetActiveBlockTypes();
			Assert.Equal(new[] { "Brushing Blocks", "Planting Units", "Thinning Blocks" }, types.Select(t => t.Name));
			// Thinning Blocks comes back with no worksites under it.
			Assert.Empty(types[2].AssignedBlocks);

			var blocks = host.Get<IBlockEndpoint>();
			// Id 0 matches no worksite and yields null rather than an exception.
			Assert.Null(await blocks.GetBlockById(0));
			// The two flags after the id set Map and Invoiced, as the read-back shows, and the
			// unknown id 99 makes the call throw.
			await blocks.UpdateBlockStatus(2, true, false);
			var block = await blocks.GetBlockById(2);
			Assert.Equal((true, false), (block.Map, block.Invoiced));
			await Assert.ThrowsAnyAsync<Exception>(() => blocks.UpdateBlockStatus(99, true, true));
		}
	}
}
