/*
 * Lets an admin edit one client, chosen by the route Id, and move tasks between the client's
 * default task list and the tasks not yet assigned to it. Initialization fetches the client and
 * its unassigned tasks. AddTask and RemoveTask move a task from one list to the other, sort the
 * receiving list by task name and clear the saved flag. SaveClient sends the whole model back,
 * then returns to the client list on success or shows an error message on failure.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using HelperLibrary;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using System.Linq;

namespace JalvoDor.Pages.Clients
{
    [Authorize(Roles = "Admin")]
    [Route("/editclients/{Id}")]
    public partial class EditClientRazor : ComponentBase
    {
        [Parameter]
        public string Id { get; set; }
        [Inject]
        private IWorkItemEndpoint WorkItemEndpoint { get; set; }
        [Inject]
        private IItemEndpoint ItemEndpoint { get; set; }
        [Inject]
        private NavigationManager NavManager { get; set; }
        private ClientModel model = new ClientModel();
        [Inject]
        private IClientEndpoint ClientEndpoint { get; set; }

        /// <summary>
        /// A non-numeric Id makes int.Parse throw. That exception, like any endpoint failure, is
        /// only written to the console, so the empty model and lists stay in place.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                model = await ClientEndpoint.GetClientNameById(int.Parse(Id));
                defaultWorkTasks = model.DefaultWorkTasks;
                unassignedWorkTasks = await ClientEndpoint.GetUnassignedWorkTasks(int.Parse(Id));
                backPage = Id;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        private async Task SaveClient()
        {
            // Cleared first so that an earlier failure message does not linger after a successful
            // retry.
            errorMessage = "";
            var result = await ClientEndpoint.EditClient(model);
            if (result)
            {
                NavManager.NavigateTo("/clientlist", false, false);
                saved = true;
            }
            else
            {
                errorMessage = "Your Client was not updated. Please try again. You may already have a client with that name";
            }
        }
        public string itemList = "";
        /// <summary>
        /// Starts true, turns false after any add or remove, and turns true again only when a save
        /// succeeds.
        /// </summary>
        public bool saved = true;
        private WorkTaskModel workTaskModel = new WorkTaskModel();
        private List<ClientWorkTaskModel> defaultWorkTasks = new List<ClientWorkTaskModel>();
        private List<WorkTaskModel> unassignedWorkTasks = new List<WorkTaskModel>();
        private List<WorkTaskItemModel> defaultWorkItems = new List<WorkTaskItemModel>();


        private void AddTask(WorkTaskModel task)
        {
            infoMessage = $"Adding {task.TaskName}";
            saved = false;
            unassignedWorkTasks.Remove(task);
            model.DefaultWorkTasks.Add(new ClientWorkTaskModel() { WorkTask = task, ClientId = model.Id });
            // OrderBy builds a new sorted list, so defaultWorkTasks is reassigned to point at that
            // list.
            model.DefaultWorkTasks = model.DefaultWorkTasks.OrderBy(x => x.WorkTask.TaskName).ToList();
            defaultWorkTasks = model.DefaultWorkTasks;
        }
        private void RemoveTask(ClientWorkTaskModel task)
        {
            infoMessage = $"Removing {task.WorkTask.TaskName}";
            saved = false;
          
                model.DefaultWorkTasks?.Remove(task);
            defaultWorkTasks.Remove(task);
            // The unassigned entry is a new WorkTaskModel built from the fields of the removed
            // link's task.
            unassignedWorkTasks.Add(new WorkTaskModel()
            {
                Id = task.WorkTask.Id,
                TaskName = task.WorkTask.TaskName,
                DefaultBillingUnit = task.WorkTask.DefaultBillingUnit,
                Archived = task.WorkTask.Archived,
                DefaultBillingType = task.WorkTask.DefaultBillingType,
                DefaultWorkItems = task.WorkTask.DefaultWorkItems
            });
            // Keeps the unassigned list sorted by task name, as AddTask does for the default list.
            unassignedWorkTasks = unassignedWorkTasks.OrderBy(x => x.TaskName).ToList();
        }
        public string backPage;
        
        string errorMessage;
        string infoMessage;
        private List<ItemModel> assignedItems;

    }
}
