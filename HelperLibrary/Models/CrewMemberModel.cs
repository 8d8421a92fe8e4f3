namespace HelperLibrary.Models
{
	public class CrewMemberModel
	{
		public int Id { get; set; }
		public UserModel crewMember { get; set; }
		public decimal ProRate { get; set; }
		public bool IsLead { get; set; }
	}
}
