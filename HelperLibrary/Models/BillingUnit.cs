/*
 * Id and name pair for one billing unit; WorkTaskEndpoint.GetBillingUnits returns a list of these.
 */
namespace HelperLibrary.Models
{
	public class BillingUnit
	{
		public int Id { get; set; }
		public string Name { get; set; }
	}
}
