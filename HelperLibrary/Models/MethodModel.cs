/*
 * An id and method name pair, a simple lookup row.
 */
namespace HelperLibrary.Models
{
	public class MethodModel
	{
		public int Id { get; set; }
		public string MethodName { get; set; }
	}
}
