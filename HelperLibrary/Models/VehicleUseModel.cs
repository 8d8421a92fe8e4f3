/*
 * One vehicle's use for a day: km, a decimal day part, day type and rates.
 */
namespace HelperLibrary.Models
{
	public class VehicleUseModel
	{
		public int VehicleId { get; set; }
		public int DailyKm { get; set; }
		public decimal DayPart { get; set; }
		public string DayType { get; set; }
		public decimal DayRate { get; set; }
		public decimal KmRate { get; set; }
	}
}
