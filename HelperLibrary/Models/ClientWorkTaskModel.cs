/*
 * Links a full WorkTaskModel to a client by ClientId, with its own Id.
 */
namespace HelperLibrary.Models
{
	public class ClientWorkTaskModel
	{
		public WorkTaskModel WorkTask { get; set; }
		public int ClientId { get; set; }
		public int Id { get; set; }
	}
}
