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

		// WorkSetup

		// Herbicides

		// Timesheets
		public List<TimesheetModel> Timesheets { get; set; } = new();
		public List<CrewListModel> CrewLists { get; set; } = new();

		// Reports
		// The reports only read these; their owners declare them (Clients, WorkTasks: Employees/WorkSetup;
		// Items, ItemTypes, BlockTypes, Blocks: WorkSetup; Herbicides, OpsRecords: Herbicides; Vehicles:
		// Vehicles). Declared here only so this branch builds alone: when merged, keep the owner's line.
		public List<ClientModel> Clients { get; set; } = new();
		public List<WorkTaskModel> WorkTasks { get; set; } = new();
		public List<ItemModel> Items { get; set; } = new();
		public List<ItemTypeModel> ItemTypes { get; set; } = new();
		public List<BlockTypeModel> BlockTypes { get; set; } = new();
		public List<BlockModel> Blocks { get; set; } = new();
		public List<HerbicideModel> Herbicides { get; set; } = new();
		public List<OpsRecordModel> OpsRecords { get; set; } = new();
		public List<VehicleModel> Vehicles { get; set; } = new();

		// Vehicles

		// SafetyRecords

		// Campsites

		public static int NextId<T>(List<T> rows, Func<T, int> id) => rows.Count == 0 ? 1 : rows.Max(id) + 1;
	}
}
