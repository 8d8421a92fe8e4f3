/*
 * Custom booking fields, all held as strings, number_of_adults included.
 */
namespace HelperLibrary.Models
{
	public class BookingFields
	{
		public string occupant { get; set; }
		public string licenseplate { get; set; }
		public string number_of_adults { get; set; }
	}
}
