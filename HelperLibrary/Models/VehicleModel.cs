/*
 * Describes a vehicle: unit number, user, personal flag, day and km rates, license, starting km,
 * archive flag and Vin.
 */
namespace HelperLibrary.Models
{
	public class VehicleModel
	{
		public int Id { get; set; }
		public string UnitNumber { get; set; }
		public string User { get; set; }
		public bool Personal { get; set; }
		public decimal DayRate { get; set; }
		public decimal KmRate { get; set; }
		public string License { get; set; }
		public int StartKm { get; set; }
		public bool Archived { get; set; }
		public string Vin { get; set; }
	}
}
