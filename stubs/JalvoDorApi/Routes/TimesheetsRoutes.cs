using HelperLibrary.Models;
using Microsoft.AspNetCore.Mvc;

namespace JalvoDorApi
{
	/// <summary>
	/// Crew leads' timesheets (one per lead and pay period, with the crew's daily records), the
	/// leads' crews, and the pay periods the records fall in.
	/// </summary>
	public static class TimesheetsRoutes
	{
		/// <summary>
		/// Pay periods are 14 days from this Monday on: period n starts at Anchor + 14(n - 1), so an
		/// id means the same dates on any day the stub runs.
		/// </summary>
		private static readonly DateTime Anchor = new(2024, 1, 1);

		public static PayPeriodModel PayPeriod(int id) =>
			new() { Id = id, StartDate = Anchor.AddDays(14 * (id - 1)), EndDate = Anchor.AddDays(14 * id - 1) };

		public static PayPeriodModel PayPeriodOf(DateTime day) => PayPeriod((int)Math.Floor((day.Date - Anchor).TotalDays / 14) + 1);

		public static void MapTimesheetsRoutes(this RouteGroupBuilder api, Store store)
		{
			api.MapGet("Timesheet/GetCurrentPayPeriods", () =>
			{
				int current = PayPeriodOf(DateTime.Today).Id;
				return new List<PayPeriodModel> { PayPeriod(current - 1), PayPeriod(current), PayPeriod(current + 1) };
			});

			api.MapGet("Timesheet/GetUserById", (string userId) =>
			{
				lock (store)
				{
					var user = store.Users.FirstOrDefault(u => u.Id == userId);
					if (user == null)
						return Results.NotFound("There is no such user.");
					var copy = Store.Copy(user);
					// A lead without a stored crew gets an unsaved one holding just the lead.
					copy.CrewList = FillCrew(store, store.CrewLists.FirstOrDefault(c => c.CrewLeadId == userId)
						?? new CrewListModel { CrewLeadId = userId, CrewMembers = { new CrewMemberModel { crewMember = new UserModel { Id = userId }, ProRate = 1 } } });
					return Results.Ok(copy);
				}
			});

			api.MapGet("Timesheet/GetTimesheetList", ([FromQuery] int[] payPeriodIds, string userId) =>
			{
				lock (store)
					return store.Timesheets.Where(t => t.CrewLeadId == userId && payPeriodIds.Contains(t.PayPeriod.Id)).Select(t => Fill(store, t)).ToList();
			});

			api.MapGet("Timesheet/GetTimesheet", (int payPeriodId, string userId) =>
			{
				lock (store)
				{
					var timesheet = store.Timesheets.FirstOrDefault(t => t.CrewLeadId == userId && t.PayPeriod.Id == payPeriodId);
					return timesheet == null ? Results.NotFound("There is no timesheet for this pay period.") : Results.Ok(Fill(store, timesheet));
				}
			});

			// People with records on these timesheets who are no longer on their lead's crew.
			api.MapGet("Timesheet/GetRemovedUsers", ([FromQuery] int[] timesheetIds) =>
			{
				lock (store)
				{
					return store.Timesheets.Where(t => timesheetIds.Contains(t.Id))
						.SelectMany(t => t.TimesheetDetails.Select(d => d.CrewMember)
							.Where(id => store.CrewLists.FirstOrDefault(c => c.CrewLeadId == t.CrewLeadId)?.CrewMembers.Any(m => m.crewMember.Id == id) != true))
						.Distinct().Select(id => store.Users.FirstOrDefault(u => u.Id == id)).Where(u => u != null).Select(u => Person(u)).ToList();
				}
			});

			api.MapPost("Timesheet/AddTimesheet", (TimesheetModel posted) =>
			{
				lock (store)
				{
					if (string.IsNullOrEmpty(posted.CrewLeadId) || posted.PayPeriod == null || posted.PayPeriod.Id < 1)
						return Results.BadRequest("A timesheet needs its crew lead and pay period.");
					var timesheet = Find(store, posted);
					if (timesheet?.Status.Id == ReportsRoutes.Submitted)
						return Results.BadRequest("This timesheet has been submitted.");
					var added = posted.TimesheetDetails.Where(d => d.Id == 0).ToList();
					string refusal = added.Select(d => CheckDetail(d, posted.PayPeriod.Id)).FirstOrDefault(r => r != null);
					if (refusal != null)
						return Results.BadRequest(refusal);
					if (timesheet == null)
					{
						timesheet = new TimesheetModel { Id = store.NextId(store.Timesheets, t => t.Id), CrewLeadId = posted.CrewLeadId, PayPeriod = new PayPeriodModel { Id = posted.PayPeriod.Id }, Status = new TimesheetStatusModel { Id = 1 } };
						store.Timesheets.Add(timesheet);
					}
					foreach (var detail in added)
					{
						var stored = Store.Copy(detail);
						stored.Id = store.NextId(AllDetails(store), d => d.Id);
						NumberRentals(store, stored);
						ChangeRemainingHa(store, stored.Worksite, -stored.DailyHa);
						timesheet.TimesheetDetails.Add(stored);
					}
					return Results.Ok(Fill(store, timesheet));
				}
			});

			// Status 2 submits the timesheet for payroll, status 1 opens it again for editing.
			api.MapPost("Timesheet/SubmitTimesheet", (TimesheetModel posted) =>
			{
				lock (store)
				{
					var timesheet = Find(store, posted);
					if (timesheet == null)
						return Results.BadRequest("There is no saved timesheet for this pay period.");
					if (posted.Status.Id is not (1 or 2))
						return Results.BadRequest("A timesheet is either open (1) or submitted (2).");
					if (posted.Status.Id == ReportsRoutes.Submitted && timesheet.Status.Id == ReportsRoutes.Submitted)
						return Results.BadRequest("Your timesheet has already been submitted.");
					timesheet.Status = new TimesheetStatusModel { Id = posted.Status.Id };
					return Results.Ok(true);
				}
			});

			api.MapPost("Timesheet/EditTimesheetDetail", (TimesheetDetailModel posted) =>
			{
				lock (store)
				{
					var (timesheet, closed) = OpenTimesheetOf(store, posted.Id);
					if (closed != null)
						return closed;
					string refusal = CheckDetail(posted, timesheet.PayPeriod.Id);
					if (refusal != null)
						return Results.BadRequest(refusal);
					int index = timesheet.TimesheetDetails.FindIndex(d => d.Id == posted.Id);
					var old = timesheet.TimesheetDetails[index];
					var stored = Store.Copy(posted);
					NumberRentals(store, stored);
					ChangeRemainingHa(store, old.Worksite, old.DailyHa);
					ChangeRemainingHa(store, stored.Worksite, -stored.DailyHa);
					timesheet.TimesheetDetails[index] = stored;
					return Results.Ok(FillDetail(store, stored));
				}
			});

			api.MapPost("Timesheet/DeleteTimesheetDetail", (TimesheetDetailModel posted) =>
			{
				lock (store)
				{
					var (timesheet, closed) = OpenTimesheetOf(store, posted.Id);
					if (closed != null)
						return closed;
					var old = timesheet.TimesheetDetails.First(d => d.Id == posted.Id);
					timesheet.TimesheetDetails.Remove(old);
					ChangeRemainingHa(store, old.Worksite, old.DailyHa);
					return Results.Ok(true);
				}
			});

			api.MapGet("CrewList/GetActiveUsers", () =>
			{
				lock (store)
					return store.Users.Where(u => !u.Archived).Select(u => Person(u)).ToList();
			});

			// Stores the lead's crew as posted; members already on it keep their id and pro rate.
			api.MapPost("CrewList/AddCrew", (CrewListModel posted) =>
			{
				lock (store)
				{
					if (!store.Users.Any(u => u.Id == posted.CrewLeadId))
						return Results.BadRequest("There is no such crew lead.");
					var ids = posted.CrewMembers.Select(m => m.crewMember?.Id).ToList();
					if (ids.Any(id => store.Users.FirstOrDefault(u => u.Id == id) is not { Archived: false }))
						return Results.BadRequest("Every crew member must be an active user.");
					if (ids.Distinct().Count() != ids.Count)
						return Results.BadRequest("A crew member is listed twice.");
					var crew = store.CrewLists.FirstOrDefault(c => c.CrewLeadId == posted.CrewLeadId);
					if (crew == null)
						store.CrewLists.Add(crew = new CrewListModel { CrewLeadId = posted.CrewLeadId });
					var members = store.CrewLists.SelectMany(c => c.CrewMembers).ToList();
					crew.CrewMembers = posted.CrewMembers.Select(m => crew.CrewMembers.FirstOrDefault(s => s.crewMember.Id == m.crewMember.Id)
						?? new CrewMemberModel { Id = store.NextId(members, m => m.Id), crewMember = new UserModel { Id = m.crewMember.Id }, ProRate = m.ProRate }).ToList();
					return Results.Ok(FillCrew(store, crew));
				}
			});

			api.MapGet("CrewList/GetById", (int id) =>
			{
				lock (store)
				{
					var crew = store.CrewLists.FirstOrDefault(c => c.CrewMembers.Any(m => m.Id == id));
					return crew == null ? Results.NotFound("There is no such crew member.") : Results.Ok(FillMember(store, crew.CrewMembers.First(m => m.Id == id), crew.CrewLeadId));
				}
			});

			api.MapPost("CrewList/EditCrewMember", (CrewMemberModel posted) =>
			{
				lock (store)
				{
					var member = store.CrewLists.SelectMany(c => c.CrewMembers).FirstOrDefault(m => m.Id == posted.Id);
					if (member == null)
						return Results.BadRequest("There is no such crew member.");
					if (posted.ProRate < 0 || posted.ProRate > 2)
						return Results.BadRequest("Pro Rate must be between 0 and 2.");
					member.ProRate = posted.ProRate;
					return Results.Ok(true);
				}
			});
		}


		/// <summary>
		/// The stored timesheet a posted one means: the same id, else the lead's for that pay period.
		/// </summary>
		/// <summary>
		/// The timesheet that holds the detail, or the refusal to send when there is none or it is submitted.
		/// </summary>
		private static (TimesheetModel Timesheet, IResult Refusal) OpenTimesheetOf(Store store, int detailId)
		{
			var timesheet = store.Timesheets.FirstOrDefault(t => t.TimesheetDetails.Any(d => d.Id == detailId));
			if (timesheet == null)
				return (null, Results.BadRequest("There is no such timesheet record."));
			if (timesheet.Status.Id == ReportsRoutes.Submitted)
				return (null, Results.BadRequest("This timesheet has been submitted."));
			return (timesheet, null);
		}

		private static TimesheetModel Find(Store store, TimesheetModel posted) =>
			store.Timesheets.FirstOrDefault(t => posted.Id != 0 && t.Id == posted.Id)
			?? store.Timesheets.FirstOrDefault(t => t.CrewLeadId == posted.CrewLeadId && t.PayPeriod.Id == posted.PayPeriod?.Id);

		private static List<TimesheetDetailModel> AllDetails(Store store) => store.Timesheets.SelectMany(t => t.TimesheetDetails).ToList();

		private static string CheckDetail(TimesheetDetailModel detail, int payPeriodId)
		{
			var period = PayPeriod(payPeriodId);
			if (detail.Date.Date < period.StartDate || detail.Date.Date > period.EndDate)
				return "The record's date is not in the timesheet's pay period.";
			if (detail.Hours <= 0 || detail.Hours > 24)
				return "Hours must be more than 0 and at most 24.";
			return null;
		}

		private static void NumberRentals(Store store, TimesheetDetailModel detail)
		{
			var rentals = AllDetails(store).SelectMany(d => d.RentalList).ToList();
			foreach (var rental in detail.RentalList)
			{
				if (rental.Id == 0 || AllDetails(store).Any(d => d.Id != detail.Id && d.RentalList.Any(r => r.Id == rental.Id)))
					rental.Id = store.NextId(rentals, r => r.Id);
				rental.TimesheetDetailId = detail.Id;
				rental.CrewMembers = new();
			}
		}

		/// <summary>
		/// A record's hectares come off its worksite's remaining hectares, and go back when it is
		/// changed or deleted.
		/// </summary>
		private static void ChangeRemainingHa(Store store, int worksite, decimal ha)
		{
			var block = store.Blocks.FirstOrDefault(b => b.Id == worksite);
			if (block != null && ha != 0)
				block.RemainingHa += ha;
		}

		private static TimesheetModel Fill(Store store, TimesheetModel timesheet)
		{
			var copy = Store.Copy(timesheet);
			copy.PayPeriod = PayPeriod(timesheet.PayPeriod.Id);
			copy.TimesheetDetails = timesheet.TimesheetDetails.Select(d => FillDetail(store, d)).ToList();
			var opsIds = copy.TimesheetDetails.Select(d => d.OpsRecordId).Where(id => id > 0).ToList();
			copy.TimesheetOps = store.OpsRecords.Where(o => opsIds.Contains(o.Id))
				.Select(o => new TimesheetOpsModel { OpsRecord = Store.Copy(o) }).ToList();
			return copy;
		}

		private static TimesheetDetailModel FillDetail(Store store, TimesheetDetailModel detail)
		{
			var copy = Store.Copy(detail);
			var user = store.Users.FirstOrDefault(u => u.Id == detail.CrewMember);
			copy.FirstName = user?.FirstName;
			copy.LastName = user?.LastName;
			return copy;
		}

		private static UserModel Person(UserModel user, bool lead = false) =>
			new() { Id = user.Id, FirstName = user.FirstName, LastName = user.LastName, EmailAddress = user.EmailAddress, Archived = user.Archived, IsLead = lead };

		/// <summary>
		/// The crew with each member's user filled from the users; the lead's own entry is flagged
		/// on both the entry and its user, which the pages sort the lead first by.
		/// </summary>
		private static CrewListModel FillCrew(Store store, CrewListModel crew) => new()
		{
			CrewLeadId = crew.CrewLeadId,
			CrewMembers = crew.CrewMembers.Select(m => FillMember(store, m, crew.CrewLeadId)).Where(m => m.crewMember != null).ToList()
		};

		private static CrewMemberModel FillMember(Store store, CrewMemberModel member, string leadId)
		{
			var user = store.Users.FirstOrDefault(u => u.Id == member.crewMember.Id);
			bool lead = member.crewMember.Id == leadId;
			return new CrewMemberModel { Id = member.Id, ProRate = member.ProRate, IsLead = lead, crewMember = user == null ? null : Person(user, lead) };
		}
	}
}
