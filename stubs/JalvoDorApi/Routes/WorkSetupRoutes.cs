/*
 * Maps the work-setup routes on the API route group, and every handler runs inside Locked, which
 * holds the lock on the shared Store for the whole handler. A read returns copies made by
 * Store.Copy or the Fill helpers, so callers never hold stored rows. An edit runs its checks in
 * order and changes nothing until they all pass. Task, work item, worksite type and worksite names
 * are compared trimmed and without regard to case. New rows take their ids from Store.NextId.
 */
using HelperLibrary.Models;

namespace JalvoDorApi
{
	/// <summary>
	/// Work tasks, billing units, work items and their items, item types, worksite types and worksites.
	/// Rows are kept apart (a task's work items as links, a work item's items and a type's worksites by
	/// their parent id) and joined into copies on every read.
	/// </summary>
	public static class WorkSetupRoutes
	{
		public static void MapWorkSetupRoutes(this RouteGroupBuilder api, Store store)
		{
			// Work tasks
			api.MapGet("WorkTask/GetWorkTaskByID", (int id) => Locked(store, () =>
			{
				var task = store.WorkTasks.FirstOrDefault(t => t.Id == id);
				return task == null ? Results.NotFound("There is no work task " + id + ".") : Results.Ok(FillWorkTask(store, task));
			}));
			api.MapGet("WorkTask/GetBillingUnits", () => Locked(store, () => Results.Ok(store.BillingUnits.OrderBy(u => u.Id).Select(Store.Copy).ToList())));
			api.MapGet("WorkTask/GetUnassignedWorkItems", (int id) => Locked(store, () =>
			{
				var assigned = store.WorkTasks.FirstOrDefault(t => t.Id == id)?.DefaultWorkItems.Select(l => l.WorkItem?.Id).ToList() ?? new();
				return Results.Ok(store.WorkItems.Where(w => !w.Archived && !assigned.Contains(w.Id)).OrderBy(w => w.Id).Select(w => FillWorkItem(store, w)).ToList());
			}));
			api.MapGet("WorkTask/GetActive", () => Locked(store, () =>
				Results.Ok(store.WorkTasks.Where(t => !t.Archived).OrderBy(t => t.TaskName).Select(t => FillWorkTask(store, t)).ToList())));
			api.MapPost("WorkTask/EditWorkTask", (WorkTaskModel model) => Locked(store, () =>
			{
				var task = store.WorkTasks.FirstOrDefault(t => t.Id == model.Id);
				var unit = store.BillingUnits.FirstOrDefault(u => u.Id == model.DefaultBillingUnit?.Id);
				var type = store.BillingTypes.FirstOrDefault(b => b.Id == model.DefaultBillingType?.Id);
				if (task == null) return Results.BadRequest("There is no such work task.");
				if (string.IsNullOrWhiteSpace(model.TaskName)) return Results.BadRequest("The task needs a name.");
				if (store.WorkTasks.Any(t => t.Id != task.Id && SameName(t.TaskName, model.TaskName))) return Results.BadRequest("There is already a task with that name.");
				if (unit == null || type == null) return Results.BadRequest("Pick a billing unit and a billing type.");
				task.TaskName = model.TaskName.Trim();
				task.BlockInfo = model.BlockInfo;
				task.Archived = model.Archived;
				// The page changes only the Id of the loaded unit and type; the names come from here.
				task.DefaultBillingUnit = Store.Copy(unit);
				task.DefaultBillingType = Store.Copy(type);
				task.DefaultWorkItems = (model.DefaultWorkItems ?? new()).Select(l => l.WorkItem?.Id ?? 0).Distinct()
					.Where(wid => store.WorkItems.Any(w => w.Id == wid))
					.Select(wid => new WorkTaskItemModel { WorkTaskId = task.Id, WorkItem = new WorkItemModel { Id = wid } }).ToList();
				return Results.Ok(true);
			}));

			// Work items and items
			api.MapPost("WorkItem/CreateWorkItem", (WorkItemModel model) => Locked(store, () =>
			{
				string refusal = CheckWorkItem(store, model, 0);
				if (refusal != null) return Results.BadRequest(refusal);
				store.WorkItems.Add(new WorkItemModel { Id = store.NextId(store.WorkItems, w => w.Id), Project = model.Project.Trim(), ClientId = model.ClientId, Archived = model.Archived });
				return Results.Ok(true);
			}));
			api.MapGet("WorkItem/GetWorkItemById", (int id) => Locked(store, () =>
			{
				var item = store.WorkItems.FirstOrDefault(w => w.Id == id);
				return item == null ? Results.NotFound("There is no work item " + id + ".") : Results.Ok(FillWorkItem(store, item));
			}));
			api.MapPost("WorkItem/EditWorkItem", (WorkItemModel model) => Locked(store, () =>
			{
				var item = store.WorkItems.FirstOrDefault(w => w.Id == model.Id);
				string refusal = item == null ? "There is no such work item." : CheckWorkItem(store, model, item.Id);
				if (refusal != null) return Results.BadRequest(refusal);
				item.Project = model.Project.Trim();
				item.ClientId = model.ClientId;
				item.Archived = model.Archived;
				return Results.Ok(true);
			}));
			api.MapGet("WorkItem/GetAll", () => Locked(store, () =>
				Results.Ok(store.WorkItems.OrderBy(w => w.Project).Select(w => FillWorkItem(store, w)).ToList())));
			api.MapGet("WorkItem/GetRental", () => Locked(store, () =>
				Results.Ok(store.WorkItems.Where(w => !w.Archived && (Has(w.Project, "RENTAL") || Has(w.Project, "REIMBURSEMENT")))
					.OrderBy(w => w.Project).Select(w => FillWorkItem(store, w)).ToList())));
			api.MapGet("Item/GetItemById", (int id) => Locked(store, () =>
			{
				var item = store.Items.FirstOrDefault(i => i.Id == id);
				return item == null ? Results.NotFound("There is no item " + id + ".") : Results.Ok(Store.Copy(item));
			}));
			api.MapPost("Item/EditItem", (ItemModel model) => Locked(store, () =>
			{
				int index = store.Items.FindIndex(i => i.Id == model.Id);
				if (index < 0) return Results.BadRequest("There is no such item.");
				if (!store.WorkItems.Any(w => w.Id == model.WorkItemId)) return Results.BadRequest("Pick the item's project.");
				if (!store.ItemTypes.Any(t => t.Id == model.ItemTypeId)) return Results.BadRequest("Pick the item's type.");
				store.Items[index] = Store.Copy(model);
				return Results.Ok(true);
			}));
			api.MapGet("ItemType/GetAll", () => Locked(store, () => Results.Ok(store.ItemTypes.OrderBy(t => t.Id).Select(Store.Copy).ToList())));

			// Worksite types and worksites
			api.MapGet("BlockType/GetBlockTypeById", (int id) => Locked(store, () =>
			{
				var type = store.BlockTypes.FirstOrDefault(b => b.Id == id);
				return type == null ? Results.NotFound("There is no worksite type " + id + ".") : Results.Ok(FillBlockType(store, type));
			}));
			api.MapGet("BlockType/GetAll", () => Locked(store, () =>
				Results.Ok(store.BlockTypes.OrderBy(b => b.Name).Select(b => FillBlockType(store, b)).ToList())));
			api.MapGet("BlockType/GetActiveBlockTypes", () => Locked(store, () =>
				Results.Ok(store.BlockTypes.Where(b => !b.Archived).OrderBy(b => b.Name).Select(b => FillBlockType(store, b)).ToList())));
			api.MapPost("BlockType/EditBlockType", (BlockTypeModel model) => Locked(store, () =>
			{
				var type = store.BlockTypes.FirstOrDefault(b => b.Id == model.Id);
				if (type == null) return Results.BadRequest("There is no such worksite type.");
				if (string.IsNullOrWhiteSpace(model.Name) || model.ClientId == 0) return Results.BadRequest("The worksite type needs a name and a client.");
				if (store.BlockTypes.Any(b => b.Id != type.Id && b.ClientId == model.ClientId && SameName(b.Name, model.Name)))
					return Results.BadRequest("There is already a worksite type with that name and client.");
				type.Name = model.Name.Trim();
				type.ClientId = model.ClientId;
				type.Archived = model.Archived;
				// The type's worksites come along: stored ones are replaced, new ones (Id 0, as the CSV
				// import sends them) are added to this type.
				foreach (var block in model.AssignedBlocks ?? new())
				{
					var row = Store.Copy(block);
					row.BlockTypeId = type.Id;
					int index = row.Id > 0 ? store.Blocks.FindIndex(b => b.Id == row.Id) : -1;
					if (index >= 0)
						store.Blocks[index] = row;
					else
					{
						row.Id = store.NextId(store.Blocks, b => b.Id);
						store.Blocks.Add(row);
					}
				}
				return Results.Ok(true);
			}));
			api.MapPost("Block/CreateBlock", (BlockModel model) => Locked(store, () =>
			{
				if (string.IsNullOrWhiteSpace(model.BlockName)) return Results.BadRequest("The worksite needs a name.");
				if (!store.BlockTypes.Any(b => b.Id == model.BlockTypeId)) return Results.BadRequest("Pick the worksite type.");
				if (store.Blocks.Any(b => b.BlockTypeId == model.BlockTypeId && b.ClientId == model.ClientId && SameName(b.BlockName, model.BlockName)))
					return Results.BadRequest("There is already a worksite with that name, worksite type and client.");
				var row = Store.Copy(model);
				row.Id = store.NextId(store.Blocks, b => b.Id);
				row.BlockName = row.BlockName.Trim();
				store.Blocks.Add(row);
				return Results.Ok(true);
			}));
			// The timesheet pages ask for worksite 0 when a line has none: that answers null.
			api.MapGet("Block/GetBlockById", (int id) => Locked(store, () =>
			{
				var block = store.Blocks.FirstOrDefault(b => b.Id == id);
				return block == null ? Results.Text("null", "application/json") : Results.Ok(Store.Copy(block));
			}));
			api.MapPost("Block/UpdateBlockStatus", (int id, bool mapSubmitted, bool invoiced) => Locked(store, () =>
			{
				var block = store.Blocks.FirstOrDefault(b => b.Id == id);
				if (block == null) return Results.NotFound("There is no worksite " + id + ".");
				block.Map = mapSubmitted;
				block.Invoiced = invoiced;
				return Results.Ok();
			}));
		}

		/// <summary>
		/// A copy of the task with its billing unit and type and its default work items (each with its
		/// items) filled in from the store. Other areas' routes use it for the tasks they return.
		/// </summary>
		public static WorkTaskModel FillWorkTask(Store store, WorkTaskModel task)
		{
			var copy = Store.Copy(task);
			copy.DefaultBillingUnit = store.BillingUnits.Where(u => u.Id == task.DefaultBillingUnit?.Id).Select(Store.Copy).FirstOrDefault();
			copy.DefaultBillingType = store.BillingTypes.Where(b => b.Id == task.DefaultBillingType?.Id).Select(Store.Copy).FirstOrDefault();
			copy.DefaultWorkItems = task.DefaultWorkItems
				.Select(l => store.WorkItems.FirstOrDefault(w => w.Id == l.WorkItem?.Id))
				.Where(w => w != null)
				.Select(w => new WorkTaskItemModel { WorkTaskId = task.Id, WorkItem = FillWorkItem(store, w) }).ToList();
			return copy;
		}

		public static WorkItemModel FillWorkItem(Store store, WorkItemModel item)
		{
			var copy = Store.Copy(item);
			copy.AssignedItems = store.Items.Where(i => i.WorkItemId == item.Id).Select(Store.Copy).ToList();
			return copy;
		}

		public static BlockTypeModel FillBlockType(Store store, BlockTypeModel type)
		{
			var copy = Store.Copy(type);
			copy.AssignedBlocks = store.Blocks.Where(b => b.BlockTypeId == type.Id).Select(Store.Copy).ToList();
			return copy;
		}

		private static string CheckWorkItem(Store store, WorkItemModel model, int id)
		{
			if (string.IsNullOrWhiteSpace(model.Project)) return "The work item needs a project name.";
			if (model.ClientId <= 0) return "Select Client.";
			if (store.WorkItems.Any(w => w.Id != id && SameName(w.Project, model.Project))) return "There is already a work item with that name.";
			return null;
		}

		private static IResult Locked(Store store, Func<IResult> handler)
		{
			lock (store)
				return handler();
		}

		private static bool SameName(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

		private static bool Has(string text, string word) => text != null && text.Contains(word, StringComparison.OrdinalIgnoreCase);

	}
}
