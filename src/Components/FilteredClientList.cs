/*
 * Renders option elements for the active clients that appear in at least one timesheet detail
 * passing the current filters. Clients come from the cache on TimesheetDetailService, which is
 * filled through the client endpoint on first use. The filters are read at render time, so new
 * parameter values change the options on the next render.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using JalvoDor.Services;

namespace JalvoDor.Components
{
    public class FilteredClientList : ComponentBase
    {
        [Inject]
        private TimesheetDetailService TimesheetDetailService { get; set; }
        [Inject]
        private ITimesheetEndpoint TimesheetEndpoint { get; set; }
        [Inject]
        private IClientEndpoint ClientEndpoint { get; set; }

        public List<ClientModel> clientList = new List<ClientModel>();

        [Parameter]
        public TimesheetModel Timesheet { get; set; }

        [Parameter]
        public DateTime dateFilter { get; set; }

        [Parameter]
        public int clientFilter { get; set; }
        [Parameter]
        public int taskFilter { get; set; }
        [Parameter]
        public int blockFilter { get; set; }

        [Parameter]
        public string nameFilter { get; set; }

        private List<TimesheetDetailModel> filteredDetailList
        {
            get
            {
                List<TimesheetDetailModel> retList = new List<TimesheetDetailModel>();

                // A filter is skipped when it holds its sentinel: zero for the id filters, "0" for
                // the name and the value parsed from "1/1/2000" for the date. Dates are compared
                // after a short-date-string round trip, so a detail at 3pm matches a filter at
                // midnight that day.
                retList = Timesheet.TimesheetDetails.Where(x =>
                    (DateTime.Parse(x.Date.ToShortDateString()) == dateFilter || dateFilter == DateTime.Parse("1/1/2000"))
                    && (x.Client == clientFilter || clientFilter == 0)
                    && (x.WorkTask == taskFilter || taskFilter == 0)
                    && (x.Worksite == blockFilter || blockFilter == 0)
                    && (x.CrewMember == nameFilter || nameFilter == "0")
                    ).ToList();

                return retList;

            }
        }


        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // filteredDetailList is a computed property, so the filter runs again for each client
            // checked here.
            foreach (var item in clientList.Where(x => filteredDetailList.Select(y => y.Client).Contains(x.Id)))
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
                // The first fetch fills the shared cache; on failure the message is logged and
                // clientList stays empty.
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
