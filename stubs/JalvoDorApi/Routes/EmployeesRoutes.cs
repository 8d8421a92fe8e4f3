using HelperLibrary.Models;

namespace JalvoDorApi
{
	/// <summary>
	/// A role: Id is the key of UserModel.Roles (the lower-case name), Name its value and the token's
	/// role claim; AccessLevel is the narrowest scope that may grant it ("Admin" grants every role).
	/// </summary>
	public class RoleRow
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public string AccessLevel { get; set; }
	}

	/// <summary>
	/// Users, their roles and campsite assignments, campsite categories, and clients with their
	/// default work tasks. Stored rows hold no joined data: reads return copies with the joins filled.
	/// </summary>
	public static class EmployeesRoutes
	{
		public static void MapEmployeesRoutes(this RouteGroupBuilder api, Store store)
		{
			api.MapGet("User/GetAllUsers", () =>
			{
				lock (store)
					return SortUsers(store.Users).Select(u => FillUser(store, u)).ToList();
			});
			api.MapGet("User/GetAllCampsiteUsers", () =>
			{
				lock (store)
				{
					var campsiteRoles = store.Roles.Where(r => r.AccessLevel == "Campsite Manager").Select(r => r.Id).ToList();
					return SortUsers(store.Users.Where(u => u.Roles.Keys.Any(campsiteRoles.Contains))).Select(u => FillUser(store, u)).ToList();
				}
			});
			api.MapGet("User/GetUserById", (string id) =>
			{
				lock (store)
				{
					var user = store.Users.FirstOrDefault(u => u.Id == id);
					return user is null ? Results.NotFound("User not found.") : Results.Ok(FillUser(store, user));
				}
			});
			api.MapGet("User/GetAllRoles", (string accessLevel) =>
			{
				lock (store)
					return store.Roles.Where(r => accessLevel == "Admin" || r.AccessLevel == accessLevel)
						.OrderBy(r => r.Name).ToDictionary(r => r.Id, r => r.Name);
			});
			api.MapGet("User/GetUserCertificates", (string id) =>
			{
				lock (store)
					return Certificates(store, id);
			});
			api.MapPost("User/EditUser", (UserModel user) =>
			{
				lock (store)
				{
					var stored = store.Users.FirstOrDefault(u => u.Id == user.Id);
					if (stored is null)
						return Results.BadRequest("User not found.");
					string email = user.EmailAddress?.Trim();
					if (string.IsNullOrEmpty(email))
						return Results.BadRequest("An email address is required.");
					if (store.Users.Any(u => u.Id != user.Id && string.Equals(u.EmailAddress, email, StringComparison.OrdinalIgnoreCase)))
						return Results.BadRequest("There is already an employee with that email.");
					var roles = user.Roles ?? new();
					string unknown = roles.Keys.FirstOrDefault(k => store.Roles.All(r => r.Id != k));
					if (unknown is not null)
						return Results.BadRequest($"There is no role {unknown}.");

					stored.FirstName = user.FirstName;
					stored.LastName = user.LastName;
					stored.EmailAddress = email;
					stored.Archived = user.Archived;
					// The names come from the role rows, so the token's role claims are always real role names.
					stored.Roles = store.Roles.Where(r => roles.ContainsKey(r.Id)).ToDictionary(r => r.Id, r => r.Name);
					return Results.Ok(true);
				}
			});
			api.MapGet("User/GetAllCampsiteCategories", () =>
			{
				lock (store)
					return Store.Copy(store.CampsiteCategories.OrderBy(c => c.CampsiteName).ToList());
			});
			api.MapGet("User/GetCampsiteUserAssignment", (string userId) =>
			{
				lock (store)
					return Store.Copy(store.CampsiteUserAssignments.Where(a => a.UserId == userId).ToList());
			});
			api.MapPost("User/SaveCampsiteAssignment", (string userId, List<CampsiteUserAssignment> assignments) =>
			{
				lock (store)
				{
					if (store.Users.All(u => u.Id != userId))
						return Results.BadRequest("User not found.");
					var campsiteIds = (assignments ?? new()).Select(a => a.CampsiteId).Distinct().ToList();
					int unknown = campsiteIds.FirstOrDefault(id => store.CampsiteCategories.All(c => c.Id != id));
					if (unknown != 0 || campsiteIds.Contains(0))
						return Results.BadRequest($"There is no campsite {unknown}.");

					store.CampsiteUserAssignments.RemoveAll(a => a.UserId == userId);
					store.CampsiteUserAssignments.AddRange(campsiteIds.Select(id => new CampsiteUserAssignment { UserId = userId, CampsiteId = id }));
					return Results.Ok(true);
				}
			});

			api.MapGet("Client/GetAll", () =>
			{
				lock (store)
					return store.Clients.OrderBy(c => c.ClientName).Select(c => FillClient(store, c)).ToList();
			});
			api.MapGet("Client/GetActiveClients", () =>
			{
				lock (store)
					return store.Clients.Where(c => !c.Archived).OrderBy(c => c.ClientName).Select(c => FillClient(store, c)).ToList();
			});
			api.MapGet("Client/GetClientNameById", (int id) =>
			{
				lock (store)
				{
					var client = store.Clients.FirstOrDefault(c => c.Id == id);
					return client is null ? Results.NotFound("Client not found.") : Results.Ok(FillClient(store, client));
				}
			});
			api.MapGet("Client/GetUnassignedWorkTasks", (int clientId) =>
			{
				lock (store)
				{
					var client = store.Clients.FirstOrDefault(c => c.Id == clientId);
					if (client is null)
						return Results.NotFound("Client not found.");
					return Results.Ok(store.WorkTasks.Where(t => !t.Archived && client.DefaultWorkTasks.All(d => d.WorkTask.Id != t.Id))
						.OrderBy(t => t.TaskName).Select(t => WorkSetupRoutes.FillWorkTask(store, t)).ToList());
				}
			});
			api.MapPost("Client/EditClient", (ClientModel client) =>
			{
				lock (store)
				{
					var stored = store.Clients.FirstOrDefault(c => c.Id == client.Id);
					if (stored is null)
						return Results.BadRequest("Client not found.");
					string name = client.ClientName?.Trim();
					if (string.IsNullOrEmpty(name))
						return Results.BadRequest("A client name is required.");
					if (store.Clients.Any(c => c.Id != client.Id && string.Equals(c.ClientName, name, StringComparison.OrdinalIgnoreCase)))
						return Results.BadRequest("There is already a client with that name.");
					var taskIds = (client.DefaultWorkTasks ?? new()).Select(d => d.WorkTask?.Id ?? 0).Distinct().ToList();
					int unknown = taskIds.FirstOrDefault(id => store.WorkTasks.All(t => t.Id != id));
					if (unknown != 0 || taskIds.Contains(0))
						return Results.BadRequest($"There is no work task {unknown}.");

					// A task the client already had keeps its link id; a new one gets the next free id.
					var links = store.Clients.SelectMany(c => c.DefaultWorkTasks).ToList();
					stored.DefaultWorkTasks = taskIds.Select(id => new ClientWorkTaskModel
					{
						Id = stored.DefaultWorkTasks.FirstOrDefault(d => d.WorkTask.Id == id)?.Id ?? store.NextId(links, d => d.Id),
						ClientId = stored.Id,
						WorkTask = new WorkTaskModel { Id = id }
					}).ToList();
					stored.ClientName = name;
					stored.Archived = client.Archived;
					return Results.Ok(true);
				}
			});
		}

		private static IEnumerable<UserModel> SortUsers(IEnumerable<UserModel> users) => users.OrderBy(u => u.LastName).ThenBy(u => u.FirstName);

		private static UserModel FillUser(Store store, UserModel user)
		{
			var copy = Store.Copy(user);
			copy.Certificates = Certificates(store, user.Id);
			return copy;
		}

		private static List<CertificateModel> Certificates(Store store, string userId)
			=> Store.Copy(store.Certificates.Where(c => c.UserId == userId).OrderBy(c => c.Archived).ThenBy(c => c.CertificateType).ToList());

		private static ClientModel FillClient(Store store, ClientModel client)
		{
			var copy = Store.Copy(client);
			foreach (var link in copy.DefaultWorkTasks)
			{
				link.ClientId = client.Id;
				link.WorkTask = WorkSetupRoutes.FillWorkTask(store, store.WorkTasks.First(t => t.Id == link.WorkTask.Id));
			}
			copy.DefaultWorkTasks = copy.DefaultWorkTasks.OrderBy(d => d.WorkTask.TaskName).ToList();
			return copy;
		}

	}
}
