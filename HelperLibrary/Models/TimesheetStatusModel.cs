/*
 * A status held only as its integer Id; TimesheetModel starts each one at 0.
 */
namespace HelperLibrary.Models
{
	public class TimesheetStatusModel
	{
		public int Id { get; set; }
	}
}
