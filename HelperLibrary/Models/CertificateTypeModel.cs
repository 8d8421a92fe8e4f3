namespace HelperLibrary.Models
{
	public class CertificateTypeModel
	{
		public int Id { get; set; }
		public string CertType { get; set; }
		public bool Archived { get; set; }
	}
}
