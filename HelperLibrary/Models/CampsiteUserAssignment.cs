/*
 * Links one user id to one campsite id; UserEndpoint.SaveCampsiteAssignment posts a list of these.
 */
namespace HelperLibrary.Models
{
	public class CampsiteUserAssignment
	{
		public string UserId { get; set; }
		public int CampsiteId { get; set; }
	}
}
