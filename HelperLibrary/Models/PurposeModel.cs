/*
 * A purpose as an id and name, a simple lookup row.
 */
namespace HelperLibrary.Models
{
	public class PurposeModel
	{
		public int Id { get; set; }
		public string PurposeName { get; set; }
	}
}
