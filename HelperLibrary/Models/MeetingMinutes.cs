/*
 * One meeting's record: name, date, location, chair, and topics as a single string.
 */
namespace HelperLibrary.Models
{
	public class MeetingMinutes
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public DateTime MeetingDate { get; set; }
		public string Location { get; set; }
		public string ChairName { get; set; }
		public string Topics { get; set; }
	}
}
