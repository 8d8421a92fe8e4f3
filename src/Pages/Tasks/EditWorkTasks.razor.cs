/*
 * Admin-only Blazor page logic for editing one work task. On load it fetches the task, the billing
 * units and the work items not yet assigned to it. The user then moves work items between the
 * task's default list and the unassigned list, and both lists are re-sorted by work item Id after
 * each move. Saving copies the chosen billing ids into the model, sends it to the endpoint and
 * navigates away on success.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace JalvoDor.Pages.Tasks
{
    [Authorize(Roles = "Admin")]
    [Route("/editworktask/{Id}/{backpage?}")] 
    public partial class EditWorkTasks
    {
        private WorkTaskModel model = new WorkTaskModel();
        private List<BillingUnit> BillingUnits = new List<BillingUnit>();
        private List<BillingType> BillingTypes = new List<BillingType>();    
        [Parameter]
        public string Id { get; set; }
        [Parameter]
        public string backPage { get; set; }

        /// <summary>
        /// Dropdown selections are held as strings and turned back into ints with int.Parse in
        /// SaveWorkTask.
        /// </summary>
        public string defaultBillingUnitId { get; set; }
        public string defaultBillingTypeId { get; set; }
        [Inject]
        private NavigationManager NavManager { get; set; }
        [Inject]
        private IWorkTaskEndpoint WorkTaskEndpoint { get; set; }       
        private List<WorkTaskItemModel> defaultWorkItems = new List<WorkTaskItemModel>();
        private List<WorkItemModel> unassignedWorkItems = new List<WorkItemModel>();
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // A non-numeric Id throws here; the catch below then skips every remaining load
                // step.
                model = await WorkTaskEndpoint.GetWorkTaskByID(int.Parse(Id));
                BillingUnits = await WorkTaskEndpoint.GetBillingUnits();
                // Billing types are built here in code rather than fetched from the endpoint.
                BillingTypes.Add(new BillingType { Id = 1, Name = "Co-Op" });
                BillingTypes.Add(new BillingType { Id = 2, Name = "Individual" });
                // A task with no default billing unit preselects "1".
                defaultBillingUnitId = model.DefaultBillingUnit == null ? "1" : model.DefaultBillingUnit.Id.ToString();
                defaultBillingTypeId = model.DefaultBillingType == null ? "1" : model.DefaultBillingType.Id.ToString();
                unassignedWorkItems = await WorkTaskEndpoint.GetUnassignedWorkItems(int.Parse(Id));
            }
            catch(Exception ex)
            {
                // Failures are only written to the console, and the page renders with whatever
                // loaded before the error.
                Console.WriteLine(ex.Message);
            }
        }
        private async Task SaveWorkTask()
        {
            errorMessage = "";
            // Only the Id of the existing billing unit and billing type objects is overwritten, so
            // both objects must be present on the model.
            model.DefaultBillingUnit.Id = int.Parse(defaultBillingUnitId);
            model.DefaultBillingType.Id = int.Parse(defaultBillingTypeId);
            bool result = await WorkTaskEndpoint.EditWorkTask(model);
            if (result)
            {
                // With a backPage value, for example "5", navigation goes to editclients/5;
                // otherwise it goes to the task list.
                if(backPage != null)
                {
                    NavManager.NavigateTo($"editclients/{backPage}");
                }
                else
                {
                    NavManager.NavigateTo($"/worktasks");
                }
            }
            else
            {
                errorMessage = "Your Task was not updated. Please try again. You may already have a task with that name.";
            }
        }
        private string errorMessage;
        private string infoMessage;
        private void AddWorkItem(WorkItemModel workItem)
        {
            infoMessage = $"Adding {workItem.Project}";
            unassignedWorkItems.Remove(workItem);
            model.DefaultWorkItems.Add(new WorkTaskItemModel { WorkItem = workItem, WorkTaskId = model.Id });
            // Re-sorting keeps the display in Id order: adding Id 1 to [3] gives [1, 3].
            model.DefaultWorkItems = model.DefaultWorkItems.OrderBy(x => x.WorkItem.Id).ToList();
        }
        private void RemoveWorkItem(WorkTaskItemModel workItem)
        {
            infoMessage = $"Removing {workItem.WorkItem.Project}";
            model.DefaultWorkItems?.Remove(workItem);
            // A new WorkItemModel copying Id, Project and Archived is added back instead of the
            // task item's own WorkItem.
            unassignedWorkItems.Add(new WorkItemModel { Id = workItem.WorkItem.Id, Project = workItem.WorkItem.Project, Archived = workItem.WorkItem.Archived });
            unassignedWorkItems = unassignedWorkItems.OrderBy(x => x.Id).ToList();
        }
    }
}
