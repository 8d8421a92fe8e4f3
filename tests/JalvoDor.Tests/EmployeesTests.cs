/*
 * These tests cover the user, role, campsite-assignment and client pages and endpoints. Each
 * starts a fresh TestHost and signs in. It renders the page with bUnit and waits for each
 * asynchronous load, which sometimes comes in two stages. Then it checks the markup, the
 * navigation URI and host.Store to confirm that a save changed the stored rows or that a refusal
 * left them alone.
 */
using Bunit;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using JalvoDor.Pages.Clients;
using JalvoDor.Pages.Users;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Xunit;

namespace JalvoDor.Tests
{
	public class EmployeesTests
	{
		/// <summary>
		/// These are seeded user ids that the tests use both as page parameters and to find rows in
		/// host.Store.Users.
		/// </summary>
		private const string Emma = "8d4c1f36-0a51-4c8e-9b1e-3f7a2d9e0a03";
		private const string Hana = "8d4c1f36-0a51-4c8e-9b1e-3f7a2d9e0a05";

		[Fact]
		public async Task EmployeesRoleListsUsersAndEditsRolesThatTheNextSignInCarries()
		{
			await using var host = await TestHost.Start();
			await host.SignIn("office@jalvodor.test", "Office#2026");
			var list = host.Context.Render<UserList>();
			// The list has one entry per stored user. Archived users stay in the list, marked with
			// the secondary class.
			list.WaitForAssertion(() => Assert.Equal(host.Store.Users.Count, list.FindAll("li.list-group-item").Count));
			Assert.Equal("editusers/" + Emma, list.FindAll("a").Single(a => a.TextContent.Contains("Emma Employee")).GetAttribute("href"));
			Assert.Contains("list-group-item-secondary", list.FindAll("li").Single(li => li.TextContent.Contains("Gus Gone")).ClassName);
			Assert.Contains("<label>campsite host</label>", list.FindAll("li").Single(li => li.TextContent.Contains("Hana")).InnerHtml);

			var page = host.Context.Render<EditUsers>(p => p.Add(x => x.Id, Emma));
			page.WaitForAssertion(() => Assert.Contains("WHMIS", page.Markup));
			// The user comes first; the roles they can be given load after it.
			page.WaitForAssertion(() => Assert.Contains("Available Roles", page.Markup));
			TestHost.Settle(page);
			Assert.Equal("Emma", page.Find("#first-name").GetAttribute("value"));
			Assert.Contains("Available Roles", page.Markup);
			// This adds Safety from the available roles and removes Employee from the user's
			// roles, so the saved role set is just Safety.
			page.FindAll("li").Last(li => li.TextContent.Contains("Safety")).QuerySelector("button").Click();
			page.FindAll("li").First(li => li.TextContent.EndsWith(" Employee")).QuerySelector("button").Click();
			page.Find("#last-name").Change("Employed");
			page.Find("#btn_saveuser").Click();

			// A successful save navigates to the user list. A page that stays put means the save
			// failed.
			page.WaitForAssertion(() => Assert.Equal("http://localhost/userlist", host.Get<NavigationManager>().Uri));
			var stored = host.Store.Users.Single(u => u.Id == Emma);
			Assert.Equal("Employed", stored.LastName);
			Assert.Equal(new[] { "Safety" }, stored.Roles.Values);

			// Signing in as the edited user checks that the stored roles reach the authentication
			// state the client builds.
			await host.SignIn("employee@jalvodor.test", "Employee#2026");
			var user = (await host.Get<AuthenticationStateProvider>().GetAuthenticationStateAsync()).User;
			Assert.True(user.IsInRole("Safety"));
			Assert.False(user.IsInRole("Employee"));
		}

		[Fact]
		public async Task SavingAnEmailAnotherUserHasShowsThePagesErrorAndStoresNothing()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			var page = host.Context.Render<EditUsers>(p => p.Add(x => x.Id, Emma));
			page.WaitForAssertion(() => Assert.Equal("employee@jalvodor.test", page.Find("#email").GetAttribute("value")));
			page.WaitForAssertion(() => Assert.Contains("Available Roles", page.Markup));
			TestHost.Settle(page);
			// The email is changed to one the test expects another user to have already.
			page.Find("#email").Change("LEAD@jalvodor.test");
			page.Find("#btn_saveuser").Click();

			page.WaitForAssertion(() => Assert.Contains("There may already be an employee with that email.", page.Find(".alert-danger").TextContent));
			// After the refusal the stored email is unchanged.
			Assert.Equal("employee@jalvodor.test", host.Store.Users.Single(u => u.Id == Emma).EmailAddress);
			// A blank email or an unknown user id makes EditUser return false rather than throw.
			Assert.False(await host.Get<IUserEndpoint>().EditUser(new UserModel { Id = Emma, EmailAddress = " " }));
			Assert.False(await host.Get<IUserEndpoint>().EditUser(new UserModel { Id = "nobody", EmailAddress = "x@y.z" }));
		}

		[Fact]
		public async Task CampsiteManagerSeesCampsiteUsersAndGrantsOnlyCampsiteRoles()
		{
			await using var host = await TestHost.Start();
			await host.SignIn("manager@jalvodor.test", "Manager#2026");
			var list = host.Context.Render<UserList>();
			// The campsite manager sees only the two campsite-host users, and the list has no
			// Certificate Types link.
			list.WaitForAssertion(() => Assert.Equal(2, list.FindAll("li.list-group-item").Count));
			Assert.All(list.FindAll("li.list-group-item"), li => Assert.Contains("campsite host", li.TextContent));
			Assert.DoesNotContain("Certificate Types", list.Markup);

			var page = host.Context.Render<EditUsers>(p => p.Add(x => x.Id, Emma));
			page.WaitForAssertion(() => Assert.Contains("Available Roles", page.Markup));
			var offered = page.FindAll("li").Where(li => li.QuerySelector("button")?.TextContent == "Add").Select(li => li.TextContent.Trim()).ToList();
			Assert.Equal(new[] { "Add Campsite Host" }, offered);
			// Asked for the Admin role's view, GetAllRoles returns every stored role. The
			// manager's page narrows what it offers to Campsite Host.
			Assert.Equal(host.Store.Roles.Count, (await host.Get<IUserEndpoint>().GetAllRoles("Admin")).Count);
		}

		[Fact]
		public async Task AssignCampsitesShowsTheAssignmentAndSavesIt()
		{
			await using var host = await TestHost.Start();
			await host.SignIn("manager@jalvodor.test", "Manager#2026");
			var page = host.Context.Render<AssignCampsites>(p => p.Add(x => x.Id, Hana));
			page.WaitForAssertion(() => Assert.Equal(3, page.FindAll("input[type=checkbox]").Count));
			// The campsites come first; the user's assignment loads after them.
			page.WaitForAssertion(() => page.Find("input[checked]"));
			TestHost.Settle(page);
			// The first-come campsite is not offered for assignment.
			Assert.DoesNotContain("First Come", page.Markup);
			Assert.Equal(new[] { "Lakeview", "Riverside" }, page.FindAll("input[checked]").Select(i => i.GetAttribute("value")));

			// After Lakeview is unticked and Pine Ridge ticked, the save keeps campsite ids 2 and
			// 3. The store total of 2 shows the old assignments were replaced, not added to.
			page.Find("input[value='Lakeview']").Change(false);
			page.Find("input[value='Pine Ridge']").Change(true);
			page.Find("#btn_saveuser").Click();

			page.WaitForAssertion(() => Assert.Equal("http://localhost/userlist", host.Get<NavigationManager>().Uri));
			Assert.Equal(new[] { 2, 3 }, host.Store.CampsiteUserAssignments.Where(a => a.UserId == Hana).Select(a => a.CampsiteId).Order());
			Assert.Equal(2, host.Store.CampsiteUserAssignments.Count);
		}

		[Fact]
		public async Task CampsiteAssignmentForAnUnknownCampsiteOrUserIsRefused()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			var users = host.Get<IUserEndpoint>();
			// An unknown campsite throws with the route's message, and an unknown user throws too.
			// Neither call changes the two stored assignments.
			var ex = await Assert.ThrowsAsync<Exception>(() => users.SaveCampsiteAssignment(new() { new() { UserId = Hana, CampsiteId = 99 } }, Hana));
			Assert.Equal("There is no campsite 99.", ex.Message);
			await Assert.ThrowsAsync<Exception>(() => users.SaveCampsiteAssignment(new(), "nobody"));
			Assert.Equal(2, (await users.GetCampsiteUserAssignment(Hana)).Count);
		}

		[Fact]
		public async Task ClientListMarksArchivedAndEditClientSavesNameAndTasks()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			var list = host.Context.Render<ClientList>();
			// All three clients are listed, the archived one marked secondary.
			list.WaitForAssertion(() => Assert.Equal(3, list.FindAll("li").Count));
			Assert.Contains("list-group-item-secondary", list.FindAll("li").Single(li => li.TextContent.Contains("Old Mill Co")).ClassName);
			Assert.Equal("editclients/2", list.FindAll("a").Single(a => a.TextContent == "Coastal Timber").GetAttribute("href"));

			var page = host.Context.Render<EditClientRazor>(p => p.Add(x => x.Id, "2"));
			page.WaitForAssertion(() => Assert.Contains("Default Work Items: Fertilizer", page.Markup));
			// The tasks the client does not have load after its own.
			page.WaitForAssertion(() => page.FindAll("li").Single(li => li.TextContent.Trim() == "Add Brushing"));
			TestHost.Settle(page);
			// The archived task is not offered.
			Assert.DoesNotContain("Old Survey", page.Markup);
			page.FindAll("li").Single(li => li.TextContent.Contains("Planting")).QuerySelector("button").Click();
			page.FindAll("li").Single(li => li.TextContent.Trim() == "Add Brushing").QuerySelector("button").Click();
			page.FindAll("li").Single(li => li.TextContent.Contains("Foliar Backpack Brushing")).QuerySelector("button").Click();
			// The removal message shows before saving, and nothing is stored until save is
			// clicked.
			Assert.Contains("Removing Foliar Backpack Brushing - click save when you are done!", page.Markup);
			page.Find("#client-name").Change("Coastal Timber Inc");
			page.Find("#btn_saveclient").Click();

			page.WaitForAssertion(() => Assert.Equal("http://localhost/clientlist", host.Get<NavigationManager>().Uri));
			var client = await host.Get<IClientEndpoint>().GetClientNameById(2);
			Assert.Equal("Coastal Timber Inc", client.ClientName);
			Assert.Equal(new[] { "Brushing", "Planting" }, client.DefaultWorkTasks.Select(d => d.WorkTask.TaskName));
			// After the save, Brushing is assigned and Foliar Backpack Brushing is back among the
			// unassigned tasks.
			Assert.Equal(new[] { "Foliar Backpack Brushing", "General Labour" }, (await host.Get<IClientEndpoint>().GetUnassignedWorkTasks(2)).Select(t => t.TaskName));
		}

		[Fact]
		public async Task SavingANameAnotherClientHasShowsThePagesErrorAndStoresNothing()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			var page = host.Context.Render<EditClientRazor>(p => p.Add(x => x.Id, "1"));
			page.WaitForAssertion(() => Assert.Contains("Brushing", page.Markup));
			// The new name differs from the archived client's name only in case, and the save is
			// still refused.
			page.Find("#client-name").Change("old mill co");
			page.Find("#btn_saveclient").Click();

			page.WaitForAssertion(() => Assert.Contains("You may already have a client with that name", page.Find(".alert-danger").TextContent));
			Assert.Equal("North Forest Ltd", host.Store.Clients.Single(c => c.Id == 1).ClientName);
			// The URI stays at the root because a refused save does not navigate.
			Assert.Equal("http://localhost/", host.Get<NavigationManager>().Uri);
		}

		[Fact]
		public async Task ActiveClientsLeaveOutArchivedOnesAndAnUnknownClientLeavesTheFormEmpty()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			var active = await host.Get<IClientEndpoint>().GetActiveClients();
			// The archived client is left out, and the active clients are expected in name order.
			Assert.Equal(new[] { "Coastal Timber", "North Forest Ltd" }, active.Select(c => c.ClientName));
			Assert.Equal(new[] { "Brushing", "Planting" }, active[1].DefaultWorkTasks.Select(d => d.WorkTask.TaskName));

			// No client has id 42, so the form stays empty and shows the no-tasks message.
			var page = host.Context.Render<EditClientRazor>(p => p.Add(x => x.Id, "42"));
			page.WaitForAssertion(() => Assert.Contains("Client does not have any default tasks assigned.", page.Markup));
			Assert.Equal("", page.Find("#client-name").GetAttribute("value") ?? "");
		}
	}
}
