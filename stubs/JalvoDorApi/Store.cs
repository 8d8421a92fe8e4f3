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
		public List<HerbicideModel> Herbicides { get; set; } = new();
		public List<ProductModel> HerbicideProducts { get; set; } = new();
		public List<PestModel> Pests { get; set; } = new();
		public List<MethodModel> Methods { get; set; } = new();
		public List<PurposeModel> Purposes { get; set; } = new();
		public List<OpsRecordModel> OpsRecords { get; set; } = new();
		public List<HerbicideSignoutModel> HerbicideSignouts { get; set; } = new();

		// Timesheets

		// Reports

		// Vehicles

		// SafetyRecords

		// Campsites

		public static int NextId<T>(List<T> rows, Func<T, int> id) => rows.Count == 0 ? 1 : rows.Max(id) + 1;
	}
}
