using HelperLibrary.Models;
using Microsoft.AspNetCore.Mvc;

namespace JalvoDorApi
{
	/// <summary>
	/// One person who is to sign a meeting's minutes: an attendee, or the management signer.
	/// </summary>
	public class MeetingMinutesSigner
	{
		public int MeetingMinutesId { get; set; }
		public string UserId { get; set; }
		public bool Management { get; set; }
	}

	/// <summary>
	/// Certificates and their types, job safety breakdown sign-offs, safety orientations and meeting minutes.
	/// </summary>
	public static class SafetyRecordsRoutes
	{
		public static void MapSafetyRecordsRoutes(this RouteGroupBuilder api, Store store)
		{
			api.MapGet("CertificateType/GetAll", () =>
			{
				lock (store) return store.CertificateTypes.OrderBy(t => t.CertType).ToList();
			});
			api.MapGet("CertificateType/GetCertificateTypeById", (int id) =>
			{
				lock (store)
				{
					var type = store.CertificateTypes.FirstOrDefault(t => t.Id == id);
					return type is null ? Results.BadRequest($"No certificate type with id {id}.") : Results.Ok(type);
				}
			});
			api.MapPost("CertificateType/EditCertificateType", (CertificateTypeModel model) =>
			{
				lock (store)
				{
					var type = store.CertificateTypes.FirstOrDefault(t => t.Id == model.Id);
					if (type is null)
						return Results.BadRequest($"No certificate type with id {model.Id}.");
					if (string.IsNullOrWhiteSpace(model.CertType))
						return Results.BadRequest("The certificate type needs a name.");
					if (store.CertificateTypes.Any(t => t.Id != model.Id && SameText(t.CertType, model.CertType)))
						return Results.BadRequest("There is already a certificate type with that name.");
					// Certificates hold the type by its name, so they follow a rename.
					foreach (var certificate in store.Certificates.Where(c => c.CertificateType == type.CertType))
						certificate.CertificateType = model.CertType;
					type.CertType = model.CertType;
					type.Archived = model.Archived;
					return Results.Ok(true);
				}
			});

			api.MapGet("Certificate/GetCertificateById", (int id) =>
			{
				lock (store)
				{
					var certificate = store.Certificates.FirstOrDefault(c => c.Id == id);
					return certificate is null ? Results.BadRequest($"No certificate with id {id}.") : Results.Ok(certificate);
				}
			});
			api.MapPost("Certificate/CreateCertificate", (CertificateModel model) =>
			{
				lock (store)
				{
					string refusal = CertificateRefusal(store, model);
					if (refusal != null)
						return Results.BadRequest(refusal);
					model.Id = store.NextId(store.Certificates, c => c.Id);
					store.Certificates.Add(model);
					return Results.Ok(true);
				}
			});
			api.MapPost("Certificate/EditCertificate", (CertificateModel model) =>
			{
				lock (store)
				{
					var certificate = store.Certificates.FirstOrDefault(c => c.Id == model.Id);
					if (certificate is null)
						return Results.BadRequest($"No certificate with id {model.Id}.");
					model.UserId = certificate.UserId;
					string refusal = CertificateRefusal(store, model);
					if (refusal != null)
						return Results.BadRequest(refusal);
					certificate.CertificateType = model.CertificateType;
					certificate.CertificateNumber = model.CertificateNumber;
					certificate.ExpiryDate = model.ExpiryDate;
					certificate.Archived = model.Archived;
					return Results.Ok(true);
				}
			});

			api.MapGet("JobEmployeeSafetySignOff/GetJSBById", (int id) =>
			{
				lock (store)
				{
					var signOff = store.JobEmployeeSafetySignOffs.FirstOrDefault(s => s.Id == id);
					return signOff is null ? Results.BadRequest($"No job safety sign-off with id {id}.") : Results.Ok(signOff);
				}
			});
			api.MapPost("JobEmployeeSafetySignOff/CreateSignOff", (JobEmployeeSafetySignOffModel model) =>
			{
				lock (store)
				{
					int index = store.JobEmployeeSafetySignOffs.FindIndex(s => s.Id == model.Id);
					if (index < 0)
						return Results.BadRequest($"No job safety sign-off with id {model.Id}.");
					var stored = store.JobEmployeeSafetySignOffs[index];
					if (stored.SupervisorSignature != null)
						return Results.BadRequest("This job safety sign-off is already signed.");
					if (stored.EmployeeSignature == null)
					{
						// The employee's sign-off: the ticked breakdowns, other work and the signature.
						if (string.IsNullOrWhiteSpace(model.EmployeeSignature))
							return Results.BadRequest("The employee has not signed this job safety sign-off yet.");
						model.UserId = stored.UserId;
						store.JobEmployeeSafetySignOffs[index] = model;
					}
					else
					{
						// The supervisor's signature on what the employee signed.
						if (string.IsNullOrWhiteSpace(model.SupervisorSignature))
							return Results.BadRequest("The supervisor signature is missing.");
						stored.SupervisorSignature = model.SupervisorSignature;
						stored.SupervisorSignatureDate = model.SupervisorSignatureDate;
					}
					return Results.Ok(true);
				}
			});
			api.MapGet("JobEmployeeSafetySignOff/GetCompletedJSBs", ([FromQuery] string[] userIds, DateTime startDate, DateTime endDate) =>
			{
				lock (store)
					return store.JobEmployeeSafetySignOffs
						.Where(s => userIds.Contains(s.UserId) && Completed(s.EmployeeSignature, s.SupervisorSignature, s.EmployeeSignatureDate, startDate, endDate))
						.OrderBy(s => s.EmployeeSignatureDate).ToList();
			});

			api.MapGet("SafetyOrientation/GetCompletedSignoffs", ([FromQuery] string[] userIds, DateTime startDate, DateTime endDate) =>
			{
				lock (store)
					return store.SafetyOrientations
						.Where(s => userIds.Contains(s.UserId) && Completed(s.EmployeeSignature, s.SupervisorSignature, s.EmployeeSignatureDate, startDate, endDate))
						.OrderBy(s => s.EmployeeSignatureDate).ToList();
			});

			api.MapPost("MeetingMinutes/CreateMeetingMinutes", (MeetingMinutes model, [FromQuery] string[] userIds, [FromQuery] string managementUserId = null) =>
			{
				lock (store)
				{
					if (string.IsNullOrWhiteSpace(model.Name))
						return Results.BadRequest("The meeting type is required.");
					if (!store.Users.Any(u => u.Id == managementUserId))
						return Results.BadRequest("Choose the management signer.");
					if (userIds.Any(id => !store.Users.Any(u => u.Id == id)))
						return Results.BadRequest("An attendee is not a stored user.");
					model.Id = store.NextId(store.MeetingMinutes, m => m.Id);
					store.MeetingMinutes.Add(model);
					store.MeetingMinutesSigners.AddRange(userIds.Distinct().Select(id => new MeetingMinutesSigner { MeetingMinutesId = model.Id, UserId = id }));
					store.MeetingMinutesSigners.Add(new MeetingMinutesSigner { MeetingMinutesId = model.Id, UserId = managementUserId, Management = true });
					return Results.Ok(true);
				}
			});
			api.MapGet("MeetingMinutes/GetSignoffs", (string userId = null) =>
			{
				lock (store)
					return store.MeetingMinutes
						.Where(m => string.IsNullOrEmpty(userId) || store.MeetingMinutesSigners.Any(s => s.MeetingMinutesId == m.Id && s.UserId == userId))
						.OrderByDescending(m => m.MeetingDate).ToList();
			});
		}

		private static bool SameText(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

		/// <summary>
		/// Signed by both, and signed by the employee on a day from start to end (the pages pass midnight of the last day).
		/// </summary>
		private static bool Completed(string employeeSignature, string supervisorSignature, DateTime signedOn, DateTime start, DateTime end)
			=> !string.IsNullOrEmpty(employeeSignature) && !string.IsNullOrEmpty(supervisorSignature) && signedOn.Date >= start.Date && signedOn.Date <= end.Date;

		private static string CertificateRefusal(Store store, CertificateModel model)
		{
			if (!store.Users.Any(u => u.Id == model.UserId))
				return "No user with that id.";
			if (!store.CertificateTypes.Any(t => t.CertType == model.CertificateType))
				return "Choose a certificate type.";
			if (string.IsNullOrWhiteSpace(model.CertificateNumber))
				return "The certificate number is required.";
			if (store.Certificates.Any(c => c.Id != model.Id && c.UserId == model.UserId && SameText(c.CertificateNumber, model.CertificateNumber)))
				return "This user already has a certificate with that number.";
			return null;
		}
	}
}
