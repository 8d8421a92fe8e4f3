/*
 * One herbicide sign-out entry: user and crew lead, client, SignoutType, product and herbicide ids
 * with names, and quantities. Containers and Litres are decimals, so fractional amounts fit.
 */
namespace HelperLibrary.Models
{
	public class HerbicideSignoutModel
	{
		public int Id { get; set; }
		public DateTime Date { get; set; }
		public string CrewLeadId { get; set; }
		public string UserId { get; set; }
		public string UserName { get; set; }
		public int ClientId { get; set; }
		public string ClientName { get; set; }
		public SignoutTypes SignoutType { get; set; }
		public int ProductId { get; set; }
		public int HerbicideId { get; set; }
		public string HerbicideName { get; set; }
		public decimal Containers { get; set; }
		public decimal Litres { get; set; }
		public bool Archived { get; set; }
	}
}
