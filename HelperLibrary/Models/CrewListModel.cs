/*
 * A crew lead's id with the crew member list, which starts empty.
 */
namespace HelperLibrary.Models
{
	public class CrewListModel
	{
		public string CrewLeadId { get; set; }
		public List<CrewMemberModel> CrewMembers { get; set; } = new();
	}
}
