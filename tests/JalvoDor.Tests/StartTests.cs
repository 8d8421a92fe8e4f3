/*
 * Checks sign-in through the start page's form, refusal of bad or empty input, the claims the
 * pages read after sign-in, log-out, and two content pages, each test on its own TestHost. The
 * token written at sign-in lands in TestHost.LocalStorage through the JS interop handlers, so
 * sign-in state is checked both there and through the AuthenticationStateProvider.
 */
using Bunit;
using JalvoDor.Authentication;
using JalvoDor.Models;
using JalvoDor.Pages;
using JalvoDor.Pages.Policies;
using JalvoDor.Pages.Policies.LandingPages;
using JalvoDor.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using System.Text.RegularExpressions;
using Xunit;

namespace JalvoDor.Tests
{
	public class StartTests
	{
		[Fact]
		public async Task SignInShowsWelcomeAndTheMenuOfTheUsersRoles()
		{
			await using var host = await TestHost.Start();
			var page = host.Context.Render<Pages.Index>();
			page.Find("#email").Change("employee@jalvodor.test");
			page.Find("#password").Change("Employee#2026");
			page.Find("form").Submit();

			page.WaitForAssertion(() => Assert.Contains("Welcome, employee@jalvodor.test", page.Markup));
			// The token is kept under AuthenticationService.TokenKey, and TestHost's interop
			// handlers write it into this dictionary.
			Assert.True(host.LocalStorage.ContainsKey(AuthenticationService.TokenKey));
			// The menu is rendered after sign-in, so it shows only what the employee's roles
			// allow: Safety but not Reports.
			var menu = host.Context.Render<NavMenu>();
			Assert.Contains("Safety", menu.Markup);
			Assert.DoesNotContain("Reports", menu.Markup);
		}

		[Fact]
		public async Task WrongPasswordOrEmptyFieldsSignNobodyIn()
		{
			await using var host = await TestHost.Start();
			var page = host.Context.Render<Pages.Index>();
			page.Find("form").Submit();
			Assert.Contains("Email Address is required.", page.Markup);
			Assert.Contains("Password is required.", page.Markup);
			// Below the button, so the messages clearing as the fields are left does not move the button from under the pointer.
			Assert.Equal("BUTTON", page.Find("ul.validation-errors").PreviousElementSibling.TagName);

			// A wrong password must leave local storage empty and the authentication state
			// anonymous.
			page.Find("#email").Change(TestHost.AdminEmail);
			page.Find("#password").Change("not the password");
			page.Find("form").Submit();

			page.WaitForAssertion(() => Assert.Contains("The email or password is not right.", page.Markup));
			Assert.Empty(host.LocalStorage);
			var state = await host.Get<AuthenticationStateProvider>().GetAuthenticationStateAsync();
			Assert.False(state.User.Identity.IsAuthenticated);
		}

		[Fact]
		public async Task TokenCarriesTheClaimsThePagesReadAndLogOutClearsThem()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			// VerifyAuth reads the user through the cascading authentication state, so it is
			// wrapped in CascadingAuthenticationState; its markup shows the email and the result
			// of the admin role check.
			var verify = host.Context.Render<CascadingAuthenticationState>(p => p.AddChildContent<VerifyAuth>());
			verify.WaitForAssertion(() => Assert.Contains("<h4>admin@jalvodor.test</h4>", verify.Markup));
			Assert.Contains("Access to AdminRole: True", verify.Markup);

			// Rendering LogOut alone clears the token and sends the navigation to the site root.
			host.Context.Render<LogOut>();

			Assert.Empty(host.LocalStorage);
			Assert.Equal("http://localhost/", host.Get<NavigationManager>().Uri);
			var state = await host.Get<AuthenticationStateProvider>().GetAuthenticationStateAsync();
			Assert.False(state.User.Identity.IsAuthenticated);
			// Once signed out, the API helper's request for the logged-in user throws.
			await Assert.ThrowsAnyAsync<Exception>(() => host.Get<HelperLibrary.API.IAPIHelper>().Get<object>("api/User/GetLoggedInUser"));
		}

		[Fact]
		public async Task PolicyPageLinksBackToThePageBefore()
		{
			await using var host = await TestHost.Start();
			// Rendering the landing page first gives the policy page a page before it to link back
			// to.
			host.Context.Render<PoliciesLandingPage>();
			var page = host.Context.Render<Anti_harassmentPolicy>();

			Assert.Contains("ANTI-HARASSMENT POLICY", page.Markup);
			Assert.Equal("/policieslandingpage", page.Find("h3 a").GetAttribute("href"));
		}

		[Fact]
		public async Task JsbContentsEntriesEachLeadToOneSection()
		{
			await using var host = await TestHost.Start();
			var page = host.Context.Render<JSB>();

			// Each contents button's onclick names its section inside getElementById('...'); the
			// regex captures that id, so getElementById('workingwithchemicals') yields
			// workingwithchemicals.
			var targets = page.FindAll("nav button[onclick]").Select(b => Regex.Match(b.GetAttribute("onclick"), @"getElementById\('([^']+)'\)").Groups[1].Value).ToList();
			Assert.Contains("workingwithchemicals", targets);
			// Each target must match exactly one element, so a missing or duplicated section id
			// fails the test.
			Assert.All(targets, id => Assert.Single(page.FindAll($"[id='{id}']")));
		}
	}
}
