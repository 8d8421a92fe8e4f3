/*
 * Id and name pair for one billing type, a simple lookup row.
 */
namespace HelperLibrary.Models
{
	public class BillingType
	{
		public int Id { get; set; }
		public string Name { get; set; }
	}
}
