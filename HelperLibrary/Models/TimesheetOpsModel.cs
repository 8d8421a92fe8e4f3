/*
 * Wraps a single OpsRecordModel reference, null until set.
 */
namespace HelperLibrary.Models
{
	public class TimesheetOpsModel
	{
		public OpsRecordModel OpsRecord { get; set; }
	}
}
