/*
 * Renders active work tasks as option elements, with Id as the value and TaskName as the text, for
 * placing inside a select. On initialization the list is fetched through the endpoint only when
 * the shared service's list is null, then reused, so later instances skip the call.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace JalvoDor.Components
{
    public class AllWorkTasks : ComponentBase
    {
        [Inject]
        private TimesheetDetailService TimesheetDetailService { get; set; }
        [Inject]
        private IWorkTaskEndpoint WorkTaskEndpoint { get; set; }
        public List<WorkTaskModel> allWorkTasks = new List<WorkTaskModel>();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Before initialization finishes the list is empty and nothing renders; the component
            // re-renders once OnInitializedAsync completes.
            foreach (WorkTaskModel workTask in allWorkTasks)
            {
                builder.OpenElement(0, "option");
                builder.AddAttribute(1, "value", workTask.Id);
                builder.AddContent(2, workTask.TaskName);
                builder.CloseElement();
            }
        }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                if (TimesheetDetailService.allWorkTasks == null)
                {
                    TimesheetDetailService.allWorkTasks = await WorkTaskEndpoint.GetActive();
                }
                allWorkTasks = TimesheetDetailService.allWorkTasks;
            }
            catch (Exception ex)
            {
                // If the fetch throws, only the message is logged and allWorkTasks keeps its empty
                // list.
                Console.WriteLine(ex.Message);
            }
        }
    }
}
