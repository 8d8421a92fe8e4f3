namespace HelperLibrary.Models
{
	public class CertificateModel
	{
		public int Id { get; set; }
		public bool Archived { get; set; }
		public string CertificateType { get; set; }
		public string UserId { get; set; }
		public string CertificateNumber { get; set; }
		public DateTime ExpiryDate { get; set; }
	}
}
