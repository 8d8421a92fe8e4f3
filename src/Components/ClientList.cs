/*
 * Renders option elements for the active clients, fetching them once through the client endpoint
 * and caching them on the shared TimesheetDetailService so later instances reuse that list.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using JalvoDor.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace JalvoDor.Components
{
    public class ClientList : ComponentBase
    {
        [Inject]
        private TimesheetDetailService TimesheetDetailService { get; set; }
        [Inject]
        private IClientEndpoint ClientEndpoint { get; set; }

        public List<ClientModel> clientList = new List<ClientModel>();


        /// <summary>
        /// Emits one option per client, with the client Id as value and its name as text; an empty
        /// list renders nothing.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            foreach (var item in clientList)
            {
                __builder.OpenElement(0, "option");
                __builder.AddAttribute(1, "value", item.Id);
                __builder.AddContent(2, item.ClientName);
                __builder.CloseElement();
            }
        }

        protected async override Task OnInitializedAsync()
        {
            try
            {
                // Only a component that finds the cache empty calls the endpoint; if the call
                // throws, the message is written to the console and clientList keeps its empty
                // initial list.
                if (TimesheetDetailService.ClientList == null)
                {
                    TimesheetDetailService.ClientList = await ClientEndpoint.GetActiveClients();
                }

                clientList = TimesheetDetailService.ClientList;

            }
            catch (Exception e)
            {

                Console.WriteLine(e.Message);
            }
        }
    }
}
