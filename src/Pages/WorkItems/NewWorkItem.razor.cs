/*
 * Blazor page, limited to the Lead and Admin roles, that loads the client list when it opens and
 * then submits a new work item built from the bound model. On success it sends the user to the
 * work item list; otherwise it shows an error message.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace JalvoDor.Pages.WorkItems
{
    [Authorize(Roles = "Lead, Admin")]
    [Route("/newworkitem")]
    public partial class NewWorkItem
    {
        [Inject] private NavigationManager NavManager { get; set; }
        [Inject] private IClientEndpoint ClientEndpoint { get; set; }
        [Inject] private IWorkItemEndpoint WorkItemEndpoint { get; set; }

        /// <summary>
        /// Form model; its ClientId stays 0 until a client is chosen, which CreateWorkItem checks.
        /// </summary>
        private WorkItemModel model = new WorkItemModel();

        private string errorMessage;
        private string successMessage;

        public List<ClientModel> ClientList = new List<ClientModel>();
        private string ClientId { get; set; }

        protected override async Task OnInitializedAsync()
        {
            try
            {

                // If the call throws, ClientList keeps its empty initial list and the error is
                // only written to the console.
                ClientList = await ClientEndpoint.GetAll();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private async Task CreateWorkItem()
        {
            // Both messages are cleared so text from an earlier attempt does not remain.
            errorMessage = "";
            successMessage = "";

            try
            {
                // A ClientId of 0 means no client is selected, so nothing is sent.
                if (model.ClientId == 0)
                {
                    errorMessage = "Select Client.";
                }
                else
                {
                    bool result = await WorkItemEndpoint.CreateWorkItem(model);
                    if (result)
                    {
                        successMessage = "Your new work item was created.";
                        NavManager.NavigateTo("/workitemlist");
                    }
                    else
                    {
                        errorMessage = "Your work item was not created. Please try again. You may already have a work item with that name.";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown while creating is shown to the user as the error message.
                errorMessage = ex.Message;
            }
        }
    }
}
