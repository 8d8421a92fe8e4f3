/*
 * A client with its default work tasks, an empty list until filled.
 */
namespace HelperLibrary.Models
{
	public class ClientModel
	{
		public int Id { get; set; }
		public string ClientName { get; set; }
		public bool Archived { get; set; }
		public List<ClientWorkTaskModel> DefaultWorkTasks { get; set; } = new();
	}
}
