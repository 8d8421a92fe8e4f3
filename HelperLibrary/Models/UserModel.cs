/*
 * Describes a user: id, names, email, archive flag, creation date, string-keyed roles,
 * certificates, a lead flag and a crew list that starts null.
 */
namespace HelperLibrary.Models
{
	public class UserModel
	{
		public string Id { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string EmailAddress { get; set; }
		public bool Archived { get; set; }
		public DateTime CreatedDate { get; set; }
		public Dictionary<string, string> Roles { get; set; } = new();
		public List<CertificateModel> Certificates { get; set; } = new();
		public bool IsLead { get; set; }
		public CrewListModel CrewList { get; set; }
	}
}
