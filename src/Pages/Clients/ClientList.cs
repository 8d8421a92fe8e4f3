/*
 * Loads every client through the injected client endpoint when this admin-only page initializes,
 * and keeps them in a list for rendering.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace JalvoDor.Pages.Clients
{
    [Authorize(Roles = "Admin")]
    [Route("/clientlist")]
    public partial class ClientList : ComponentBase
    {
        /// <summary>
        /// Stays null until the endpoint call returns.
        /// </summary>
        private List<ClientModel> clients;
        [Inject]
        private IClientEndpoint ClientEndPoint { get; set; }
        protected override async Task OnInitializedAsync()
        {
            clients = await ClientEndPoint.GetAll();
        }
    }
}
