/*
 * Exercises the herbicide product pages, the ops record pages and component, and the herbicide
 * sign-out pages against a test host whose in-memory store is seeded as the class summary lists.
 * Each test starts its own host and signs in, the admin by default. It renders pages with bUnit,
 * drives their inputs, then checks the markup, the navigation target or the store itself. Pages
 * that load data asynchronously are first awaited on some expected markup and passed to
 * TestHost.Settle before any input changes. Tests that put records straight into the store give
 * them ids themselves.
 */
using Bunit;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using JalvoDor.Components;
using JalvoDor.Pages.Herbicides;
using JalvoDor.Pages.OpsRecords;
using Microsoft.AspNetCore.Components;
using Xunit;

namespace JalvoDor.Tests
{
	/// <summary>
	/// Herbicide products, ops records and herbicide sign-outs. Seed used: herbicides 1 Brushkill RTU, 2 Brushkill XRT,
	/// 3 Gateway Adjuvant, 4 VisionMax; products 1 (RTU 10 L), 2 (XRT 9.46 L); client 1 with worksite type 2 "Brushing
	/// Blocks" (BR-01 id 5, 12 ha left; BR-02 id 6, 2.5 ha left); admin and lead hold pesticide certificates.
	/// </summary>
	public class HerbicidesTests
	{
		/// <summary>
		/// User ids of the seeded admin and lead; the lead's id is picked as applicator or owner
		/// and then checked back on the stored records.
		/// </summary>
		private const string AdminId = "8d4c1f36-0a51-4c8e-9b1e-3f7a2d9e0a01";
		private const string LeadId = "8d4c1f36-0a51-4c8e-9b1e-3f7a2d9e0a02";

		/// <summary>
		/// Starts a fresh host and signs in with the given credentials, the admin's by default, so
		/// every test gets its own store and session.
		/// </summary>
		private static async Task<TestHost> Start(string email = TestHost.AdminEmail, string password = TestHost.AdminPassword)
		{
			var host = await TestHost.Start();
			await host.SignIn(email, password);
			return host;
		}

		/// <summary>
		/// Builds an ops record on BR-01 (block type 2, block 5) over 3 ha, with the rate worked
		/// out as litres over those 3 ha: 6 L gives a rate of 2. Each pest id becomes a selected
		/// pest carrying only that id.
		/// </summary>
		private static OpsRecordModel Record(string userId, int clientId, int productId, decimal litres, params int[] pests) => new()
		{
			Date = DateTime.Today, UserId = userId, ClientId = clientId, BlockTypeId = 2, BlockId = 5, AreaTreated = 3, ProductId = productId,
			ProductLitres = litres, Rate = litres / 3, MethodId = 2, PurposeId = 1,
			SelectedPests = pests.Select(p => new OpsPestModel { Pest = new PestModel { Id = p } }).ToList()
		};

		[Fact]
		public async Task NewProductIsStoredAndEditProductChangesIt()
		{
			await using var host = await Start();
			var page = host.Context.Render<NewProduct>();
			// Waiting for the last seeded herbicide in the markup means the herbicide list has
			// loaded before the form is touched.
			page.WaitForAssertion(() => Assert.Contains("VisionMax", page.Markup));
			TestHost.Settle(page);
			// Herbicide 4 with a 20 L container matches no seeded product, so the save succeeds
			// and the page moves to the product list.
			page.Find("#product").Change("4");
			page.Find("#containervolume").Change("20");
			page.Find("form").Submit();

			page.WaitForAssertion(() => Assert.EndsWith("/productlist", host.Get<NavigationManager>().Uri));
			// Single both finds the new product's id and fails if the save stored it more than
			// once.
			int id = host.Store.HerbicideProducts.Single(x => x.HerbicideId == 4 && x.HerbicideName == "VisionMax" && x.ContainerVolume == 20).Id;

			var edit = host.Context.Render<EditProduct>(p => p.Add(x => x.Id, id.ToString()));
			edit.WaitForAssertion(() => Assert.Equal("20", edit.Find("#containervolume").GetAttribute("value")));
			TestHost.Settle(edit);
			// Changing to herbicide 5 must also change the stored name, which follows the chosen
			// herbicide rather than staying from the first save.
			edit.Find("#product").Change("5");
			edit.Find("#containervolume").Change("18.5");
			edit.Find("#archived").Change(true);
			edit.Find("#btn_saveherbicide").Click();

			edit.WaitForAssertion(() => Assert.Equivalent(new { HerbicideId = 5, HerbicideName = "Trico Repellant", ContainerVolume = 18.5m, Archived = true },
				host.Store.HerbicideProducts.Single(x => x.Id == id)));
		}

		[Fact]
		public async Task AnEmptyOrRepeatedProductIsNotStored()
		{
			await using var host = await Start();
			var page = host.Context.Render<NewProduct>();
			page.WaitForAssertion(() => Assert.Contains("VisionMax", page.Markup));
			TestHost.Settle(page);
			// Submitting the untouched form gives both validation messages at once: no herbicide
			// is chosen and the volume is zero.
			page.Find("form").Submit();
			Assert.Contains("Container volume must be greater than 0.", page.Markup);
			Assert.Contains("Please select a herbicide.", page.Markup);

			// Herbicide 2 at 9.46 L matches seeded product 2, so the create is refused rather than
			// adding a duplicate.
			page.Find("#product").Change("2");
			page.Find("#containervolume").Change("9.46");
			page.Find("form").Submit();
			page.WaitForAssertion(() => Assert.Contains("Your product was not created.", page.Markup));

			var edit = host.Context.Render<EditProduct>(p => p.Add(x => x.Id, "2"));
			edit.WaitForAssertion(() => Assert.Equal("9.46", edit.Find("#containervolume").GetAttribute("value")));
			TestHost.Settle(edit);
			// Turning product 2 into herbicide 1 at 10 L would duplicate product 1, so this update
			// is refused as well.
			edit.Find("#product").Change("1");
			edit.Find("#containervolume").Change("10");
			edit.Find("#btn_saveherbicide").Click();
			edit.WaitForAssertion(() => Assert.Contains("Your product was not updated.", edit.Markup));
			// Neither refused save changed the store: the products keep their herbicide and volume
			// pairs, in the same order.
			Assert.Equal(new[] { (1, 10m), (2, 9.46m), (3, 10m) }, host.Store.HerbicideProducts.Select(x => (x.HerbicideId, x.ContainerVolume)));
		}

		[Fact]
		public async Task NewOpsRecordStoresTheApplicationOnlyWithAPest()
		{
			await using var host = await Start();
			var page = host.Context.Render<NewOpsRecord>();
			page.WaitForAssertion(() => Assert.Contains("Willow", page.Markup));
			TestHost.Settle(page);
			// The applicator is chosen from the certified users; here it is the lead.
			page.Find("#usercert").Change(LeadId);
			page.Find("#client").Change("1");
			page.Find("#blocktype").Change("2");
			page.Find("#block").Change("6");
			// 4 ha is asked for on block 6, which has only 2.5 ha left; the stored record shows
			// the cap.
			page.Find("#areatreated").Change("4");
			page.Find("#product").Change("4");
			page.Find("#productlitres").Change("10");
			page.Find("#purpose").Change("2");
			page.Find("#tempAm").Change("11.5");
			page.Find("#wdam").Change("NE");
			page.Find("#tempPm").Change("18");
			// Without a pest the form does not save: the message shows and the store stays empty.
			page.Find("form").Submit();
			Assert.Contains("Select at least one pest", page.Markup);
			Assert.Empty(host.Store.OpsRecords);

			// Checkboxes 0 and 4 are the two pests asserted below; the indexes follow the order
			// the page lists the pests in.
			page.FindAll("input[type=checkbox]")[0].Change(true);
			page.FindAll("input[type=checkbox]")[4].Change(true);
			page.Find("form").Submit();

			page.WaitForAssertion(() => Assert.EndsWith("/opsrecordlist", host.Get<NavigationManager>().Uri));
			// The rate is 10 L over the capped 2.5 ha, which is 4, so it is worked out after the
			// cap and not from the 4 ha entered.
			var stored = host.Store.OpsRecords.Single();
			// The area is capped at BR-02's 2.5 ha left; VisionMax picks the truck method.
			Assert.Equivalent(new { UserId = LeadId, ClientId = 1, BlockTypeId = 2, BlockId = 6, AreaTreated = 2.5m, ProductId = 4, ProductLitres = 10m,
				Rate = 4m, MethodId = 3, PurposeId = 2, TempAm = 11.5m, WindDirAm = Directions.NE, TempPm = 18m }, stored);
			Assert.Equal(new[] { "Alder", "Willow" }, stored.SelectedPests.Select(x => x.Pest.PestName));
		}

		[Fact]
		public async Task OpsRecordListShowsTheRecordsLinksThemAndExportsTheCurrentOnes()
		{
			await using var host = await Start();
			// Three records: the lead's with product 2, 6 L and pest 1; the admin's with product
			// 4, 9 L and pests 2 and 3; the admin's with product 1, 2 L and pest 5.
			host.Store.OpsRecords.AddRange(new[] { Record(LeadId, 1, 2, 6, 1), Record(AdminId, 1, 4, 9, 2, 3), Record(AdminId, 1, 1, 2, 5) });
			// Records added straight to the store keep the default id 0, so ids 1 to 3 are given
			// by position for the edit links.
			host.Store.OpsRecords.ForEach(x => x.Id = host.Store.OpsRecords.IndexOf(x) + 1);
			// The third record is archived: the list still links it, but the export leaves it out.
			host.Store.OpsRecords[2].Archived = true;

			var page = host.Context.Render<OpsRecordList>();
			// All three records are linked, the archived one included.
			page.WaitForAssertion(() => Assert.Equal(3, page.FindAll("li.list-group-item a").Count));
			TestHost.Settle(page);
			Assert.Contains("North Forest Ltd BR-01 Liam Lead - PAC-1002", page.Find("a[href='editopsrecord/1']").TextContent);

			// The first button on the page exports; the saved text comes from the second argument
			// of the FileSaveAs interop call.
			page.Find("button").Click();
			var saved = host.Context.JSInterop.VerifyInvoke("FileSaveAs");
			// The file named in the first argument is deleted at once; only the text is checked.
			File.Delete((string)saved.Arguments[0]);
			var lines = ((string)saved.Arguments[1]).Trim().Split('\n');
			// A header plus the two current records makes three lines.
			Assert.Equal(3, lines.Length);
			Assert.StartsWith("Date,Applicator_Certificate,Client_Name,Block_Name,Area_Treated,Product_Name_PCP,Product_Litres", lines[0]);
			Assert.Contains("Ada Admin - PAC-1001,North Forest Ltd,BR-01,3,VisionMax,9,", lines[1]);
			// Pest names joined by a comma are quoted in the CSV; removing the quotes lets the
			// check match them as plain text.
			Assert.Contains(",Aspen, Birch,", lines[1].Replace("\"", ""));

			// Signed in as the lead, the list narrows to the lead's own record.
			await host.SignIn("lead@jalvodor.test", "Lead#2026");
			var own = host.Context.Render<OpsRecordList>();
			own.WaitForAssertion(() => Assert.Single(own.FindAll("li.list-group-item a")));
			Assert.Contains("Liam Lead", own.Markup);
		}

		[Fact]
		public async Task EditOpsRecordChangesAndDeletesTheRecord()
		{
			await using var host = await Start();
			// The first record created through the endpoint gets id 1.
			Assert.Equal(1, (await host.Get<IOpsRecordEndpoint>().CreateOpsRecord(Record(LeadId, 1, 2, 6, 1))).Id);
			// A timesheet detail points at record 1, so the delete below can be seen to clear the
			// link.
			var linked = new TimesheetDetailModel { Id = 1, OpsRecordId = 1 };
			host.Store.Timesheets.Add(new TimesheetModel { Id = 1, TimesheetDetails = { linked } });

			var page = host.Context.Render<EditOpsRecord>(p => p.Add(x => x.Id, "1"));
			// Block 5 has 12 ha left, which the page shows once the record has loaded.
			page.WaitForAssertion(() => Assert.Contains("12 Ha remaining", page.Markup));
			TestHost.Settle(page);
			// 9 L over the record's 3 ha gives the rate of 3 checked below.
			page.Find("#productlitres").Change("9");
			// Checkbox 2 adds a second pest next to the record's first one.
			page.FindAll("input[type=checkbox]")[2].Change(true);
			page.Find("#btn_saveopsrecord").Click();

			page.WaitForAssertion(() => Assert.EndsWith("/opsrecordlist", host.Get<NavigationManager>().Uri));
			var stored = host.Store.OpsRecords.Single();
			Assert.Equal((9m, 3m), (stored.ProductLitres, stored.Rate));
			Assert.Equal(new[] { "Alder", "Birch" }, stored.SelectedPests.Select(x => x.Pest.PestName));

			page = host.Context.Render<EditOpsRecord>(p => p.Add(x => x.Id, "1"));
			page.WaitForAssertion(() => Assert.Contains("12 Ha remaining", page.Markup));
			TestHost.Settle(page);
			// Deleting takes two steps: the warning button brings up the confirm button.
			page.Find("#btn_warndelete").Click();
			page.Find("#btn_deleteopsrecord").Click();
			page.WaitForAssertion(() => Assert.Empty(host.Store.OpsRecords));
			// The link goes with the record, and its id is never given again.
			Assert.Equal(0, linked.OpsRecordId);
			// After the delete a new record gets id 2, not the freed id 1.
			Assert.Equal(2, (await host.Get<IOpsRecordEndpoint>().CreateOpsRecord(Record(LeadId, 1, 2, 6, 1))).Id);

			// A record on a worksite type the page does not offer keeps its area when the litres change.
			var planted = Record(LeadId, 1, 2, 6, 1);
			(planted.BlockTypeId, planted.BlockId) = (1, 1);
			int plantedId = (await host.Get<IOpsRecordEndpoint>().CreateOpsRecord(planted)).Id;
			page = host.Context.Render<EditOpsRecord>(p => p.Add(x => x.Id, plantedId.ToString()));
			page.WaitForAssertion(() => Assert.Equal("6", page.Find("#productlitres").GetAttribute("value")));
			TestHost.Settle(page);
			// InvokeAsync runs the change and the click on the renderer's dispatcher.
			await page.InvokeAsync(() => page.Find("#productlitres").Change("9"));
			await page.InvokeAsync(() => page.Find("#btn_saveopsrecord").Click());
			// The area stays at 3 while the rate follows the litres: 9 L over 3 ha is 3.
			page.WaitForAssertion(() => Assert.Equal((3m, 3m), host.Store.OpsRecords.Where(r => r.Id == plantedId).Select(r => (r.AreaTreated, r.Rate)).Single()));
		}

		[Fact]
		public async Task HerbicideSignoutIsEnteredThenEditedAsAUsage()
		{
			await using var host = await Start();
			// Opened for the lead with the inventory string 2&30; with that string the edit page
			// later reports 30 L left for herbicide 2.
			var page = host.Context.Render<NewHerbicideSignout>(p => p.Add(x => x.userId, LeadId).Add(x => x.inventory, "2&30"));
			// Choosing the client inside the wait retries until the client list has rendered.
			page.WaitForAssertion(() => page.Find("#client").Change("1"));
			await page.InvokeAsync(() => page.Find("#type").Change("Signout"));
			await page.InvokeAsync(() => page.Find("#product").Input("2"));
			// No container count has been entered, so the zero-litre message shows and nothing is
			// stored.
			await page.InvokeAsync(() => page.Find("form").Submit());
			Assert.Contains("Signout must be greater than 0 litres", page.Markup);

			// Two containers of product 2 at 9.46 L each give the 18.92 L stored.
			page.Find("#Containers").Change("2");
			page.Find("form").Submit();
			page.WaitForAssertion(() => Assert.EndsWith("/signoutlist", host.Get<NavigationManager>().Uri));
			var stored = host.Store.HerbicideSignouts.Single();
			Assert.Equivalent(new { UserId = LeadId, CrewLeadId = LeadId, ClientId = 1, ClientName = "North Forest Ltd", SignoutType = SignoutTypes.Signout,
				ProductId = 2, HerbicideId = 2, HerbicideName = "Brushkill XRT", Containers = 2m, Litres = 18.92m }, stored);

			var edit = host.Context.Render<EditHerbicideSignout>(p => p.Add(x => x.Id, stored.Id.ToString()).Add(x => x.inventory, "2&30"));
			// Switched to a usage of 4 containers, 37.84 L, which is more than the 30 L in
			// inventory, so the save is refused with the message.
			edit.WaitForAssertion(() => edit.Find("#type").Change("Usage"));
			edit.Find("#Containers").Change("4");
			edit.Find("form").Submit();
			edit.WaitForAssertion(() => Assert.Contains("There are 30L remaining in inventory for Brushkill XRT.", edit.Markup));
			// The form then offers what the inventory holds, and saving it as it stands uses all of it.
			Assert.Equal("3.17", edit.Find("#Containers").GetAttribute("value"));
			// 3.17 is 30 / 9.46 rounded to two places, yet the stored litres are the full 30,
			// negated, not 3.17 × 9.46.
			edit.Find("form").Submit();
			edit.WaitForAssertion(() => Assert.Equal(-30m, host.Store.HerbicideSignouts.Single().Litres));
			TestHost.Settle(edit);

			// One container as a usage stores -9.46 L.
			edit.Find("#Containers").Change("1");
			edit.Find("form").Submit();
			// A usage is stored negative, as the new sign-out page stores it.
			edit.WaitForAssertion(() => Assert.Equal((SignoutTypes.Usage, -9.46m), (host.Store.HerbicideSignouts.Single().SignoutType, host.Store.HerbicideSignouts.Single().Litres)));
		}

		[Fact]
		public async Task CertifiedUsersAreThoseWithAPesticideCertificateAndAnExpiredOneIsFlagged()
		{
			await using var host = await Start();
			// Admin then lead, each with a pesticide certificate first in their list.
			var users = await host.Get<IOpsRecordEndpoint>().GetCertifiedUsers();
			Assert.Equal(new[] { "Admin PAC-1001", "Lead PAC-1002" }, users.Select(x => $"{x.LastName} {x.Certificates[0].CertificateNumber}"));

			var certificate = await host.Get<ICertificateEndpoint>().GetCertificateById(users[1].Certificates[0].Id);
			// An expiry of today already counts as expired on the sign-out page.
			certificate.ExpiryDate = DateTime.Today;
			Assert.True(await host.Get<ICertificateEndpoint>().EditCertificate(certificate));
			var page = host.Context.Render<NewHerbicideSignout>(p => p.Add(x => x.userId, LeadId));
			page.WaitForAssertion(() => Assert.Contains("Your Pesticide Applicator License has expired", page.Markup));
		}

		[Fact]
		public async Task SignoutSummaryNetsOpsRecordsAndOpsComponentCapsTheLitresAtIt()
		{
			await using var host = await Start();
			// For herbicide 2 and client 1 only ids 1 and 2 count: id 3 is cancelled and id 4 is
			// for client 2. Id 5 is herbicide 3 for client 1.
			host.Store.HerbicideSignouts.AddRange(new HerbicideSignoutModel[]
			{
				new() { Id = 1, UserId = LeadId, ClientId = 1, HerbicideId = 2, SignoutType = SignoutTypes.Signout, Litres = 18.92m },
				new() { Id = 2, UserId = LeadId, ClientId = 1, HerbicideId = 2, SignoutType = SignoutTypes.Usage, Litres = -4 },
				new() { Id = 3, UserId = LeadId, ClientId = 1, HerbicideId = 2, SignoutType = SignoutTypes.Cancelled, Litres = 10 },
				new() { Id = 4, UserId = LeadId, ClientId = 2, HerbicideId = 2, SignoutType = SignoutTypes.Signout, Litres = 50 },
				new() { Id = 5, UserId = LeadId, ClientId = 1, HerbicideId = 3, SignoutType = SignoutTypes.Signout, Litres = 10 },
			});
			// An ops record using 5 L of product 2 and 2 L of adjuvant 3, netted off the
			// sign-outs.
			var used = Record(LeadId, 1, 2, 5, 1);
			used.AdjuvantId = 3;
			used.AdjuvantLitres = 2;
			host.Store.OpsRecords.Add(used);

			var summary = await host.Get<IOpsRecordEndpoint>().GetSignoutSummaryByUser(LeadId, 1);
			// Herbicide 2: 18.92 − 4 − 5 = 9.92; herbicide 3: 10 − 2 = 8.
			Assert.Equal(new[] { (2, "Brushkill XRT", 9.92m), (3, "Gateway Adjuvant", 8m) }, summary.Select(x => (x.HerbicideId, x.HerbicideName, x.Litres)));

			OpsRecordModel saved = null;
			// The callback captures the record the component hands back, so the result is read
			// from it and not from the store.
			var page = host.Context.Render<OpsComponent>(p => p.Add(x => x.queryString, $"{DateTime.Today.Ticks}&{LeadId}&1&2&5&3&Fasal Spot&0")
				.Add(x => x.opsSaved, m => saved = m));
			// The parent renders again while the form loads, with its own return string in the same field.
			page.Render(p => p.Add(x => x.queryString, $"3&{DateTime.Today:yyyy-MM-dd}&1&2&2&6&x&False&False&"));
			page.WaitForAssertion(() => Assert.Contains("Willow", page.Markup));
			// The pests load before the signout summary; the task's product is picked after it.
			page.WaitForAssertion(() => Assert.Equal("2", page.Find("#product").GetAttribute("value")));
			TestHost.Settle(page);
			// 25 L is more than the 9.92 L signed out, so the litres are cut down to 9.92 and the
			// message shows.
			page.Find("#productlitres").Input("25");
			Assert.Contains("You have 9.92 L of Brushkill XRT signed out for this client", page.Markup);
			page.Find("#adjuvantlitres").Input("2");
			// The adjuvant is set but no pest is chosen yet, so the form refuses.
			page.Find("form").Submit();
			Assert.Contains("Select at least one pest", page.Markup);

			page.FindAll("input[type=checkbox]")[1].Change(true);
			page.Find("form").Submit();
			// Client, block and area match the first query string, not the one from the second
			// render; the litres are the capped 9.92.
			Assert.Equivalent(new { Date = DateTime.Today, UserId = LeadId, ProductId = 2, ProductLitres = 9.92m, AdjuvantId = 3, AdjuvantLitres = 2m, MethodId = 2, ClientId = 1, BlockId = 5, AreaTreated = 3m }, saved);
		}
	}
}
