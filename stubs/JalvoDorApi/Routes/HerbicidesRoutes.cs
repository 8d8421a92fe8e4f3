using HelperLibrary.Models;

namespace JalvoDorApi
{
	/// <summary>
	/// Herbicides, their products, the ops (application) records and herbicide sign-outs. Rows are stored
	/// as posted; names are joined on read into copies.
	/// </summary>
	public static class HerbicidesRoutes
	{
		public static void MapHerbicidesRoutes(this RouteGroupBuilder api, Store store)
		{
			api.MapGet("Herbicide/GetAll", () => { lock (store) return store.Herbicides.OrderBy(x => x.Product).ToList(); });
			api.MapGet("Herbicide/GetAllProducts", () =>
			{
				lock (store) return store.HerbicideProducts.Select(x => FillProduct(store, x)).OrderBy(x => x.HerbicideName).ThenBy(x => x.ContainerVolume).ToList();
			});
			api.MapGet("Herbicide/GetProductById", (int id) =>
			{
				lock (store)
				{
					var product = store.HerbicideProducts.FirstOrDefault(x => x.Id == id);
					return product == null ? Results.NotFound("Product not found.") : Results.Ok(FillProduct(store, product));
				}
			});
			api.MapPost("Herbicide/CreateProduct", (ProductModel model) =>
			{
				lock (store)
				{
					string refusal = CheckProduct(store, model);
					if (refusal != null) return Results.BadRequest(refusal);
					model.Id = store.NextId(store.HerbicideProducts, x => x.Id);
					store.HerbicideProducts.Add(FillProduct(store, model));
					return Results.Ok(true);
				}
			});
			api.MapPost("Herbicide/EditProduct", (ProductModel model) =>
			{
				lock (store)
				{
					int index = store.HerbicideProducts.FindIndex(x => x.Id == model.Id);
					string refusal = index < 0 ? "Product not found." : CheckProduct(store, model);
					if (refusal != null) return Results.BadRequest(refusal);
					store.HerbicideProducts[index] = FillProduct(store, model);
					return Results.Ok(true);
				}
			});

			api.MapGet("Pest/GetAll", () => { lock (store) return store.Pests.OrderBy(x => x.PestName).ToList(); });
			api.MapGet("Method/GetAll", () => { lock (store) return store.Methods.OrderBy(x => x.MethodName).ToList(); });
			api.MapGet("Purpose/GetAll", () => { lock (store) return store.Purposes.OrderBy(x => x.PurposeName).ToList(); });

			api.MapGet("OpsRecord/GetAll", () =>
			{
				lock (store) return store.OpsRecords.OrderByDescending(x => x.Date).Select(x => FillOpsRecord(store, x)).ToList();
			});
			api.MapGet("OpsRecord/GetOpsRecordById", (int id) =>
			{
				lock (store)
				{
					var record = store.OpsRecords.FirstOrDefault(x => x.Id == id);
					return record == null ? Results.NotFound("Ops record not found.") : Results.Ok(FillOpsRecord(store, record));
				}
			});
			api.MapGet("OpsRecord/GetSelectedPests", (int id) =>
			{
				lock (store)
				{
					var record = store.OpsRecords.FirstOrDefault(x => x.Id == id);
					return record == null ? new List<OpsPestModel>() : FillOpsRecord(store, record).SelectedPests;
				}
			});
			api.MapPost("OpsRecord/CreateOpsRecord", (OpsRecordModel model) =>
			{
				lock (store)
				{
					string refusal = CheckOpsRecord(store, model);
					if (refusal != null) return Results.BadRequest(refusal);
					model.Id = store.NextId(store.OpsRecords, x => x.Id);
					model.SelectedPests.ForEach(x => x.OpsRecordId = model.Id);
					store.OpsRecords.Add(Store.Copy(model));
					return Results.Ok(FillOpsRecord(store, model));
				}
			});
			api.MapPost("OpsRecord/EditOpsRecord", (OpsRecordModel model) =>
			{
				lock (store)
				{
					int index = store.OpsRecords.FindIndex(x => x.Id == model.Id);
					string refusal = index < 0 ? "Ops record not found." : CheckOpsRecord(store, model);
					if (refusal != null) return Results.BadRequest(refusal);
					model.SelectedPests.ForEach(x => x.OpsRecordId = model.Id);
					store.OpsRecords[index] = Store.Copy(model);
					return Results.Ok(true);
				}
			});
			api.MapPost("OpsRecord/DeleteOpsRecord", (OpsRecordModel model) =>
			{
				lock (store)
				{
					if (store.OpsRecords.RemoveAll(x => x.Id == model.Id) == 0) return Results.BadRequest("Ops record not found.");
					// The timesheet records that linked to it no longer have an ops record.
					store.Timesheets.SelectMany(t => t.TimesheetDetails).Where(d => d.OpsRecordId == model.Id).ToList().ForEach(d => d.OpsRecordId = 0);
					return Results.Ok(true);
				}
			});

			api.MapGet("OpsRecord/GetCertifiedUsers", () =>
			{
				lock (store)
				{
					return store.Users.Where(x => !x.Archived).Select(x => CertifiedUser(store, x)).Where(x => x.Certificates.Count > 0)
						.OrderBy(x => x.LastName).ThenBy(x => x.FirstName).ToList();
				}
			});
			api.MapGet("OpsRecord/GetSignoutById", (int id) =>
			{
				lock (store)
				{
					var signout = store.HerbicideSignouts.FirstOrDefault(x => x.Id == id);
					return signout == null ? Results.NotFound("Signout not found.") : Results.Ok(signout);
				}
			});
			api.MapPost("OpsRecord/CreateSignout", (HerbicideSignoutModel model) =>
			{
				lock (store)
				{
					string refusal = CheckSignout(store, model);
					if (refusal != null) return Results.BadRequest(refusal);
					model.Id = store.NextId(store.HerbicideSignouts, x => x.Id);
					store.HerbicideSignouts.Add(model);
					return Results.Ok(true);
				}
			});
			api.MapPost("OpsRecord/EditSignout", (HerbicideSignoutModel model) =>
			{
				lock (store)
				{
					int index = store.HerbicideSignouts.FindIndex(x => x.Id == model.Id);
					string refusal = index < 0 ? "Signout not found." : CheckSignout(store, model);
					if (refusal != null) return Results.BadRequest(refusal);
					store.HerbicideSignouts[index] = model;
					return Results.Ok(true);
				}
			});
			// Per herbicide, the litres the user holds for the client: what was signed out (usage and disposal
			// are stored negative, cancelled sign-outs count nothing) less what the user's ops records applied.
			api.MapGet("OpsRecord/GetSignoutSummaryByUser", (string userId, int clientId) =>
			{
				lock (store)
				{
					var ops = store.OpsRecords.Where(x => !x.Archived && x.UserId == userId && x.ClientId == clientId).ToList();
					return store.HerbicideSignouts
						.Where(x => !x.Archived && x.SignoutType != SignoutTypes.Cancelled && x.UserId == userId && x.ClientId == clientId)
						.GroupBy(x => x.HerbicideId)
						.Select(g => new HerbicideSignoutSummaryModel
						{
							HerbicideId = g.Key,
							HerbicideName = store.Herbicides.FirstOrDefault(x => x.Id == g.Key)?.Product,
							Litres = g.Sum(x => x.Litres) - ops.Where(x => x.ProductId == g.Key).Sum(x => x.ProductLitres)
								- ops.Where(x => x.AdjuvantId == g.Key).Sum(x => x.AdjuvantLitres)
						}).ToList();
				}
			});
		}

		/// <summary>
		/// A refusal message for a product, or null: the herbicide must exist, the volume be positive and
		/// no other product have the same herbicide and container volume.
		/// </summary>
		private static string CheckProduct(Store store, ProductModel model)
		{
			if (!store.Herbicides.Any(x => x.Id == model.HerbicideId)) return "Select a herbicide.";
			if (model.ContainerVolume <= 0) return "Container volume must be greater than 0.";
			if (store.HerbicideProducts.Any(x => x.Id != model.Id && x.HerbicideId == model.HerbicideId && x.ContainerVolume == model.ContainerVolume))
				return "There is already a product with that herbicide and container volume.";
			return null;
		}

		private static string CheckOpsRecord(Store store, OpsRecordModel model)
		{
			if (model.SelectedPests.Count == 0) return "Select at least one pest";
			if (store.OpsRecords.Any(x => x.Id != model.Id && x.Date.Date == model.Date.Date && x.UserId == model.UserId && x.BlockId == model.BlockId
				&& x.ProductId == model.ProductId && x.ProductLitres == model.ProductLitres && x.AreaTreated == model.AreaTreated))
				return "There is already an identical ops record for that day.";
			return null;
		}

		/// <summary>
		/// Refuses an unknown product or an identical sign-out on the same day; fills the product's herbicide.
		/// </summary>
		private static string CheckSignout(Store store, HerbicideSignoutModel model)
		{
			var product = store.HerbicideProducts.FirstOrDefault(x => x.Id == model.ProductId);
			if (product == null) return "Please select a product.";
			model.HerbicideId = product.HerbicideId;
			model.HerbicideName = FillProduct(store, product).HerbicideName;
			if (store.HerbicideSignouts.Any(x => x.Id != model.Id && x.Date.Date == model.Date.Date && x.UserId == model.UserId && x.ClientId == model.ClientId
				&& x.ProductId == model.ProductId && x.SignoutType == model.SignoutType && x.Litres == model.Litres))
				return "There is already an identical signout for that date.";
			return null;
		}

		private static ProductModel FillProduct(Store store, ProductModel product)
		{
			var copy = Store.Copy(product);
			copy.HerbicideName = store.Herbicides.FirstOrDefault(x => x.Id == product.HerbicideId)?.Product ?? product.HerbicideName;
			return copy;
		}

		private static OpsRecordModel FillOpsRecord(Store store, OpsRecordModel record)
		{
			var copy = Store.Copy(record);
			var user = store.Users.FirstOrDefault(x => x.Id == record.UserId);
			var certificate = user == null ? null : CertifiedUser(store, user).Certificates.FirstOrDefault();
			copy.UserName = user == null ? null : $"{user.FirstName} {user.LastName}" + (certificate == null ? "" : $" - {certificate.CertificateNumber}");
			copy.ClientName = store.Clients.FirstOrDefault(x => x.Id == record.ClientId)?.ClientName;
			copy.BlockName = store.Blocks.FirstOrDefault(x => x.Id == record.BlockId)?.BlockName;
			copy.ProductName = store.Herbicides.FirstOrDefault(x => x.Id == record.ProductId)?.Product;
			copy.AdjuvantName = store.Herbicides.FirstOrDefault(x => x.Id == record.AdjuvantId)?.Product;
			copy.MethodName = store.Methods.FirstOrDefault(x => x.Id == record.MethodId)?.MethodName;
			copy.PurposeName = store.Purposes.FirstOrDefault(x => x.Id == record.PurposeId)?.PurposeName;
			copy.SelectedPests = copy.SelectedPests.Where(x => x.Pest != null)
				.Select(x => new OpsPestModel { OpsRecordId = record.Id, Pest = store.Pests.FirstOrDefault(p => p.Id == x.Pest.Id) ?? x.Pest })
				.OrderBy(x => x.Pest.PestName).ToList();
			return copy;
		}

		/// <summary>
		/// A copy of the user whose Certificates are only his pesticide applicator certificates (expired ones
		/// too: the sign-out page warns of them), latest expiry first (the sign-out pages read Certificates[0]).
		/// </summary>
		private static UserModel CertifiedUser(Store store, UserModel user)
		{
			var copy = Store.Copy(user);
			copy.Certificates = store.Certificates.Where(x => x.UserId == user.Id).Concat(user.Certificates)
				.Where(x => !x.Archived && (x.CertificateType ?? "").Contains("Pesticide", StringComparison.OrdinalIgnoreCase))
				.DistinctBy(x => x.Id).OrderByDescending(x => x.ExpiryDate).ToList();
			return copy;
		}

	}
}
