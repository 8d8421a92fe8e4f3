/*
 * Each route handler registered by MapReportsRoutes reads the in-memory store inside lock(store);
 * a null pay period is refused before the lock is taken. Entries pairs each timesheet record with
 * its timesheet, keeping only status 2 unless asked for all. Lines then splits a record into one
 * line per item, marking the first so that Fill counts record-level hectares and vehicle use once
 * per record. The report routes group these lines by tuple keys and take sums from Fill, with
 * names looked up through the name helpers, which give "#id" when no match is found. VehiclePay
 * adds 5% GST, rounded to cents, on the rental of each crew member's own personal vehicles.
 */
using HelperLibrary.Models;
using HelperLibrary.Services;
using Microsoft.AspNetCore.Mvc;

namespace JalvoDorApi
{
	/// <summary>
	/// Reports over the stored timesheets: pay periods, payroll, timesheet summaries and their pages of
	/// records, client task and worksite reports, and the invoiced / map-submitted flags. Payroll, client
	/// task and worksite reports count submitted timesheets only; the summaries, where records are also
	/// corrected and deleted, show every stored record. Every row and sum is computed here from the stored
	/// records, with names joined from the users, clients, tasks, worksites, items, vehicles and ops records.
	/// </summary>
	public static class ReportsRoutes
	{
		internal const int Submitted = 2;
		private const decimal GstRate = 0.05m;

		public static void MapReportsRoutes(this RouteGroupBuilder api, Store store)
		{
			// The timesheets' pay periods, from the next one back to the earliest with a timesheet (at least
			// five back), newest first.
			api.MapGet("Timesheet/GetAllPayPeriods", () =>
			{
				lock (store)
				{
					int current = TimesheetsRoutes.PayPeriodOf(DateTime.Today).Id;
					int first = Math.Max(1, store.Timesheets.Select(t => t.PayPeriod?.Id ?? current).Append(current - 5).Min());
					return Enumerable.Range(first, current + 2 - first).Reverse().Select(TimesheetsRoutes.PayPeriod).ToList();
				}
			});

			api.MapPost("Timesheet/GetAllTimesheets", (TimesheetDetailParameters p) =>
			{
				lock (store)
				{
					bool personal = p.GetPersonalVehicle?.Contains(true) == true;
					int size = p.PageSize > 0 ? p.PageSize : 20;
					return Entries(store, false).Where(e => Passes(e, p)).OrderBy(e => e.Detail.Date).ThenBy(e => e.Detail.Id)
						.Skip((Math.Max(p.PageNumber, 1) - 1) * size).Take(size)
						.Select(e =>
						{
							var detail = Store.Copy(e.Detail);
							detail.VehicleUse = Uses(store, detail, personal);
							return new TimesheetDetailParameters { Detail = detail, TimesheetId = e.Sheet.Id, CrewLeadId = new() { e.Sheet.CrewLeadId } };
						}).ToList();
				}
			});

			api.MapPost("Timesheet/GetTimesheetSummary", (TimesheetDetailParameters p) => { lock (store) return Summary(store, p, false); });
			api.MapPost("Timesheet/GetEmployeeTimesheetSummary", (TimesheetDetailParameters p) => { lock (store) return Summary(store, p, true); });

			api.MapPost("Timesheet/GetPayrollReport", (PayPeriodModel period) =>
			{
				if (period == null)
					return Results.BadRequest("Choose a pay period.");
				lock (store)
				{
					return Results.Ok(InPeriod(store, period).GroupBy(e => e.Detail.CrewMember).Select(g =>
					{
						var user = store.Users.FirstOrDefault(u => u.Id == g.Key);
						var pay = new PayrollReportModel { UserId = g.Key, FirstName = user?.FirstName, LastName = user?.LastName, TotalHours = g.Sum(e => e.Detail.Hours) };
						(pay.TotalKMs, pay.TotalRental, pay.TotalGST, pay.Total) = VehiclePay(store, g);
						return pay;
					}).OrderBy(x => x.LastName).ThenBy(x => x.FirstName).ToList());
				}
			});

			// invoice true sets Invoiced, false sets MapSubmitted, on each listed record.
			api.MapPost("Timesheet/UpdateTimesheetDetailStatus", ([FromBody] List<int> ids, bool updated, bool invoice) =>
			{
				lock (store)
				{
					var details = store.Timesheets.SelectMany(t => t.TimesheetDetails).Where(d => ids.Contains(d.Id)).ToList();
					details.ForEach(d => { if (invoice) d.Invoiced = updated; else d.MapSubmitted = updated; });
					return details.Select(Store.Copy).ToList();
				}
			});

			api.MapGet("Report/GetActiveClients", () =>
			{
				lock (store)
				{
					var ids = Entries(store).Select(e => e.Detail.Client).ToHashSet();
					return store.Clients.Where(c => !c.Archived && ids.Contains(c.Id)).OrderBy(c => c.ClientName)
						.Select(c => new ClientModel { Id = c.Id, ClientName = c.ClientName }).ToList();
				}
			});

			api.MapGet("Report/GetClientDates", (int clientId) =>
			{
				lock (store)
					return Entries(store).Where(e => e.Detail.Client == clientId).ToDictionary(e => e.Detail.Id, e => e.Detail.Date.Date);
			});

			api.MapGet("Report/GetClientTaskList", (int clientId, DateTime startDate, DateTime endDate) =>
			{
				lock (store)
				{
					var lines = Lines(store, Entries(store).Where(e => e.Detail.Client == clientId && InRange(e.Detail.Date, startDate, endDate)));
					int id = 0;
					return lines.GroupBy(l => (l.Task, l.Role, l.Site, l.Detail.Date.Date, l.HaPrice, l.Item?.ItemId, l.ItemPrice, l.ItemHourRate))
						.OrderBy(g => g.Key.Task).ThenBy(g => g.Key.Date)
						.Select(g =>
						{
							var f = g.First();
							var row = new ClientTaskReportModel { Id = ++id, WorkTask = f.Task, Role = f.Role, WorkSite = f.Site, Date = g.Key.Date, ItemType = f.ItemType };
							Fill(g, row.TimesheetDetailIds, out var t);
							(row.TotalHours, row.Ha, row.HaPrice, row.ItemCount, row.ItemHours, row.ItemHourRate, row.ItemPrice) = (t.Hours, t.Ha, f.HaPrice, t.ItemCount, t.ItemHours, f.ItemHourRate, f.ItemPrice);
							(row.VehicleDays, row.DayRate, row.VehicleKm, row.KmRate, row.Invoiced) = (t.Days, t.DayRate, t.Km, t.KmRate, t.Invoiced);
							row.PieceRate = row.HaPrice > 0 || row.ItemPrice > 0;
							return row;
						}).ToList();
				}
			});

			api.MapPost("Report/GetDetailedPayrollReport", (PayPeriodModel period) =>
			{
				if (period == null)
					return Results.BadRequest("Choose a pay period.");
				lock (store)
				{
					var rows = new List<DetailedPayrollReportModel>();
					foreach (var person in InPeriod(store, period).GroupBy(e => e.Detail.CrewMember))
					{
						var user = store.Users.FirstOrDefault(u => u.Id == person.Key);
						var (km, rental, gst, total) = VehiclePay(store, person);
						var reimbursements = Reimbursements(person);
						foreach (var g in Lines(store, person).GroupBy(l => (l.Detail.WorkTask, l.HaPrice, l.Item?.ItemId, l.ItemPrice, l.ItemHourRate)))
						{
							var f = g.First();
							var row = new DetailedPayrollReportModel
							{
								UserId = person.Key, FirstName = user?.FirstName, LastName = user?.LastName, TaskId = f.Detail.WorkTask, TaskName = f.Task,
								HaPrice = f.HaPrice, ItemPrice = f.ItemPrice, ItemHourRate = f.ItemHourRate, ItemType = f.ItemType,
								TotalKMs = km, TotalRental = rental, TotalGST = gst, Total = total, RentalReimbursements = reimbursements,
								Notes = string.Join("; ", g.Select(l => l.Detail.Notes).Where(n => !string.IsNullOrWhiteSpace(n)).Distinct())
							};
							Fill(g, row.DetailIds, out var t);
							(row.TotalHours, row.Ha, row.ItemCount, row.ItemHours) = (t.Hours, t.Ha, t.ItemCount, t.ItemHours);
							rows.Add(row);
						}
					}
					return Results.Ok(rows.OrderBy(r => r.LastName).ThenBy(r => r.FirstName).ToList());
				}
			});

			api.MapGet("Report/GetSummaryByClient", (int clientId) => { lock (store) return BlockRows(store, clientId, null); });
			api.MapGet("Report/GetSummaryByWorksiteType", (int clientId, int blockTypeId) => { lock (store) return BlockRows(store, clientId, blockTypeId); });
		}

		/// <summary>
		/// A record of a submitted timesheet, with its timesheet.
		/// </summary>
		private sealed record Entry(TimesheetModel Sheet, TimesheetDetailModel Detail);

		private static IEnumerable<Entry> Entries(Store store, bool submittedOnly = true) =>
			store.Timesheets.Where(t => !submittedOnly || t.Status?.Id == Submitted).SelectMany(t => t.TimesheetDetails.Select(d => new Entry(t, d)));

		private static IEnumerable<Entry> InPeriod(Store store, PayPeriodModel period) =>
			Entries(store).Where(e => InRange(e.Detail.Date, period.StartDate, period.EndDate));

		private static bool InRange(DateTime day, DateTime? from, DateTime? to) =>
			(from == null || day.Date >= from.Value.Date) && (to == null || day.Date <= to.Value.Date);

		/// <summary>
		/// An empty (or missing) id list does not filter.
		/// </summary>
		private static bool Match<T>(List<T> ids, T value) => ids == null || ids.Count == 0 || ids.Contains(value);

		/// <summary>
		/// Worksite 0 is no worksite: such a record is kept or dropped by the other filters only.
		/// </summary>
		private static bool Passes(Entry e, TimesheetDetailParameters p) =>
			InRange(e.Detail.Date, p.StartDate, p.EndDate) && Match(p.ClientId, e.Detail.Client) && Match(p.WorkTaskId, e.Detail.WorkTask)
			&& (e.Detail.Worksite == 0 || Match(p.WorkSiteId, e.Detail.Worksite)) && Match(p.CrewMemberId, e.Detail.CrewMember) && Match(p.CrewLeadId, e.Sheet.CrewLeadId);

		/// <summary>
		/// The record's vehicle uses; only the crew member's own personal vehicles when asked.
		/// </summary>
		private static List<VehicleUseModel> Uses(Store store, TimesheetDetailModel d, bool personalOnly) =>
			personalOnly ? d.VehicleUse.Where(u => OwnVehicle(store, u, d.CrewMember)).ToList() : d.VehicleUse;

		private static bool OwnVehicle(Store store, VehicleUseModel use, string userId) =>
			store.Vehicles.Any(v => v.Id == use.VehicleId && v.Personal && v.User == userId);

		/// <summary>
		/// Lists over the records in the date range (so every choice stays on offer), counts and sums over
		/// the records that pass every filter. The employee summary is limited to the given crew member.
		/// </summary>
		private static TimesheetSummaryModel Summary(Store store, TimesheetDetailParameters p, bool employee)
		{
			bool personal = p.GetPersonalVehicle?.Contains(true) == true;
			var inRange = Entries(store, false).Where(e => InRange(e.Detail.Date, p.StartDate, p.EndDate) && (!employee || Match(p.CrewMemberId, e.Detail.CrewMember))).ToList();
			var summary = new TimesheetSummaryModel();
			var sites = inRange.Select(e => e.Detail.Worksite).Distinct().ToList();
			foreach (var (sheet, d) in inRange)
			{
				summary.ClientList.TryAdd(d.Client, ClientName(store, d.Client));
				summary.TaskList.TryAdd(d.WorkTask, TaskName(store, d.WorkTask));
				if (d.Worksite != 0)
					summary.BlockList.TryAdd(d.Worksite, BlockName(store, d.Worksite));
				summary.CrewMemberList.TryAdd(d.CrewMember, UserName(store, d.CrewMember));
				summary.LeadList.TryAdd(sheet.CrewLeadId, UserName(store, sheet.CrewLeadId));
				Uses(store, d, personal).ForEach(u => summary.VehicleList.TryAdd(u.VehicleId, store.Vehicles.FirstOrDefault(v => v.Id == u.VehicleId)?.UnitNumber ?? $"#{u.VehicleId}"));
				d.TimesheetItems.ForEach(i => summary.ItemList.TryAdd(i.ItemId, ItemName(store, i.ItemId)));
				var ops = Ops(store, d);
				if (ops != null)
					summary.OpsList.TryAdd(d.Id, new(ops.Id, ops.ProductLitres.ToString("N2")));
				// A record with no worksite stands under 0 and under every listed worksite: no worksite choice takes it
				// out of the crew and lead lists that the pages build from these rows.
				foreach (int site in d.Worksite == 0 ? sites : new List<int> { d.Worksite })
				{
					var key = new TimesheetSummaryDetails { clientId = d.Client, worktaskId = d.WorkTask, worksiteId = site, crewmemberId = d.CrewMember, crewleadId = sheet.CrewLeadId };
					if (!summary.TimesheetSummaryDetails.Any(x => x.clientId == key.clientId && x.worktaskId == key.worktaskId && x.worksiteId == key.worksiteId && x.crewmemberId == key.crewmemberId && x.crewleadId == key.crewleadId))
						summary.TimesheetSummaryDetails.Add(key);
				}
			}

			var rows = inRange.Where(e => Passes(e, p)).ToList();
			var details = rows.Select(e => e.Detail).ToList();
			var uses = details.SelectMany(d => Uses(store, d, personal)).ToList();
			var items = details.SelectMany(d => d.TimesheetItems).ToList();
			summary.CountRecords = rows.Count;
			summary.CountDates = details.Select(d => d.Date.Date).Distinct().Count();
			summary.CountClients = details.Select(d => d.Client).Distinct().Count();
			summary.CountTasks = details.Select(d => d.WorkTask).Distinct().Count();
			summary.CountBlocks = details.Where(d => d.Worksite > 0).Select(d => d.Worksite).Distinct().Count();
			summary.CountCrew = details.Select(d => d.CrewMember).Distinct().Count();
			summary.CountLeads = rows.Select(e => e.Sheet.CrewLeadId).Distinct().Count();
			summary.SumHours = details.Sum(d => d.Hours);
			summary.SumHa = details.Sum(d => d.DailyHa);
			summary.SumHaPrice = details.Sum(d => d.DailyHa * d.HaPrice);
			summary.SumItems = items.Sum(i => i.ItemCount);
			summary.SumItemPrice = items.Sum(i => i.ItemPrice * i.ItemCount);
			summary.SumTruckDays = uses.Sum(u => u.DayPart);
			summary.SumKm = uses.Sum(u => u.DailyKm);
			summary.SumRental = details.Sum(d => d.RentalList.Sum(r => r.Amount));
			summary.SumOps = details.Select(d => Ops(store, d)).Where(o => o != null).DistinctBy(o => o.Id).Sum(o => o.ProductLitres);
			return summary;
		}

		/// <summary>
		/// Kilometres and rental of the crew member's own personal vehicles, GST on the rental, and the total.
		/// </summary>
		private static (int Km, decimal Rental, decimal Gst, decimal Total) VehiclePay(Store store, IEnumerable<Entry> entries)
		{
			var uses = entries.SelectMany(e => e.Detail.VehicleUse.Where(u => OwnVehicle(store, u, e.Detail.CrewMember))).ToList();
			decimal rental = uses.Sum(u => u.DayPart * u.DayRate + u.DailyKm * u.KmRate);
			decimal gst = decimal.Round(rental * GstRate, 2);
			return (uses.Sum(u => u.DailyKm), rental, gst, rental + gst);
		}

		/// <summary>
		/// The crew member's rentals and reimbursements, each under a label unique to this list.
		/// </summary>
		private static Dictionary<string, RentalReimbursementModel> Reimbursements(IEnumerable<Entry> entries)
		{
			var list = new Dictionary<string, RentalReimbursementModel>();
			foreach (var (_, d) in entries.OrderBy(e => e.Detail.Date))
				foreach (var r in d.RentalList)
				{
					var copy = Store.Copy(r);
					copy.TimesheetDetailId = d.Id;
					copy.TaskId = d.WorkTask;
					string label = $"{(string.IsNullOrWhiteSpace(r.Description) ? "Reimbursement" : r.Description)} {d.Date:dd-MMM}";
					list.TryAdd(list.ContainsKey(label) ? $"{label} #{r.Id}" : label, copy);
				}
			return list;
		}

		/// <summary>
		/// One report line per item of a record, or one for a record without items. The record's hectares,
		/// vehicles and invoice flags go with its first line, so sums over lines count each once.
		/// </summary>
		private sealed class Line
		{
			public TimesheetDetailModel Detail;
			public TimesheetItemModel Item;
			public bool First;
			public string Task, Role, Site, ItemType;
			public decimal HaPrice, ItemPrice, ItemHourRate;
		}

		private static List<Line> Lines(Store store, IEnumerable<Entry> entries) =>
			entries.SelectMany(e => (e.Detail.TimesheetItems.Count == 0 ? new List<TimesheetItemModel> { null } : e.Detail.TimesheetItems).Select((item, i) => new Line
			{
				Detail = e.Detail, Item = item, First = i == 0,
				Task = TaskName(store, e.Detail.WorkTask),
				Role = e.Detail.CrewMember == e.Sheet.CrewLeadId ? "Crew Lead" : "Crew Member",
				Site = e.Detail.Worksite == 0 ? "" : BlockName(store, e.Detail.Worksite),
				ItemType = item == null ? null : ItemTypeName(store, item),
				HaPrice = item == null ? e.Detail.HaPrice : 0,
				ItemPrice = item?.ItemPrice ?? 0,
				ItemHourRate = item?.ItemHourRate ?? 0
			})).ToList();

		private sealed record Totals(decimal Hours, decimal Ha, int ItemCount, decimal ItemHours, decimal Days, decimal DayRate, int Km, decimal KmRate, bool Invoiced, bool MapSubmitted);

		/// <summary>
		/// Sums a group of lines and lists the records behind it. An item line's hours are the item's share.
		/// </summary>
		private static void Fill(IEnumerable<Line> group, List<int> detailIds, out Totals totals)
		{
			var lines = group.ToList();
			var uses = lines.Where(l => l.First).SelectMany(l => l.Detail.VehicleUse).ToList();
			decimal days = uses.Sum(u => u.DayPart);
			int km = uses.Sum(u => u.DailyKm);
			detailIds.AddRange(lines.Select(l => l.Detail.Id).Distinct());
			totals = new Totals(
				lines.Sum(l => l.Item == null ? l.Detail.Hours : l.Item.ItemHours),
				lines.Where(l => l.First).Sum(l => l.Detail.DailyHa),
				lines.Sum(l => l.Item?.ItemCount ?? 0),
				lines.Sum(l => l.Item?.ItemHours ?? 0),
				days, days > 0 ? uses.Sum(u => u.DayPart * u.DayRate) / days : 0,
				km, km > 0 ? uses.Sum(u => u.DailyKm * u.KmRate) / km : 0,
				lines.All(l => l.Detail.Invoiced), lines.All(l => l.Detail.MapSubmitted));
		}

		/// <summary>
		/// The client's records that have a worksite type, one row per worksite, task, day, role, price and item.
		/// </summary>
		private static List<BlockReportModel> BlockRows(Store store, int clientId, int? blockTypeId)
		{
			var entries = Entries(store).Where(e => e.Detail.Client == clientId && e.Detail.BlockType > 0 && (blockTypeId == null || e.Detail.BlockType == blockTypeId));
			int id = 0;
			return Lines(store, entries)
				.GroupBy(l => (l.Detail.BlockType, l.Detail.Worksite, l.Task, l.Detail.Date.Date, l.Role, l.HaPrice, l.Item?.ItemId, l.ItemPrice, l.ItemHourRate))
				.OrderBy(g => g.Key.Worksite).ThenBy(g => g.Key.Task).ThenBy(g => g.Key.Date)
				.Select(g =>
				{
					var f = g.First();
					var block = store.Blocks.FirstOrDefault(b => b.Id == f.Detail.Worksite);
					var ops = g.Select(l => Ops(store, l.Detail)).Where(o => o != null).DistinctBy(o => o.Id).ToList();
					var row = new BlockReportModel
					{
						Id = ++id, WorkSiteTypeId = f.Detail.BlockType, WorkSiteType = store.BlockTypes.FirstOrDefault(t => t.Id == f.Detail.BlockType)?.Name ?? $"#{f.Detail.BlockType}",
						WorkSiteId = f.Detail.Worksite, WorkSite = f.Site, WorkTask = f.Task, Role = f.Role, StartDate = g.Key.Date, EndDate = g.Key.Date,
						BlockComplete = block?.Complete == true, HaPrice = f.HaPrice, ItemPrice = f.ItemPrice, ItemHourRate = f.ItemHourRate,
						ItemName = f.Item == null ? null : ItemName(store, f.Item.ItemId),
						ProductName = string.Join(", ", ops.Select(o => HerbicideName(store, o.ProductId)).Distinct()),
						ProductLitres = ops.Sum(o => o.ProductLitres),
						AdjuvantName = string.Join(", ", ops.Where(o => o.AdjuvantId > 0).Select(o => HerbicideName(store, o.AdjuvantId)).Distinct()),
						AdjuvantLitres = ops.Sum(o => o.AdjuvantLitres)
					};
					Fill(g, row.TimesheetDetailIds, out var t);
					(row.TotalHours, row.Ha, row.ItemCount, row.ItemHours, row.VehicleDays, row.DayRate, row.VehicleKm, row.KmRate) = (t.Hours, t.Ha, t.ItemCount, t.ItemHours, t.Days, t.DayRate, t.Km, t.KmRate);
					(row.Invoiced, row.MapSubmitted, row.ShowItems) = (t.Invoiced, t.MapSubmitted, t.ItemCount > 0);
					return row;
				}).ToList();
		}

		private static OpsRecordModel Ops(Store store, TimesheetDetailModel d) =>
			d.OpsRecordId > 0 ? store.OpsRecords.FirstOrDefault(o => o.Id == d.OpsRecordId && !o.Archived) : null;

		private static string UserName(Store store, string id) =>
			store.Users.FirstOrDefault(u => u.Id == id) is { } u ? $"{u.FirstName} {u.LastName}" : id ?? "";

		private static string ClientName(Store store, int id) => store.Clients.FirstOrDefault(c => c.Id == id)?.ClientName ?? $"#{id}";
		private static string TaskName(Store store, int id) => store.WorkTasks.FirstOrDefault(t => t.Id == id)?.TaskName ?? $"#{id}";
		private static string BlockName(Store store, int id) => store.Blocks.FirstOrDefault(b => b.Id == id)?.BlockName ?? $"#{id}";
		private static string HerbicideName(Store store, int id) => store.Herbicides.FirstOrDefault(h => h.Id == id)?.Product ?? $"#{id}";

		private static string ItemName(Store store, int id) =>
			store.Items.FirstOrDefault(i => i.Id == id) is { } item ? item.Description ?? $"{item.RequestKey} {item.Species}".Trim() : $"#{id}";

		/// <summary>
		/// The item's type name, or null when the item has no type.
		/// </summary>
		private static string ItemTypeName(Store store, TimesheetItemModel item)
		{
			int typeId = item.ItemTypeId > 0 ? item.ItemTypeId : store.Items.FirstOrDefault(i => i.Id == item.ItemId)?.ItemTypeId ?? 0;
			return store.ItemTypes.FirstOrDefault(t => t.Id == typeId)?.TypeName;
		}

	}
}
