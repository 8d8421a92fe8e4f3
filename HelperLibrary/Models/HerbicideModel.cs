/*
 * A herbicide as an id and product name, a simple lookup row.
 */
namespace HelperLibrary.Models
{
	public class HerbicideModel
	{
		public int Id { get; set; }
		public string Product { get; set; }
	}
}
