/*
 * Login input whose two fields must both be filled for data-annotation validation to pass.
 */
using System.ComponentModel.DataAnnotations;

namespace JalvoDor.Models
{
	public class AuthenticationUserModel
	{
		[Required(ErrorMessage = "Email Address is required.")]
		public string Email { get; set; }
		[Required(ErrorMessage = "Password is required.")]
		public string Password { get; set; }
	}
}
