/*
 * Links one pest to an ops record by OpsRecordId.
 */
namespace HelperLibrary.Models
{
	public class OpsPestModel
	{
		public PestModel Pest { get; set; }
		public int OpsRecordId { get; set; }
	}
}
