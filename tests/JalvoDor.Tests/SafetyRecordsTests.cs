/*
 * Drives the certificate, job-safety sign-off, safety-orientation and meeting-minutes pages
 * through bUnit against the API that TestHost starts, and checks both the rendered markup and the
 * API's in-memory Store. Each test starts its own host and disposes it with await using, so
 * records one test adds or changes never reach another. Pages load their data asynchronously, so
 * reads of loaded state go through WaitForAssertion, and each DOM event is raised inside
 * InvokeAsync so that finding the element and firing the event run together on the renderer's
 * thread. SignIn with no arguments acts as the admin, and a test switches user by calling SignIn
 * again on the same host.
 */
using Bunit;
using JalvoDor.Pages.Certification;
using JalvoDor.Pages.MeetingMinutes;
using JalvoDor.Pages.Orientations;
using JalvoDor.Pages.Safety;
using JalvoDor.Pages.Users;
using Microsoft.AspNetCore.Components;
using Xunit;

namespace JalvoDor.Tests
{
	public class SafetyRecordsTests
	{
		/// <summary>
		/// User ids from the API's seed data; the pages render them as checkbox ids and option
		/// values, so the tests build their selectors from them.
		/// </summary>
		private const string Lead = "8d4c1f36-0a51-4c8e-9b1e-3f7a2d9e0a02";
		private const string Emma = "8d4c1f36-0a51-4c8e-9b1e-3f7a2d9e0a03";
		private const string Hana = "8d4c1f36-0a51-4c8e-9b1e-3f7a2d9e0a05";

		[Fact]
		public async Task NewCertificateIsAddedToTheUserAndEditPagesChangeItAndItsType()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			var page = host.Context.Render<NewCertificate>(p => p.Add(x => x.Id, Emma));
			// The type options arrive with the page's asynchronous load, so changing the select
			// before they render would find no matching option.
			page.WaitForAssertion(() => Assert.Contains(">WHMIS</option>", page.Markup));

			await page.InvokeAsync(() => page.Find("select#certtype").Change("WHMIS"));
			await page.InvokeAsync(() => page.Find("form").Submit());
			// Submitting without a certificate number is stopped by form validation, so the Store
			// still holds its four seeded certificates.
			Assert.Contains("The CertificateNumber field is required.", page.Markup);
			Assert.Equal(4, host.Store.Certificates.Count);

			// The :not([type=date]) part skips a date input that shares the id, so only the
			// number's text box is changed.
			await page.InvokeAsync(() => page.Find("input#method:not([type=date])").Change("WH-9001"));
			await page.InvokeAsync(() => page.Find("form").Submit());
			// A successful create navigates back to the user's edit page, whose URI ends in the
			// user id the page was given.
			page.WaitForAssertion(() => Assert.EndsWith("/editusers/" + Emma, host.Get<NavigationManager>().Uri));
			var added = host.Store.Certificates.Single(c => c.CertificateNumber == "WH-9001");
			Assert.Equal((Emma, "WHMIS"), (added.UserId, added.CertificateType));
			// The user's edit page lists the new certificate as a link to its edit page, labelled
			// with the certificate's type.
			var user = host.Context.Render<EditUsers>(p => p.Add(x => x.Id, Emma));
			user.WaitForAssertion(() => Assert.Equal("WHMIS", user.Find($"a[href='editcertificate/{added.Id}']").TextContent));

			var edit = host.Context.Render<EditCertificate>(p => p.Add(x => x.Id, added.Id.ToString()));
			edit.WaitForAssertion(() => Assert.Equal("WH-9001", edit.Find("input#method").GetAttribute("value")));
			await edit.InvokeAsync(() => edit.Find("input#method").Change("WH-9002"));
			await edit.InvokeAsync(() => edit.Find("#archived").Change(true));
			await edit.InvokeAsync(() => edit.Find("#btn_savecertificate").Click());
			// added is the object held in the Store, so this passes once the API has applied the
			// update to it.
			edit.WaitForAssertion(() => Assert.Equal(("WH-9002", true), (added.CertificateNumber, added.Archived)));

			// Type 2 is the type the certificate was created with; renaming it also changes the
			// certificate's CertificateType, as the last assertion checks.
			var type = host.Context.Render<EditCertType>(p => p.Add(x => x.Id, "2"));
			type.WaitForAssertion(() => Assert.Equal("WHMIS", type.Find("#certtype").GetAttribute("value")));
			await type.InvokeAsync(() => type.Find("#certtype").Change("WHMIS 2015"));
			await type.InvokeAsync(() => type.Find("#btn_savecerttype").Click());
			type.WaitForAssertion(() => Assert.EndsWith("/certtypelist", host.Get<NavigationManager>().Uri));
			Assert.Equal("WHMIS 2015", host.Store.CertificateTypes.Single(t => t.Id == 2).CertType);
			Assert.Equal("WHMIS 2015", added.CertificateType);
		}

		[Fact]
		public async Task CertificateRefusalsShowThePagesMessageAndStoreNothing()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			var page = host.Context.Render<NewCertificate>(p => p.Add(x => x.Id, Emma));
			page.WaitForAssertion(() => Assert.Contains(">WHMIS</option>", page.Markup));
			await page.InvokeAsync(() => page.Find("input#method:not([type=date])").Change("NEW-1"));
			// Selecting the first option's value leaves the type unset, as the required-field
			// message that follows shows.
			await page.InvokeAsync(() => page.Find("select#certtype").Change(page.Find("select#certtype option").GetAttribute("value")));
			await page.InvokeAsync(() => page.Find("form").Submit());
			Assert.Contains("The CertificateType field is required.", page.Markup);
			await page.InvokeAsync(() => page.Find("select#certtype").Change("WHMIS"));
			// The API refuses this number and the page reports it; the edit below is refused for
			// the upper-case form of the same number.
			await page.InvokeAsync(() => page.Find("input#method:not([type=date])").Change("fa-1187"));
			await page.InvokeAsync(() => page.Find("form").Submit());
			page.WaitForAssertion(() => Assert.Contains("Your certificate was not created.", page.Markup));
			Assert.Equal(4, host.Store.Certificates.Count);

			// Certificate 1 is seeded with number WH-2231, and a refused update must leave it so
			// in the Store.
			var edit = host.Context.Render<EditCertificate>(p => p.Add(x => x.Id, "1"));
			edit.WaitForAssertion(() => Assert.Equal("WH-2231", edit.Find("input#method").GetAttribute("value")));
			await edit.InvokeAsync(() => edit.Find("input#method").Change("FA-1187"));
			await edit.InvokeAsync(() => edit.Find("#btn_savecertificate").Click());
			edit.WaitForAssertion(() => Assert.Contains("was not updated", edit.Markup));
			Assert.Equal("WH-2231", host.Store.Certificates.Single(c => c.Id == 1).CertificateNumber);

			var type = host.Context.Render<EditCertType>(p => p.Add(x => x.Id, "1"));
			type.WaitForAssertion(() => Assert.Equal("First Aid Level 1", type.Find("#certtype").GetAttribute("value")));
			// A name that differs from type 2's only in letter case and surrounding spaces is
			// refused by the API, while an empty name is stopped by form validation before any
			// call.
			await type.InvokeAsync(() => type.Find("#certtype").Change(" whmis "));
			await type.InvokeAsync(() => type.Find("#btn_savecerttype").Click());
			type.WaitForAssertion(() => Assert.Contains("Your certificate type was not updated.", type.Markup));
			await type.InvokeAsync(() => type.Find("#certtype").Change(""));
			await type.InvokeAsync(() => type.Find("#btn_savecerttype").Click());
			Assert.Contains("The CertType field is required.", type.Markup);
			Assert.Equal("First Aid Level 1", host.Store.CertificateTypes.Single(t => t.Id == 1).CertType);
		}

		[Fact]
		public async Task EmployeeAndSupervisorSignAJobSafetyBreakdownThatIsThenListed()
		{
			await using var host = await TestHost.Start();
			// The employee page fills its signature field with the signed-in user's name, so
			// whoever is signed in decides which name is stored.
			await host.SignIn("employee@jalvodor.test", "Employee#2026");
			var page = host.Context.Render<EmployeeJobSafetySignOff>(p => p.Add(x => x.Id, "1"));
			page.WaitForAssertion(() => Assert.Equal("Emma Employee", page.Find("#employee-signature").GetAttribute("value")));
			// The checkbox ids name the tasks; the ticked ones show later on the supervisor page
			// and in the list.
			await page.InvokeAsync(() => page.Find("#ManualBrushing").Change(true));
			await page.InvokeAsync(() => page.Find("#PileBurning").Change(true));
			await page.InvokeAsync(() => page.Find("#other-text").Change("Road flagging"));
			await page.InvokeAsync(() => page.Find("form").Submit());
			page.WaitForAssertion(() => Assert.Equal("Emma Employee", host.Store.JobEmployeeSafetySignOffs.Single(s => s.Id == 1).EmployeeSignature));

			// Signing in again overwrites the token in the host's LocalStorage, so pages rendered
			// after this act as the lead.
			await host.SignIn("lead@jalvodor.test", "Lead#2026");
			var supervisor = host.Context.Render<SupervisorJobSafetySignOff>(p => p.Add(x => x.Id, "1"));
			supervisor.WaitForAssertion(() => Assert.Equal("Liam Lead", supervisor.Find("input#supervisor-signature").GetAttribute("value")));
			Assert.Contains("Pile Burning", supervisor.Markup);
			await supervisor.InvokeAsync(() => supervisor.Find("form").Submit());
			supervisor.WaitForAssertion(() => Assert.Equal("Liam Lead", host.Store.JobEmployeeSafetySignOffs.Single(s => s.Id == 1).SupervisorSignature));

			// With both signatures present, the employee page renders the record read-only, with a
			// supervisor part and no form.
			var signed = host.Context.Render<EmployeeJobSafetySignOff>(p => p.Add(x => x.Id, "1"));
			signed.WaitForAssertion(() => Assert.Contains("Supervisor Signature:", signed.Markup));
			Assert.Empty(signed.FindAll("form"));

			await host.SignIn();
			// The list is built only after an employee is chosen, a date range is set and
			// #btn_save is clicked; the range ends today so that the just-signed record falls
			// inside it.
			var list = host.Context.Render<ViewJobSafetyBreakdowns>();
			list.WaitForAssertion(() => list.Find("input[id='" + Emma + "']"));
			await list.InvokeAsync(() => list.Find("input[id='" + Emma + "']").Change(true));
			await list.InvokeAsync(() => list.Find("input[type=date]").Change("2026-11-01"));
			await list.InvokeAsync(() => list.FindAll("input[type=date]")[1].Change(DateTime.Today.ToString("yyyy-MM-dd")));
			await list.InvokeAsync(() => list.Find("#btn_save").Click());
			list.WaitForAssertion(() => Assert.Equal(2, list.FindAll("table").Count));
			// Each listed record shows two signature-name labels, the employee's and then the
			// supervisor's, so two records give four labels.
			Assert.Equal(new[] { "Emma Employee", "Liam Lead", "Emma Employee", "Liam Lead" }, list.FindAll("label.signature-name").Select(l => l.TextContent));
			Assert.Contains("Other: Road flagging", list.Markup);
			Assert.Contains("Pile Burning", list.Markup);
		}

		[Fact]
		public async Task SignOffRefusalsAndSignedRecordsAreReadOnly()
		{
			await using var host = await TestHost.Start();
			await host.SignIn("lead@jalvodor.test", "Lead#2026");
			var unsigned = host.Context.Render<SupervisorJobSafetySignOff>(p => p.Add(x => x.Id, "1"));
			unsigned.WaitForAssertion(() => Assert.Equal("Liam Lead", unsigned.Find("input#supervisor-signature").GetAttribute("value")));
			// Record 1 has no employee signature yet, so the supervisor's submit is refused with a
			// message and the Store keeps a null supervisor signature.
			await unsigned.InvokeAsync(() => unsigned.Find("form").Submit());
			unsigned.WaitForAssertion(() => Assert.Contains("The employee has not signed this job safety sign-off yet.", unsigned.Markup));
			Assert.Null(host.Store.JobEmployeeSafetySignOffs.Single(s => s.Id == 1).SupervisorSignature);

			// Record 3 is signed by both, so the supervisor page shows both names in read-only
			// fields and no form.
			var done = host.Context.Render<SupervisorJobSafetySignOff>(p => p.Add(x => x.Id, "3"));
			done.WaitForAssertion(() => Assert.Equal("Emma Employee", done.Find("#employee-signature").GetAttribute("value")));
			Assert.Empty(done.FindAll("form"));
			Assert.Equal("Liam Lead", done.Find("input#supervisor-signature").GetAttribute("value"));

			// Hana signed but her supervisor has not: the employee page is read-only, without a supervisor part.
			var waiting = host.Context.Render<EmployeeJobSafetySignOff>(p => p.Add(x => x.Id, "2"));
			waiting.WaitForAssertion(() => Assert.Contains("Truck Wash", waiting.Markup));
			Assert.Empty(waiting.FindAll("form"));
			Assert.DoesNotContain("Supervisor Signature:", waiting.Markup);
		}

		[Fact]
		public async Task SafetyOrientationsListOnlyCompletedOnesOfTheChosenEmployeesBetweenDates()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			var page = host.Context.Render<ViewSafetyOrientation>();
			page.WaitForAssertion(() => page.Find("#all"));
			// #all selects every employee for the search, and the results list one completed
			// orientation per signer in the page's order.
			await page.InvokeAsync(() => page.Find("#all").Change(true));
			await page.InvokeAsync(() => page.Find("input[type=date]").Change("2026-11-01"));
			await page.InvokeAsync(() => page.FindAll("input[type=date]")[1].Change("2026-12-06"));
			await page.InvokeAsync(() => page.Find("#btn_save").Click());
			page.WaitForAssertion(() => Assert.Equal(new[] { "Hana Host", "Emma Employee" }, Signers(page)));

			// Clearing #all and ticking one employee narrows the same date range to that
			// employee's single orientation.
			await page.InvokeAsync(() => page.Find("#all").Change(false));
			await page.InvokeAsync(() => page.Find("input[id='" + Hana + "']").Change(true));
			await page.InvokeAsync(() => page.Find("#btn_save").Click());
			page.WaitForAssertion(() => Assert.Equal(new[] { "Hana Host" }, Signers(page)));
			Assert.Contains("2026-11-21", page.Markup);
		}

		/// <summary>
		/// Keeps the labels at positions 0, 2, 4 and so on among the signature-name labels in rows
		/// of tables without the table-bordered class; with two labels per record, six labels yield
		/// three names, the first of each pair.
		/// </summary>
		private static IEnumerable<string> Signers(IRenderedComponent<ViewSafetyOrientation> page)
			=> page.FindAll("table:not(.table-bordered) tbody tr label.signature-name").Where((l, i) => i % 2 == 0).Select(l => l.TextContent);

		[Fact]
		public async Task MeetingMinutesAreStoredWithTheirSignersAndListed()
		{
			await using var host = await TestHost.Start();
			await host.SignIn();
			var page = host.Context.Render<CreateMeetingMinutes>();
			// The management select fills from the API, and the form is used only once the lead's
			// option is there.
			page.WaitForAssertion(() => page.Find("#management option[value='" + Lead + "']"));
			await page.InvokeAsync(() => page.Find("input.form-control:not([type=date])").Change("Tailgate meeting"));
			await page.InvokeAsync(() => page.FindAll("input.form-control:not([type=date])")[1].Change("Block 7"));
			await page.InvokeAsync(() => page.Find("textarea").Change("Bear awareness"));
			await page.InvokeAsync(() => page.Find("input[id='" + Emma + "']").Change(true));
			await page.InvokeAsync(() => page.Find("input[id='" + Hana + "']").Change(true));
			await page.InvokeAsync(() => page.Find("form").Submit());
			// Without a management signer the page shows its generic error, and the Store keeps
			// only its one seeded minutes record.
			page.WaitForAssertion(() => Assert.Contains("Sorry, something went wrong.", page.Markup));
			Assert.Single(host.Store.MeetingMinutes);

			// With the lead picked as management, the same form saves and the new record takes id
			// 2.
			await page.InvokeAsync(() => page.Find("#management").Change(Lead));
			await page.InvokeAsync(() => page.Find("form").Submit());
			page.WaitForAssertion(() => Assert.Equal(2, host.Store.MeetingMinutes.Count));
			var stored = host.Store.MeetingMinutes.Single(m => m.Id == 2);
			Assert.Equal(("Tailgate meeting", "Block 7", "Bear awareness"), (stored.Name, stored.Location, stored.Topics));
			// Signers are stored one row per user: the ticked employees with Management false,
			// then the management pick with true, in that order.
			Assert.Equal(new[] { (Emma, false), (Hana, false), (Lead, true) },
				host.Store.MeetingMinutesSigners.Where(s => s.MeetingMinutesId == 2).Select(s => (s.UserId, s.Management)));

			// The current month lists today's minutes only; the seeded ones were held on another day.
			var list = host.Context.Render<ListMeetingMinutes>();
			// Clicking #btn_save applies the list's default range; exactly one link must come
			// back.
			await list.InvokeAsync(() => list.Find("#btn_save").Click());
			list.WaitForAssertion(() => Assert.Single(list.FindAll("a[href^=viewmeetingminutes]")));
			Assert.Contains($"Tailgate meeting - {DateTime.Today:yyyy-MM-dd}", list.Markup);
			// Setting both ends of the range to the seeded record's own date lists that record
			// alone.
			string seeded = host.Store.MeetingMinutes.Single(m => m.Id == 1).MeetingDate.ToString("yyyy-MM-dd");
			await list.InvokeAsync(() => list.FindAll("input[type=date]")[0].Change(seeded));
			await list.InvokeAsync(() => list.FindAll("input[type=date]")[1].Change(seeded));
			await list.InvokeAsync(() => list.Find("#btn_save").Click());
			list.WaitForAssertion(() => Assert.Equal("viewmeetingminutes/1", list.Find("a[href^=viewmeetingminutes]").GetAttribute("href")));
			Assert.Single(list.FindAll("a[href^=viewmeetingminutes]"));
		}
	}
}
