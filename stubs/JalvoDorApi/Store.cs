using System.Text.Json;
using HelperLibrary.Models;

namespace JalvoDorApi
{
	/// <summary>
	/// The stand-in API's data, held in memory and loaded from seed.json at start. Handlers lock
	/// the store while they read or change it.
	/// </summary>
	public class Store
	{
		/// <summary>
		/// User id to password, for the token route.
		/// </summary>
		public Dictionary<string, string> Passwords { get; set; } = new();
		public List<UserModel> Users { get; set; } = new();

		// Employees
		public List<CampsiteModel> CampsiteCategories { get; set; } = new();
		public List<CampsiteUserAssignment> CampsiteUserAssignments { get; set; } = new();
		public List<RoleRow> Roles { get; set; } = new();
		public List<ClientModel> Clients { get; set; } = new();

		// WorkSetup
		public List<BillingUnit> BillingUnits { get; set; } = new();
		public List<BillingType> BillingTypes { get; set; } = new();
		public List<WorkTaskModel> WorkTasks { get; set; } = new();
		public List<WorkItemModel> WorkItems { get; set; } = new();
		public List<ItemModel> Items { get; set; } = new();
		public List<ItemTypeModel> ItemTypes { get; set; } = new();
		public List<BlockTypeModel> BlockTypes { get; set; } = new();
		public List<BlockModel> Blocks { get; set; } = new();

		// Herbicides
		public List<HerbicideModel> Herbicides { get; set; } = new();
		public List<ProductModel> HerbicideProducts { get; set; } = new();
		public List<PestModel> Pests { get; set; } = new();
		public List<MethodModel> Methods { get; set; } = new();
		public List<PurposeModel> Purposes { get; set; } = new();
		public List<OpsRecordModel> OpsRecords { get; set; } = new();
		public List<HerbicideSignoutModel> HerbicideSignouts { get; set; } = new();

		// Timesheets
		public List<TimesheetModel> Timesheets { get; set; } = new();
		public List<CrewListModel> CrewLists { get; set; } = new();

		// Reports

		// Vehicles
		public List<VehicleModel> Vehicles { get; set; } = new();
		public List<VehicleCheckListModel> VehicleCheckLists { get; set; } = new();
		public List<CheckListItemModel> CheckListItems { get; set; } = new();

		// SafetyRecords
		public List<CertificateModel> Certificates { get; set; } = new();
		public List<CertificateTypeModel> CertificateTypes { get; set; } = new();
		public List<JobEmployeeSafetySignOffModel> JobEmployeeSafetySignOffs { get; set; } = new();
		public List<SafetyOrientation> SafetyOrientations { get; set; } = new();
		public List<MeetingMinutes> MeetingMinutes { get; set; } = new();
		public List<MeetingMinutesSigner> MeetingMinutesSigners { get; set; } = new();

		// Campsites
		public List<CampsiteBooking> Bookings { get; set; } = new();
		public List<BookingSite> BookingSites { get; set; } = new();
		public List<CampSiteJobApplication> JobApplications { get; set; } = new();
		public List<JobApplicationFile> JobApplicationFiles { get; set; } = new();

		/// <summary>
		/// A detached copy of a stored row, so a route can fill in joined values without changing the store.
		/// </summary>
		public static T Copy<T>(T row) => JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(row));

		/// <summary>
		/// The highest id given so far for each kind of row.
		/// </summary>
		private readonly Dictionary<Type, int> lastIds = new();

		/// <summary>
		/// An id above every stored one and every one given before, so an id is never given twice, even after a delete.
		/// </summary>
		public int NextId<T>(List<T> rows, Func<T, int> id) =>
			lastIds[typeof(T)] = Math.Max(lastIds.GetValueOrDefault(typeof(T)), rows.Count == 0 ? 0 : rows.Max(id)) + 1;
	}
}
