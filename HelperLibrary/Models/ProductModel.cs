/*
 * A herbicide product with its container volume.
 */
using System.ComponentModel.DataAnnotations;

namespace HelperLibrary.Models
{
	public class ProductModel
	{
		public int Id { get; set; }
		/// <summary>
		/// A HerbicideId of 0, the unset default, fails, so a herbicide must be chosen.
		/// </summary>
		[Range(1, int.MaxValue, ErrorMessage = "Please select a herbicide.")]
		public int HerbicideId { get; set; }
		public string HerbicideName { get; set; }
		/// <summary>
		/// The limits parse in the invariant culture, so "0.01" reads the same under any locale; 0
		/// fails, and 0.01 and 100000 pass.
		/// </summary>
		[Range(typeof(decimal), "0.01", "100000", ParseLimitsInInvariantCulture = true, ErrorMessage = "Container volume must be greater than 0.")]
		public decimal ContainerVolume { get; set; }
		public bool Archived { get; set; }
	}
}
