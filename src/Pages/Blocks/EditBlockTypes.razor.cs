/*
 * Blazor page code-behind, open only to Lead and Admin roles, for editing the block type named by
 * the route Id. OnInitializedAsync loads the block type and the client list and totals hectares
 * over its assigned blocks. SaveBlockType checks that a client is chosen, sends the model, and
 * returns to the block type list on success. ChangeFilter keeps filterStatus in step with checkbox
 * changes.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using JalvoDor.Services;

namespace JalvoDor.Pages.Blocks
{
    [Authorize(Roles = "Lead, Admin")]
    [Route("/editblocktypes/{Id}")]

    public partial class EditBlockTypes
    {
        [Inject]
        private MessageService MessageService { get; set; }
        [Inject]
        private NavigationManager NavManager { get; set; }
        [Inject]
        private IClientEndpoint ClientEndpoint { get; set; }
        [Inject]
        private IBlockTypeEndpoint BlockTypeEndpoint { get; set; }

        [Parameter]
        public string Id { get; set; }
        /// <summary>
        /// Starts with all four status values, so every status is shown until a checkbox clears
        /// one.
        /// </summary>
        private List<int> filterStatus = new List<int> { 0, 1, 2, 3 };
        private BlockTypeModel model = new();
        private List<BlockModel> assignedBlocks = new();
        public List<ClientModel> ClientList = new();
        private decimal initialHa;
        private decimal remainingHa;
        private string errorMessage;
        private string infoMessage;

        protected override async Task OnInitializedAsync()

        {
            try
            {
                // A non-numeric Id makes int.Parse throw. The catch only logs it, so the model and
                // totals keep their defaults.
                model = await BlockTypeEndpoint.GetBlockTypeById(int.Parse(Id));
                ClientList = await ClientEndpoint.GetAll();
                // Archived blocks are left out of the total. For example, blocks of 2.5 and 1.5 ha
                // plus an archived 3 ha block give 4.0.
                initialHa = model.AssignedBlocks.Where(x => x.Archived == false).Sum(x => x.BlockHa);
                remainingHa = model.AssignedBlocks.Where(x => x.Archived == false).Sum(x => x.RemainingHa);

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        
        private async Task SaveBlockType()
        {
            MessageService.InfoMessage = "";
            MessageService.ErrorMessage = "";
            errorMessage = "";
            // A ClientId of 0 means no client is picked, so nothing is sent.
            if (model.ClientId == 0)
            {
                errorMessage = "Select Client.";
            }
            else
            {
                bool result = await BlockTypeEndpoint.EditBlockType(model);
                if (result)
                {
                    NavManager.NavigateTo("blocktypes", false, false);
                }
                else
                {
                    // A false result keeps the user on the page with the model unchanged.
                    errorMessage = "Your Worksite Type was not updated. Please try again. You may already have a worksite type with that name and client";
                }
            }

        }

        private void ChangeFilter(int filterValue, ChangeEventArgs checkedValue)
        {
            // The checkbox value is compared as the text that bool.ToString gives. The Contains
            // checks stop duplicate adds and removals of values that are absent.
            string value = checkedValue.Value.ToString();
            if (value == "True" && !filterStatus.Contains(filterValue))
            {
                filterStatus.Add(filterValue);
            }
            if (value == "False" && filterStatus.Contains(filterValue))
            {
                filterStatus.Remove(filterValue);
            }
        }

    }
}
