/*
 * Total litres for one herbicide, identified by id and name.
 */
namespace HelperLibrary.Models
{
	public class HerbicideSignoutSummaryModel
	{
		public int HerbicideId { get; set; }
		public string HerbicideName { get; set; }
		public decimal Litres { get; set; }
	}
}
