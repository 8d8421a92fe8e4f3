/*
 * Contract for reading clients, listing a client's unassigned work tasks and editing clients.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface IClientEndpoint
	{
		Task<List<ClientModel>> GetAll();
		Task<List<ClientModel>> GetActiveClients();
		Task<ClientModel> GetClientNameById(int id);
		Task<List<WorkTaskModel>> GetUnassignedWorkTasks(int clientId);
		Task<bool> EditClient(ClientModel client);
	}
}
