/*
 * Reads clients and their unassigned work tasks, and edits a client, through the shared helper.
 * The reads throw on refusal, and EditClient returns false.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class ClientEndpoint : IClientEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public ClientEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<List<ClientModel>> GetAll()
		{
			return _apiHelper.Get<List<ClientModel>>("api/Client/GetAll");
		}

		public Task<List<ClientModel>> GetActiveClients()
		{
			return _apiHelper.Get<List<ClientModel>>("api/Client/GetActiveClients");
		}

		public Task<ClientModel> GetClientNameById(int id)
		{
			return _apiHelper.Get<ClientModel>($"api/Client/GetClientNameById?id={id}");
		}

		public Task<List<WorkTaskModel>> GetUnassignedWorkTasks(int clientId)
		{
			return _apiHelper.Get<List<WorkTaskModel>>($"api/Client/GetUnassignedWorkTasks?clientId={clientId}");
		}

		public Task<bool> EditClient(ClientModel client)
		{
			// Any failure, from a refused edit to a lost connection, comes back as false.
			return _apiHelper.PostOrDefault<bool>("api/Client/EditClient", client);
		}
	}
}
