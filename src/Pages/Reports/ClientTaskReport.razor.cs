/*
 * A Blazor report page that lists a client's timesheet tasks and lets the user mark grouped
 * entries as invoiced. On start it loads the active clients. Choosing a client fetches that
 * client's dates, sets a default date range and loads the task rows. Changing either date reloads
 * the rows for the same client. Each load preselects rows not yet invoiced and rebuilds the
 * distinct task, block and role lists. Marking a group updates rows that share timesheet detail
 * ids and saves each row's status through the timesheet endpoint.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace JalvoDor.Pages.Reports
{
    [Route("/clienttaskreport")]
    public partial class ClientTaskReport : ComponentBase
    {

        [Inject] private IReportEndpoint ReportEndpoint { get; set; }
        [Inject] private ITimesheetEndpoint TimesheetEndpoint { get; set; }
        private List<PayPeriodModel> payPeriods = new();
        private string selectedPayPeriodId = "0";
        private List<ClientModel> activeClients = new();
        private ClientTaskReportModel clientTaskReport = new();        
        private List<ClientTaskReportModel> ClientTaskList;
        private List<ClientTaskReportModel> DistinctClientList = new();
        private List<ClientTaskReportModel> DistinctTaskList = new();
        private List<ClientTaskReportModel> DistinctBlockList = new();
        private List<ClientTaskReportModel> DistinctRoleList = new();
        /// <summary>
        /// The date handlers each set one bound and reuse the other from these fields, so
        /// ChangeClient fills both before a date change is made.
        /// </summary>
        private DateTime startDateFilter = new DateTime();
        private DateTime endDateFilter = new DateTime();
        /// <summary>
        /// These hold the earliest and latest dates returned for the chosen client and are set only
        /// in ChangeClient.
        /// </summary>
        private DateTime minDate = new DateTime();
        private DateTime maxDate = new DateTime();
        /// <summary>
        /// This flag is false while clients or client dates are being fetched and true once they
        /// have arrived.
        /// </summary>
        private bool isLoaded = false;
        public int selectedClientId = 0;

        protected override async Task OnInitializedAsync()
        {
            isLoaded = false;
            activeClients = await ReportEndpoint.GetActiveClients();
            isLoaded = true;
        }

        private async Task ChangeStartDate(DateTime startDate)
        {
            startDateFilter = startDate;
            DateTime endDate = endDateFilter;

            ClientTaskList = await ReportEndpoint.GetClientTaskList(selectedClientId, startDate, endDate);

            // Rows that are not invoiced start selected, and invoiced rows start cleared.
            ClientTaskList?.ForEach(x => x.Selected = x.Invoiced ? false : true);

            if (ClientTaskList != null)
            {
                // Distinct with a comparer keeps the first row of each equal group, in list order,
                // so each list holds one row per task, block or role.
                DistinctTaskList = ClientTaskList.Distinct(new TaskComparer()).ToList();
                DistinctBlockList = ClientTaskList.Distinct(new TaskBlockComparer()).ToList();
                DistinctRoleList = ClientTaskList.Distinct(new TaskRoleComparer()).ToList();
            }
        }

        private async Task ChangeEndDate(DateTime endDate)
        {
            endDateFilter = endDate;
            DateTime startDate = startDateFilter;

            ClientTaskList = await ReportEndpoint.GetClientTaskList(selectedClientId, startDate, endDate);

            ClientTaskList?.ForEach(x => x.Selected = x.Invoiced ? false : true);

            if (ClientTaskList != null)
            {
                DistinctTaskList = ClientTaskList.Distinct(new TaskComparer()).ToList();
                DistinctBlockList = ClientTaskList.Distinct(new TaskBlockComparer()).ToList();
                DistinctRoleList = ClientTaskList.Distinct(new TaskRoleComparer()).ToList();
            }
        }

        private async Task ChangeClient(ChangeEventArgs e)
        {
            // The change event carries the chosen client id as text.
            selectedClientId = int.Parse(e.Value.ToString());           

            isLoaded = false;

            var dates = await ReportEndpoint.GetClientDates(selectedClientId);

            minDate = dates.Values.Min();
            // If the latest date falls in year Y, the default range runs from January 1 of Y to
            // that latest date.
            startDateFilter = new DateTime(dates.Values.Max().Year, 1, 1);
            endDateFilter = maxDate = dates.Values.Max();           

            // maxDate equals endDateFilter at this point, so this is the same range the date
            // handlers would use.
            ClientTaskList = await ReportEndpoint.GetClientTaskList(selectedClientId, startDateFilter, maxDate);

            ClientTaskList?.ForEach(x => x.Selected = x.Invoiced ? false : true);

            if (ClientTaskList != null)
            {
                DistinctTaskList = ClientTaskList.Distinct(new TaskComparer()).ToList();
                DistinctBlockList = ClientTaskList.Distinct(new TaskBlockComparer()).ToList();
                DistinctRoleList = ClientTaskList.Distinct(new TaskRoleComparer()).ToList();
            }

            isLoaded = true;
        }   
        
        private async Task SelectGroupedItems(ClientTaskReportModel item, bool b)
        {
            // A row joins the group when it shares any timesheet detail id with the item. For
            // example, with item ids {3,4}, a row with {4,7} matches and a row with {5} does not.
            List<ClientTaskReportModel> blockGroup = ClientTaskList.Where(
                x => item.TimesheetDetailIds.Any(y => x.TimesheetDetailIds.Contains(y))).ToList();

            foreach(var block in blockGroup)
            {
                block.Invoiced = b;
                block.Selected = !b;
                // Each row is saved with its own id list, one awaited call after another, and the
                // last argument is always true.
                await UpdateInvoicedStatus(block.TimesheetDetailIds, b, true);
            }
        }

        private async Task UpdateInvoicedStatus(List<int> timesheetDetailIds, bool b, bool invoice)
        {
            // This passes the ids and flags straight to the endpoint and returns when the update
            // call completes.
            await TimesheetEndpoint.UpdateTimesheetDetailStatus(timesheetDetailIds, b, invoice);            
        }
    }
}
