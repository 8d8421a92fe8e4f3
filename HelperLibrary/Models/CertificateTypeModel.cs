/*
 * A certificate type name that must not be blank, with an archive flag.
 */
using System.ComponentModel.DataAnnotations;

namespace HelperLibrary.Models
{
	public class CertificateTypeModel
	{
		public int Id { get; set; }
		[Required]
		public string CertType { get; set; }
		public bool Archived { get; set; }
	}
}
