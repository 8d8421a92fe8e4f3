using System.ComponentModel.DataAnnotations;

namespace HelperLibrary.Models
{
	/// <summary>
	/// Kinds of herbicide sign-out; None is the not-yet-chosen value that hides the rest of the form.
	/// </summary>
	public enum SignoutTypes
	{
		[Display(Name = "Select Signout Type")]
		None = 0,
		[Display(Name = "Sign Out")]
		Signout,
		Usage,
		Disposal,
		Cancelled
	}
}
