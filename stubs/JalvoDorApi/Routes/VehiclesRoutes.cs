using HelperLibrary.Models;

namespace JalvoDorApi
{
	public static class VehiclesRoutes
	{
		public static void MapVehiclesRoutes(this RouteGroupBuilder api, Store store)
		{
			api.MapGet("Vehicle/GetAll", () =>
			{
				lock (store) return store.Vehicles.ToList();
			});

			// A vehicle may not share its unit number, license plate or VIN with another one; blank values never clash.
			api.MapPost("Vehicle/CreateVehicle", (VehicleModel vehicle) =>
			{
				lock (store)
				{
					static bool Same(string a, string b) => !string.IsNullOrWhiteSpace(a) && string.Equals(a.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);
					if (store.Vehicles.Any(v => Same(vehicle.UnitNumber, v.UnitNumber) || Same(vehicle.License, v.License) || Same(vehicle.Vin, v.Vin)))
						return Results.BadRequest("A vehicle with that unit number, license plate or VIN already exists.");
					vehicle.Id = store.NextId(store.Vehicles, v => v.Id);
					store.Vehicles.Add(vehicle);
					return Results.Ok(true);
				}
			});

			// One row per inspected vehicle: its latest inspection date and its corrective actions over all its inspections.
			api.MapGet("Vehicle/GetLatestChecklists", () =>
			{
				lock (store)
				{
					return store.VehicleCheckLists.GroupBy(c => c.Vehicle.Id).Select(g =>
					{
						var actions = g.SelectMany(c => c.ChecklistItems).Select(i => i.CorrectiveAction).Where(a => a != null).ToList();
						return new VehicleSummary
						{
							VehicleId = g.Key,
							LastInspectionDate = g.Max(c => c.InspectionDate),
							IncompleteCorrectiveActions = actions.Count(a => !a.DateCompleted.HasValue),
							CompleteCorrectiveActions = actions.Count(a => a.DateCompleted.HasValue)
						};
					}).ToList();
				}
			});

			api.MapGet("VehicleCheckList/GetVehicleCheckList", () =>
			{
				lock (store) return new CheckListModel { Checklist = store.CheckListItems.ToList() };
			});

			// The checklist keeps the stored vehicle, so lists show its current unit number and plate.
			api.MapPost("VehicleCheckList/CreateVehicleCheckList", (VehicleCheckListModel checklist) =>
			{
				lock (store)
				{
					var vehicle = store.Vehicles.FirstOrDefault(v => v.Id == checklist.Vehicle?.Id);
					if (vehicle is null)
						return Results.BadRequest("Please select a vehicle.");
					checklist.Vehicle = vehicle;
					checklist.Id = store.NextId(store.VehicleCheckLists, c => c.Id);
					var items = store.VehicleCheckLists.SelectMany(c => c.ChecklistItems).ToList();
					foreach (var item in checklist.ChecklistItems)
					{
						item.Id = store.NextId(items, i => i.Id);
						item.CheckListItem = store.CheckListItems.FirstOrDefault(t => t.Id == item.CheckListItem?.Id) ?? item.CheckListItem;
					}
					store.VehicleCheckLists.Add(checklist);
					return Results.Ok(true);
				}
			});

			// Grouped by vehicle, as the list pages draw one header row per run of the same license.
			api.MapGet("VehicleCheckList/GetAllVehicleCheckLists", (DateTime startDate, DateTime endDate) =>
			{
				lock (store)
				{
					return store.VehicleCheckLists.Where(c => c.InspectionDate.Date >= startDate.Date && c.InspectionDate.Date <= endDate.Date)
						.OrderBy(c => c.Vehicle.UnitNumber).ThenBy(c => c.Vehicle.License).ThenBy(c => c.InspectionDate).ToList();
				}
			});

			api.MapGet("VehicleCheckList/GetVehicleCheckListById", (int id) =>
			{
				lock (store)
				{
					var checklist = store.VehicleCheckLists.FirstOrDefault(c => c.Id == id);
					return checklist is null ? Results.BadRequest($"There is no vehicle checklist {id}.") : Results.Ok(checklist);
				}
			});

			api.MapGet("VehicleCheckList/GetVehicleCheckListByVehicleId", (int vehicleId) =>
			{
				lock (store)
				{
					var latest = store.VehicleCheckLists.Where(c => c.Vehicle.Id == vehicleId).OrderByDescending(c => c.InspectionDate).ThenByDescending(c => c.Id).FirstOrDefault();
					return latest is null ? Results.BadRequest($"Vehicle {vehicleId} has no inspections.") : Results.Ok(latest);
				}
			});

			// All inspections of one vehicle, with their corrective actions.
			api.MapGet("VehicleCheckList/GetVehicleCorrectiveActionsById", (int id) =>
			{
				lock (store) return store.VehicleCheckLists.Where(c => c.Vehicle.Id == id).OrderBy(c => c.InspectionDate).ThenBy(c => c.Id).ToList();
			});

			// Records each item's result and corrective action (null removes it); the inspection's other fields stay as stored.
			api.MapPost("VehicleCheckList/EditCorrectiveActions", (VehicleCheckListModel checklist) =>
			{
				lock (store)
				{
					var stored = store.VehicleCheckLists.FirstOrDefault(c => c.Id == checklist.Id);
					if (stored is null)
						return Results.BadRequest($"There is no vehicle checklist {checklist.Id}.");
					foreach (var item in checklist.ChecklistItems)
					{
						var storedItem = stored.ChecklistItems.FirstOrDefault(i => i.Id == item.Id);
						if (storedItem is null)
							continue;
						storedItem.Result = item.Result;
						storedItem.CorrectiveAction = item.CorrectiveAction;
					}
					return Results.Ok(true);
				}
			});
		}
	}
}
