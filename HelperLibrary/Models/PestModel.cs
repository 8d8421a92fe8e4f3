/*
 * A pest as an id and name, a simple lookup row.
 */
namespace HelperLibrary.Models
{
	public class PestModel
	{
		public int Id { get; set; }
		public string PestName { get; set; }
	}
}
