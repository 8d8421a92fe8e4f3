/*
 * A user on a crew with a ProRate and a lead flag.
 */
using System.ComponentModel.DataAnnotations;

namespace HelperLibrary.Models
{
	public class CrewMemberModel
	{
		public int Id { get; set; }
		public UserModel crewMember { get; set; }
		/// <summary>
		/// The bounds are inclusive: 0 and 2 pass, and 2.5 fails with the shown message.
		/// </summary>
		[Range(typeof(decimal), "0", "2", ErrorMessage = "Pro Rate must be between 0 and 2.")]
		public decimal ProRate { get; set; }
		public bool IsLead { get; set; }
	}
}
