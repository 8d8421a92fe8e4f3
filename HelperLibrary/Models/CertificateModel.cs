/*
 * One certificate held by a user. CertificateType and CertificateNumber fail validation when null,
 * empty or whitespace, while ExpiryDate is unchecked.
 */
using System.ComponentModel.DataAnnotations;

namespace HelperLibrary.Models
{
	public class CertificateModel
	{
		public int Id { get; set; }
		public bool Archived { get; set; }
		[Required]
		public string CertificateType { get; set; }
		public string UserId { get; set; }
		[Required]
		public string CertificateNumber { get; set; }
		public DateTime ExpiryDate { get; set; }
	}
}
