/*
 * A user's safety orientation sign-off: employee and supervisor signatures, each with its date.
 */
namespace HelperLibrary.Models
{
	public class SafetyOrientation
	{
		public int Id { get; set; }
		public string UserId { get; set; }
		public string EmployeeSignature { get; set; }
		public DateTime EmployeeSignatureDate { get; set; }
		public string SupervisorSignature { get; set; }
		public DateTime SupervisorSignatureDate { get; set; }
	}
}
