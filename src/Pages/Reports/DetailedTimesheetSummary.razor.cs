/*
 * Shows a paged, filterable list of timesheet details for a pay period, with summary totals,
 * record deletion and CSV export. Picking a pay period in ChangePayPeriod first fetches a summary
 * from the timesheet endpoint. ResetParameters then fills the five id filters from that summary,
 * and one page of timesheets is fetched. UpdateFilters and UpdateLists narrow or widen the
 * cascaded option lists (client, then task, work site, crew member, crew lead) as boxes are
 * ticked. Parameters is the shared state passed to every TimesheetEndpoint call, and
 * CreateReturnString packs it into the positional route segment that OnInitializedAsync reads
 * back, so the page can be reopened with the same filters.
 */
using Blazored.LocalStorage;
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.Expressions;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace JalvoDor.Pages.Reports
{
    [Route("/detailedtimesheetsummary/{*queryString}")]
    public partial class DetailedTimesheetSummary
    {
        [Inject] private NavigationManager NavManager { get; set; }
        [Inject] private IReportEndpoint ReportEndpoint { get; set; }
        [Inject] private IItemEndpoint ItemEndpoint { get; set; }
        [Inject] private ITimesheetEndpoint TimesheetEndpoint { get; set; }
        [Inject] private ICrewListEndpoint CrewListEndpoint { get; set; }
        [Inject] private IUserEndpoint UserEndpoint { get; set; }
        [Inject] private IBlockEndpoint BlockEndpoint { get; set; }
        [Inject] private IBlockTypeEndpoint BlockTypeEndpoint { get; set; }
        [Inject] private IVehicleEndpoint VehicleEndpoint { get; set; }
        [Inject] private IWorkTaskEndpoint WorkTaskEndpoint { get; set; }
        [Inject] private IClientEndpoint ClientEndpoint { get; set; }
        [Inject] private IJSRuntime JSRuntime { get; set; }
        /// <summary>
        /// Awaited once in OnInitializedAsync to read the signed-in user's NameIdentifier and Name
        /// claims.
        /// </summary>
        [CascadingParameter] public Task<AuthenticationState> AuthState { get; set; }
        /// <summary>
        /// Catch-all route segment holding ten '&amp;'-separated values in the order
        /// CreateReturnString writes them. ChangePayPeriod sets it to null after its first use, so
        /// later period changes start from fresh filters.
        /// </summary>
        [Parameter] public string? queryString { get; set; }

        public TimesheetModel Timesheet = new();
        /// <summary>
        /// Sent with every fetch: dates, the five id filter lists and the page number. An empty id
        /// list is filled by ResetParameters with every id from the summary, so empty stands for
        /// "everything".
        /// </summary>
        public TimesheetDetailParameters Parameters = new();
        /// <summary>
        /// Totals plus id-to-name lookup lists for the current filters. It is replaced on each
        /// period or parameter change, and every client, task, block, crew, lead, vehicle and item
        /// name shown or exported is resolved through it.
        /// </summary>
        public TimesheetSummaryModel TimesheetSummary = new();
        /// <summary>
        /// Holds only the page last fetched. OpenDialog and OnDialogClose search it, so only
        /// records on the visible page can be deleted.
        /// </summary>
        private List<TimesheetDetailParameters> TimesheetList = new();
        private List<TimesheetDetailModel> TimesheetDetails = new();
        /// <summary>
        /// Collects the Detail of each entry fetched by ChangePayPeriod. OnDialogClose removes
        /// deleted details from it.
        /// </summary>
        private List<TimesheetDetailModel> AllDetails = new();

        private string? selectedPayPeriodId;
        private string? userName;
        private bool isAuthenticated = false;
        public string? userId;
        private List<PayPeriodModel> payPeriods = new();
        private DateTime startDateFilter;
        private DateTime endDateFilter;
        private int clientFilter;
        private int taskFilter;
        private int blockFilter;
        private string nameFilter;
        private string crewLeadFilter;
        private bool showFilters = false;
        private bool loaded = false;
        private bool listLoaded = false;
        /// <summary>
        /// Derived from TimesheetSummary.CountRecords and PageSize after each load. ExportCsv
        /// fetches pages 1 through this value when it exceeds 1.
        /// </summary>
        private int pageCount;
        /// <summary>
        /// The 1-based index of the first record on the current page, e.g. page 3 with page size 20
        /// gives 3*20+1-20 = 41.
        /// </summary>
        private int countPages = 1;
        /// <summary>
        /// Span of the selected period, or of all periods for "all". ResetFilters copies these into
        /// Parameters.
        /// </summary>
        private DateTime payPeriodStartDate;
        private DateTime payPeriodEndDate;
        private string errorMessage;
        private string infoMessage;
        private string successMessage;
        private bool DialogIsOpen = false;
        public int detailId;
        private string message;
        private List<BlockModel> dailyHaList = new();
        /// <summary>
        /// Looked up by DetailLabel when a detail's crew member id has no name in the summary's
        /// crew list.
        /// </summary>
        public List<UserModel> removedUsers = new();
        private bool loadingCSV = false;
        private string clientSearch = "";
        private string taskSearch = "";
        private string blockSearch = "";
        private string crewSearch = "";
        private string leadSearch = "";
        /// <summary>
        /// Option lists offered for each filter. They are rebuilt by ResetParameters, UpdateFilters
        /// and UpdateLists from the summary, and emptied by ResetFilters.
        /// </summary>
        private Dictionary<int, string> filteredClients = new();
        private Dictionary<int, string> filteredTasks = new();
        private Dictionary<int, string> filteredBlocks = new();
        private Dictionary<string, string> filteredCrew = new();
        private Dictionary<string, string> filteredLeads = new();

        /// <summary>
        /// Read-only views of the current summary, so they change whenever TimesheetSummary is
        /// replaced.
        /// </summary>
        private int countDays => TimesheetSummary.CountDates;
        private int countClients => TimesheetSummary.CountClients;
        private int countTasks => TimesheetSummary.CountTasks;
        private int countWorksites => TimesheetSummary.CountBlocks;
        private int countCrew => TimesheetSummary.CountCrew;
        private int countLeads => TimesheetSummary.CountLeads;

        private decimal sumHours => TimesheetSummary.SumHours;
        /// <summary>
        /// Hectares are rounded to two decimals for display. The two price totals are formatted as
        /// currency in the current culture.
        /// </summary>
        private decimal sumHa => decimal.Round(TimesheetSummary.SumHa, 2);
        private string sumHaPrice => TimesheetSummary.SumHaPrice.ToString("C", CultureInfo.CurrentCulture);
        private int countItems => TimesheetSummary.SumItems;
        private string sumItemPrice => TimesheetSummary.SumItemPrice.ToString("C", CultureInfo.CurrentCulture);
        private decimal sumVehicleDays => TimesheetSummary.SumTruckDays;
        private decimal sumKm => TimesheetSummary.SumKm;
        private decimal sumRental => TimesheetSummary.SumRental;
        private decimal sumOps => TimesheetSummary.SumOps;

        public List<CrewMemberModel> CrewList { get; set; }

        #region Filter Bools
        /// <summary>
        /// True when the id list is empty or holds as many ids as the summary offers; both cases
        /// mean every option is in effect. UpdateLists reads these flags to decide whether to
        /// restore downstream options.
        /// </summary>
        private bool selectAllClients 
        {
            get
            {
                return (Parameters.ClientId.Count() == TimesheetSummary.ClientList.Count() || Parameters.ClientId.Count() == 0)
                    ? true
                    : false;
            }
        }

        private bool selectAllTasks
        {
            get
            {
                return (Parameters.WorkTaskId.Count() == TimesheetSummary.TaskList.Count() || Parameters.WorkTaskId.Count() == 0)
                    ? true
                    : false;
            }
        }

        private bool selectAllBlocks
        {
            get
            {
                return (Parameters.WorkSiteId.Count() == TimesheetSummary.BlockList.Count() || Parameters.WorkSiteId.Count() == 0)
                    ? true
                    : false;
            }
        }

        private bool selectAllCrew
        {
            get
            {
                return (Parameters.CrewMemberId.Count() == TimesheetSummary.CrewMemberList.Count() || Parameters.CrewMemberId.Count() == 0)
                    ? true
                    : false;
            }
        }

        private bool selectAllLeads
        {
            get
            {
                return (Parameters.CrewLeadId.Count() == TimesheetSummary.LeadList.Count() || Parameters.CrewLeadId.Count() == 0)
                    ? true
                    : false;
            }
        }
        #endregion Filter Bools

        /// <summary>
        /// Loads all pay periods and reads the user's claims. It then either restores state from
        /// queryString or starts with no period selected ("0") and empty parameters.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            payPeriods = await TimesheetEndpoint.GetAllPayPeriods();

            var authState = await AuthState;

            if (authState.User.Identity.IsAuthenticated)
            {
                isAuthenticated = true;

                userId = authState.User.FindFirst(c => c.Type == System.Security.Claims.ClaimTypes.NameIdentifier).Value;
                userName = authState.User.FindFirst(c => c.Type == System.Security.Claims.ClaimTypes.Name).Value;


            }


            // A null queryString gives an empty array and takes the else branch. Positions: 0
            // period id, 1 and 2 start and end dates, 3 to 7 comma-separated id lists, 8 page
            // number, 9 showFilters.
            var paramArray = queryString?.Split('&') ?? new string[] { };
            if(paramArray.Length > 0)
            {
                selectedPayPeriodId = paramArray[0];
                Parameters.StartDate = DateTime.Parse(paramArray[1]);
                Parameters.EndDate = DateTime.Parse(paramArray[2]);
                Parameters.ClientId = new List<int>();
                // An empty segment, as CreateReturnString writes for an empty list, becomes an
                // empty list because of RemoveEmptyEntries.
                var clientstring = paramArray[3].Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
                clientstring.ForEach(x => Parameters.ClientId.Add(int.Parse(x)));
                Parameters.WorkTaskId = new List<int>();
                var worktaskstring = paramArray[4].Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
                worktaskstring.ForEach(x => Parameters.WorkTaskId.Add(int.Parse(x)));
                Parameters.WorkSiteId = new List<int>();
                var worksitestring = paramArray[5].Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
                worksitestring.ForEach(x => Parameters.WorkSiteId.Add(int.Parse(x)));
                Parameters.CrewMemberId = paramArray[6].Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
                Parameters.CrewLeadId = paramArray[7].Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
                Parameters.PageNumber = int.Parse(paramArray[8]);
                showFilters = bool.Parse(paramArray[9]);
                // Restores the first-record index of the restored page, matching the formula used
                // for countPages elsewhere.
                countPages = (Parameters.PageNumber * Parameters.PageSize) + 1 - Parameters.PageSize;

                // Loads the restored period as if it had been picked. queryString is still set at
                // this point, so ChangePayPeriod keeps the restored Parameters instead of
                // resetting them.
                ChangeEventArgs e = new ChangeEventArgs();
                e.Value = selectedPayPeriodId;

                await ChangePayPeriod(e);
            }
            else
            {
                selectedPayPeriodId = "0";
                Parameters = new TimesheetDetailParameters();
            }
            // Computed after both branches so a fresh start also has a value. With period "0" the
            // summary is still the empty one created with the field.
            pageCount = (int)Decimal.Ceiling(TimesheetSummary.CountRecords / Parameters.PageSize) + 1;
        }

        /// <summary>
        /// Handles a change of the pay-period selector. "0" clears the details and loads nothing,
        /// "all" spans every pay period, and any other value is parsed as a period id.
        /// </summary>
        private async Task ChangePayPeriod(ChangeEventArgs e)
        {
            loaded = false;
            // Only a change made with no pending queryString resets filters and paging.
            // ResetFilters runs before the new period's dates are set, so it copies the previous
            // dates, which are overwritten a few lines below.
            if (queryString == null)
            {
                Parameters = new TimesheetDetailParameters();
                countPages = 1;
                ResetFilters();
            }
            AllDetails = new List<TimesheetDetailModel>();
            selectedPayPeriodId = e.Value.ToString();

            if (e.Value.ToString() != "0")
            {
                if (e.Value.ToString() == "all")
                {
                    // "all" takes the earliest start and the latest end across every loaded pay
                    // period.
                    payPeriodStartDate = payPeriods.Select(x => x.StartDate).Min();
                    payPeriodEndDate = payPeriods.Select(x => x.EndDate).Max();
                }
                else
                {
                    // The selector value is parsed as an int and matched against
                    // PayPeriodModel.Id.
                    payPeriodStartDate = payPeriods.Where(x => x.Id == int.Parse(selectedPayPeriodId)).FirstOrDefault().StartDate;
                    payPeriodEndDate = payPeriods.Where(x => x.Id == int.Parse(selectedPayPeriodId)).FirstOrDefault().EndDate;
                }

                Parameters.StartDate = payPeriodStartDate;
                Parameters.EndDate = payPeriodEndDate;
 

                // The order matters. The summary is fetched first, with only dates set when
                // filters were reset. ResetParameters then reads the summary's lists to fill the
                // empty filters. The page fetch that follows uses those filled lists.
                TimesheetSummary = await TimesheetEndpoint.GetTimesheetSummary(Parameters);
                ResetParameters();
                TimesheetList = await TimesheetEndpoint.GetAllTimesheets(Parameters);

                // Keeps every fetched entry's Detail in AllDetails for this period.
                foreach (var Timesheet in TimesheetList)
                {
                    AllDetails.Add(Timesheet.Detail);
                }

                pageCount = (int)Decimal.Ceiling(TimesheetSummary.CountRecords / Parameters.PageSize) + 1;      



            }
            // Both flags are set even for "0", so the page stops showing a loading state with no
            // data.
            loaded = true;
            listLoaded = true;
            // Clearing queryString means the next ChangePayPeriod call resets filters instead of
            // reusing restored ones.
            queryString = null;
        }

        /// <summary>
        /// Turns a record index into a page number (ceiling of i / PageSize, plus one) and fetches
        /// that page into TimesheetList. The summary and pageCount are left as they were.
        /// </summary>
        private async Task ChangePages(int i)
        {
            Parameters.PageNumber = (int)Decimal.Ceiling(i / Parameters.PageSize) + 1;
            TimesheetList = await TimesheetEndpoint.GetAllTimesheets(Parameters);
        }

        /// <summary>
        /// Applies edited filters: returns to page 1, refetches the summary and then the first
        /// page, and recomputes pageCount. listLoaded is false while both requests run, and
        /// StateHasChanged asks Blazor to re-render with the new data.
        /// </summary>
        private async Task ChangeParameters()
        {
            countPages = 1;
            Parameters.PageNumber = 1;
            listLoaded = false;
            TimesheetSummary = await TimesheetEndpoint.GetTimesheetSummary(Parameters);
            TimesheetList = await TimesheetEndpoint.GetAllTimesheets(Parameters);
            listLoaded = true;
            pageCount = (int)Decimal.Ceiling(TimesheetSummary.CountRecords / Parameters.PageSize) + 1;

            StateHasChanged();
        }

        /// <summary>
        /// Makes each id filter concrete against the current summary and rebuilds the matching
        /// option list. It then calls UpdateFilters to cascade the narrower lists.
        /// </summary>
        private void ResetParameters()
        {
            // An empty list means all clients, so every summary key is added to both Parameters
            // and filteredClients. Dictionary.Add throws on a duplicate key, so this relies on
            // filteredClients having been emptied, as ResetFilters does.
            if (Parameters.ClientId.Count() == 0)
            {
                foreach(var client in TimesheetSummary.ClientList) 
                {
                    Parameters.ClientId.Add(client.Key);
                    filteredClients.Add(client.Key, client.Value);
                }
            }
            else
            {
                // With ids already chosen (for example, restored from the route), the option list
                // holds only those ids, looked up by key in the summary.
                filteredClients = new();
                foreach(var clientId in Parameters.ClientId)
                {
                    var client = TimesheetSummary.ClientList.Where(x => x.Key == clientId).FirstOrDefault();
                    filteredClients.Add(client.Key, client.Value);
                }
            }
            if (Parameters.WorkTaskId.Count() == 0)
            {
                foreach(var task in TimesheetSummary.TaskList) 
                {
                    Parameters.WorkTaskId.Add(task.Key);
                    filteredTasks.Add(task.Key, task.Value);
                }
            }
            else
            {
                filteredTasks = new();
                foreach(var taskId in Parameters.WorkTaskId)
                {
                    var task = TimesheetSummary.TaskList.Where(x => x.Key == taskId).FirstOrDefault();
                    filteredTasks.Add(task.Key, task.Value);
                }
            }
            // The same all-or-chosen rule as for clients, applied to work sites.
            if (Parameters.WorkSiteId.Count() == 0) 
            {
                foreach(var block in TimesheetSummary.BlockList)
                {
                    Parameters.WorkSiteId.Add(block.Key);
                    filteredBlocks.Add(block.Key, block.Value);
                }
            }
            else
            {
                filteredBlocks = new();

                foreach (var blockId in Parameters.WorkSiteId)
                {
                    var block = TimesheetSummary.BlockList.Where(x => x.Key == blockId).FirstOrDefault();

                    // An id absent from the summary's block list yields the default pair with Key
                    // 0, which this check leaves out.
                    if(block.Key > 0)
                    {
                        filteredBlocks.Add(block.Key, block.Value);
                    }
                }
            }
            if (Parameters.CrewMemberId.Count() == 0)
            {
                foreach(var crew in TimesheetSummary.CrewMemberList) 
                {
                    Parameters.CrewMemberId.Add(crew.Key);
                    filteredCrew.Add(crew.Key, crew.Value);
                }
            }
            else
            {
                filteredCrew = new();

                foreach (var crewId in Parameters.CrewMemberId)
                {
                    var crew = TimesheetSummary.CrewMemberList.Where(x => x.Key == crewId).FirstOrDefault();

                    // A crew id missing from the summary yields the default pair with a null Key,
                    // which is skipped here. The lead branch below does the same.
                    if (crew.Key != null) filteredCrew.Add(crew.Key, crew.Value);
                }
            }
            if (Parameters.CrewLeadId.Count() == 0)
            {
                foreach(var lead in TimesheetSummary.LeadList)
                {
                    Parameters.CrewLeadId.Add(lead.Key);
                    filteredLeads.Add(lead.Key, lead.Value);
                }
            }
            else
            {
                filteredLeads = new();
                foreach (var leadId in Parameters.CrewLeadId)
                {
                    var lead = TimesheetSummary.LeadList.Where(x => x.Key == leadId).FirstOrDefault();

                    if (lead.Key != null) filteredLeads.Add(lead.Key, lead.Value);
                }
            }

            // These arguments match no id branch in UpdateFilters. clientId and worktaskid are 0,
            // which fails "> 0". worksiteid is -1, because 0 passes ">= 0" there. Both strings are
            // null. So only the cascaded option lists are rebuilt.
            ChangeEventArgs e = new();
            e.Value = "False";
            UpdateFilters(null, null, 0, 0, -1, null, null, e);
        }

        /// <summary>
        /// Exports every record matching Parameters as a CSV file. Each detail is expanded into
        /// rows per vehicle and per item, the rows are written to a local file, and the file's text
        /// is passed to JavaScript. loadingCSV is true while this runs.
        /// </summary>
        public async Task ExportCsv()
        {
            loadingCSV = true;


            List<CsvExportModel> csvExport = new();
            List<TimesheetDetailParameters> allTimesheetLists = new();

            // With more than one page, pages 1 to pageCount are refetched in turn and each is
            // sorted by date within itself before being appended. This leaves
            // Parameters.PageNumber at pageCount. With a single page, the already loaded
            // TimesheetList is used.
            if(pageCount > 1)
            {
                for(int i = 1; i < pageCount+1; i++)
                {
                    Parameters.PageNumber = i;
                    var page = await TimesheetEndpoint.GetAllTimesheets(Parameters);
                    allTimesheetLists.AddRange(page.OrderBy(x => x.Detail.Date));
                }
            }
            else
            {
                allTimesheetLists.AddRange(TimesheetList.OrderBy(x => x.Detail.Date));
            }

            
            foreach (var detail in allTimesheetLists)
            {
                // Names come from the summary lists; a key not found gives the default pair, whose
                // Value is null. The crew lead is the first entry in LeadList whose key appears in
                // this entry's CrewLeadId list.
                var crewName = TimesheetSummary.CrewMemberList.Where(x => x.Key == detail.Detail.CrewMember).FirstOrDefault().Value;
                var crewLeadName = TimesheetSummary.LeadList.Where(x => detail.CrewLeadId.Contains(x.Key)).FirstOrDefault().Value;
                // Zero or negative hectares are exported as 0, and haPrice below follows the same
                // rule.
                var dailyHa = detail.Detail.DailyHa > 0 ? detail.Detail.DailyHa : 0;
                var dayPart = detail.Detail.VehicleUse.Sum(x => x.DayPart) > 0
                    ? detail.Detail.VehicleUse.Select(x => x.DayPart)?.Sum()
                    : 0;
                var dailyKm = detail.Detail.VehicleUse.Sum(x => x.DailyKm) > 0
                    ? detail.Detail.VehicleUse.Select(x => x.DailyKm)?.Sum()
                    : 0;
                var sumItems = detail.Detail.TimesheetItems.Sum(x => x.ItemCount) > 0
                    ? detail.Detail.TimesheetItems.Sum(x => x.ItemCount)
                    : 0;
                var sumRental = detail.Detail.RentalList.Sum(x => x.Amount) > 0
                    ? detail.Detail.RentalList.Sum(x => x.Amount)
                    : 0;
                // The work site name falls back to an empty string when the summary has no name
                // for the id.
                var block = TimesheetSummary.BlockList.Where(x => x.Key == detail.Detail.Worksite).FirstOrDefault().Value != null
                    ? TimesheetSummary.BlockList.Where(x => x.Key == detail.Detail.Worksite).FirstOrDefault().Value
                    : "";
                var avgItemPrice = detail.Detail.TimesheetItems.Sum(x => x.ItemPrice) > 0 && detail.Detail.TimesheetItems.Sum(x => x.ItemCount) != 0
                    ? detail.Detail.TimesheetItems.Sum(x => x.ItemPrice * x.ItemCount) / detail.Detail.TimesheetItems.Sum(x => x.ItemCount)
                    : 0;
                var haPrice = detail.Detail.HaPrice > 0
                    ? detail.Detail.HaPrice
                    : 0;
                var clientName = TimesheetSummary.ClientList.Where(x => x.Key == detail.Detail.Client).FirstOrDefault().Value;
                var taskName = TimesheetSummary.TaskList.Where(x => x.Key == detail.Detail.WorkTask).FirstOrDefault().Value;

                // Rows per detail: v vehicles and n items give v*n rows, vehicles only give v
                // rows, items only give n rows, and otherwise one row. Shared values are divided
                // by the number of rows they are spread over, so the rows of a detail sum back to
                // its own figures. For example, DailyHa 6 with 2 vehicles and 3 items gives 6/3/2
                // = 1 on each of 6 rows.
                if (detail.Detail.VehicleUse != null && detail.Detail.VehicleUse.Count() > 0)
                {
                    var countVehicles = detail.Detail.VehicleUse.Count();
                    foreach (var vehicle in detail.Detail.VehicleUse)
                    {
                        // Each vehicle's unit description is looked up once and reused for all of
                        // its item rows.
                        var vehicleDescription = TimesheetSummary.VehicleList.Where(x => x.Key == vehicle.VehicleId).FirstOrDefault().Value;

                        if (detail.Detail.TimesheetItems != null && detail.Detail.TimesheetItems.Count() > 0)
                        {
                            var countItems = detail.Detail.TimesheetItems.Count();
                            foreach (var item in detail.Detail.TimesheetItems)
                            {
                                var itemDescription = TimesheetSummary.ItemList.Where(x => x.Key == item.ItemId).FirstOrDefault().Value;

                                // Per vehicle and item: hours and reimbursement are split across
                                // vehicles, and the vehicle's days and km across items. ItemCount
                                // is divided by the vehicle count, and only the first vehicle's
                                // row adds the remainder: an integer count of 7 over 3 vehicles
                                // gives 3, 2, 2.
                                CsvExportModel record = new()
                                {
                                    Date = detail.Detail.Date.ToShortDateString(),
                                    CrewLead = crewLeadName,
                                    Client = clientName,
                                    Worksite = block,
                                    Task = taskName,
                                    CrewMember = crewName,
                                    DailyHa = dailyHa / countItems/ countVehicles,
                                    HaPrice = haPrice,
                                    DailyHours = item.ItemHours / countVehicles,
                                    ItemDescription = itemDescription,
                                    ItemCount = item.ItemCount / countVehicles + (Equals(vehicle, detail.Detail.VehicleUse.First()) ? item.ItemCount % countVehicles : 0),
                                    ItemHourRate = item.ItemHourRate,
                                    ItemPrice = item.ItemPrice,
                                    VehicleUnit = vehicleDescription,
                                    VehicleDays = vehicle.DayPart / countItems,
                                    DayRate = vehicle.DayRate,
                                    VehicleKm = vehicle.DailyKm / countItems,
                                    KmRate = vehicle.KmRate,
                                    Reimbursement = detail.Detail.RentalList.Sum(x => x.Amount) / countItems / countVehicles,
                                    Notes = detail.Detail.Notes,
                                    MapSubmitted = detail.Detail.MapSubmitted,
                                    Invoiced = detail.Detail.Invoiced
                                };

                                csvExport.Add(record);
                            }
                        }
                        else
                        {
                            // Vehicles without items: each vehicle keeps its own days and km
                            // whole, while hectares, hours and reimbursement are split evenly
                            // across the vehicles.
                            CsvExportModel record = new()
                            {
                                Date = detail.Detail.Date.ToShortDateString(),
                                CrewLead = crewLeadName,
                                Client = clientName,
                                Worksite = block,
                                Task = taskName,
                                CrewMember = crewName,
                                DailyHa = dailyHa / countVehicles,
                                HaPrice = haPrice,
                                DailyHours = detail.Detail.Hours / countVehicles,
                                VehicleUnit = vehicleDescription,
                                VehicleDays = vehicle.DayPart,
                                DayRate = vehicle.DayRate,
                                VehicleKm = vehicle.DailyKm,
                                KmRate = vehicle.KmRate,
                                Reimbursement = detail.Detail.RentalList.Sum(x => x.Amount)  / countVehicles,
                                Notes = detail.Detail.Notes,
                                MapSubmitted = detail.Detail.MapSubmitted,
                                Invoiced = detail.Detail.Invoiced
                            };

                            csvExport.Add(record);
                        }
                    }
                }
                else
                { 
                    // Items without vehicles: hectares and reimbursement are split across the
                    // items, while each item's hours and count are exported as stored.
                    if(detail.Detail.TimesheetItems != null && detail.Detail.TimesheetItems.Count() > 0)
                    {
                        var countItems = detail.Detail.TimesheetItems.Count();
                        foreach(var item in detail.Detail.TimesheetItems)
                        {
                            var itemDescription = TimesheetSummary.ItemList.Where(x => x.Key == item.ItemId).FirstOrDefault().Value;
                            CsvExportModel record = new()
                            {
                                Date = detail.Detail.Date.ToShortDateString(),
                                CrewLead = crewLeadName,
                                Client = clientName,
                                Worksite = block,
                                Task = taskName,
                                CrewMember = crewName,
                                DailyHa = dailyHa / countItems,
                                HaPrice = haPrice,
                                DailyHours = item.ItemHours,
                                ItemDescription = itemDescription,
                                ItemCount = item.ItemCount,
                                ItemHourRate = item.ItemHourRate,
                                ItemPrice = item.ItemPrice,
                                Notes = detail.Detail.Notes,
                                Reimbursement = detail.Detail.RentalList.Sum(x => x.Amount) / countItems,
                                MapSubmitted = detail.Detail.MapSubmitted,
                                Invoiced = detail.Detail.Invoiced
                            };

                            csvExport.Add(record);
                        }
                    }
                    else
                    {
                        // No vehicles and no items: a single row carries the detail's own
                        // hectares, hours and full reimbursement.
                        CsvExportModel record = new()
                        {
                            Date = detail.Detail.Date.ToShortDateString(),
                            CrewLead = crewLeadName,
                            Client = clientName,
                            Worksite = block,
                            Task = taskName,
                            CrewMember = crewName,
                            DailyHa = dailyHa,
                            HaPrice = haPrice,
                            DailyHours = detail.Detail.Hours,
                            Notes = detail.Detail.Notes,
                            Reimbursement = detail.Detail.RentalList.Sum(x => x.Amount)  ,
                            MapSubmitted = detail.Detail.MapSubmitted,
                            Invoiced = detail.Detail.Invoiced
                        };

                        csvExport.Add(record);
                    }
                }
            }

            // Dates use the current culture's short format, with "/" replaced by "-" because "/"
            // is a path separator in file names. A null date leaves its slot empty.
            string fileName = $"Timesheet_Data_{Parameters.StartDate?.ToShortDateString().Replace("/", "-")}_{Parameters.EndDate?.ToShortDateString().Replace("/", "-")}.csv";

            // The invariant culture writes numbers the same way whatever the user's locale. The
            // nested usings flush and close the file before it is read back below.
            using (var stream = new FileStream(fileName, FileMode.Create))
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            using (var csv = new CsvWriter(writer, CultureInfo.InvariantCulture, false))
            {
                csv.WriteRecords(csvExport);
            }

            // The whole CSV is read back as text and passed, with the file name, to the JavaScript
            // function FileSaveAs.
            var readText = File.ReadAllText(fileName);

            await JSRuntime.InvokeAsync<object>("FileSaveAs", fileName, readText);

            loadingCSV = false;  

        }

        /// <summary>
        /// Prepares the delete confirmation for a record on the current page. It stores the id for
        /// OnDialogClose and opens the dialog.
        /// </summary>
        private void OpenDialog(int Id)
        {
            var detail = TimesheetList.Select(x => x.Detail).Where(x => x.Id == Id).FirstOrDefault();
            var detailDescription = DetailLabel(detail).Value.ToString();

            DialogIsOpen = true;
            detailId = Id;
            // DetailLabel joins its fields with ", ", so replacing that separator puts each field
            // on its own line of the message.
            message = "Do you want to delete the following record? " + System.Environment.NewLine + detailDescription.Replace(", ", System.Environment.NewLine);    
        }

        /// <summary>
        /// Runs when the confirmation closes. On OK it deletes the stored detail through the
        /// endpoint and updates local state only when the call reports success; either way the
        /// dialog is closed.
        /// </summary>
        private async Task OnDialogClose(bool isOk)
        {
            var detail = TimesheetList.Select(x => x.Detail).Where(x => x.Id == detailId).FirstOrDefault();

            if (isOk)
            {
                bool result = await TimesheetEndpoint.DeleteTimesheetDetail(detail);

                if (result)
                {
                    AllDetails.Remove(detail);
                    TimesheetList.Remove(TimesheetList.Where(x => x.Detail == detail).FirstOrDefault());
                    // The record count is decremented locally instead of refetching the summary,
                    // so the other totals keep their earlier values.
                    TimesheetSummary.CountRecords--;
                    // Steps back a page when the deleted record was the last one on a later page.
                    // For example, with size 20 on page 3 and the count now 40, (3-1)*20 = 40 >=
                    // 40. countPages then becomes 40-19 = 21, and ChangePages sets PageNumber from
                    // that index again before refetching.
                    if(Parameters.PageNumber > 1 && (Parameters.PageNumber - 1) * Parameters.PageSize >= TimesheetSummary.CountRecords)
                    {
                        countPages = TimesheetSummary.CountRecords - (Parameters.PageSize - 1);
                        Parameters.PageNumber -= 1;
                        await ChangePages(countPages);
                    }

                }
                else
                {
                    errorMessage = "Your timesheet detail was not deleted.";
                }


            }
            DialogIsOpen = false;
        }

        /// <summary>
        /// Builds a one-line, comma-separated description of a detail and pairs it with the detail
        /// object as key. Names come from the summary lists.
        /// </summary>
        private KeyValuePair<object, string> DetailLabel(TimesheetDetailModel detail)
        {
            var date = detail.Date.ToShortDateString();
            var client = TimesheetSummary.ClientList.Where(x => x.Key == detail.Client).FirstOrDefault().Value;
            var task = TimesheetSummary.TaskList.Where(x => x.Key == detail.WorkTask).FirstOrDefault().Value;
            var crew = TimesheetSummary.CrewMemberList.Where(x => x.Key == detail.CrewMember).FirstOrDefault().Value;
            var vehicle = VehicleLabel(detail);
            UserModel removedUser = new();
            // When removedUsers is empty, the fallback stays a fresh UserModel, so the name uses
            // its default FirstName and LastName.
            if(removedUsers.Count() > 0)
            {
                removedUser = removedUsers.Where(x => x.Id == detail.CrewMember).FirstOrDefault();
            }


            // A crew member missing from the summary gets the name stored in removedUsers instead.
            if(crew != null)
            {
                string text = string.Join(", ",
               "Date: " + date,
               "Client: " + client,
               "Task: " + task,
               "Name: " + crew,
               "Hours: " + detail.Hours,
               vehicle);

                return new KeyValuePair<object, string>(detail, text);

            }
            else
            {
                string text = string.Join(", ",
               "Date: " + date,
               "Client: " + client,
               "Task: " + task,
               "Name: " + removedUser.FirstName + " " + removedUser.LastName,
               "Hours: " + detail.Hours,
               vehicle);

                return new KeyValuePair<object, string>(detail, text);
            }
            
        }

        /// <summary>
        /// Describes a detail's vehicle use, or returns an empty string when there is none. One
        /// vehicle shows its description, more show their count; day and km totals are shown only
        /// when above zero.
        /// </summary>
        private string VehicleLabel(TimesheetDetailModel detail)
        {
            var vehicles = detail?.VehicleUse;
            var vehicleText = "";
            var numVehicle = "";
            var vehicleWord = "";

            if (vehicles?.Count > 0)
            {

                if (vehicles.Count == 1)
                {
                    numVehicle = TimesheetSummary.VehicleList.Where(x => x.Key == vehicles[0].VehicleId).FirstOrDefault().Value;
                    vehicleWord = "Truck: ";
                }
                else
                {
                    numVehicle = vehicles.Count().ToString();
                    vehicleWord = "Trucks: ";
                }

                var sumdays = vehicles.Sum(x => x.DayPart);
                var dayLabel = sumdays > 0 ? "Days: " : "";
                var dayValue = sumdays > 0 ? sumdays.ToString() : "";

                var sumkm = vehicles.Sum(x => x.DailyKm);
                var kmLabel = sumkm > 0 ? "Km: " : "";
                var kmValue = sumkm > 0 ? sumkm.ToString() : "";





                // Empty parts still get separators. For instance, two vehicles with 1.5 days and
                // no km give "Trucks: ", "2", "Days: " and "1.5" joined by spaces, followed by
                // trailing spaces.
                return vehicleText = string.Join(" ", new string[] { vehicleWord, numVehicle, dayLabel, dayValue, kmLabel, kmValue });
            }
            else { return ""; }
        }

        /// <summary>
        /// Serialises the selected period, dates, the five id lists, the page number and
        /// showFilters into the '&amp;'-separated route segment. OnInitializedAsync reads it back
        /// by position, so the entry order here must match the indices there.
        /// </summary>
        private string CreateReturnString()
        {
            Dictionary<string, string> elements = new()
            {
                { "selectedPayPeriodId", selectedPayPeriodId },
                {"startDateFilter",Parameters.StartDate?.ToString("yyyy-MM-dd") },
                {"endDateFilter", Parameters.EndDate?.ToString("yyyy-MM-dd") },
                {"clientFilter", string.Join(",",Parameters.ClientId) },
                {"taskFilter", string.Join(",", Parameters.WorkTaskId) },
                {"blockFilter", string.Join(",", Parameters.WorkSiteId) },
                {"nameFilter", string.Join(",", Parameters.CrewMemberId) },
                {"crewLeadFilter", string.Join(",", Parameters.CrewLeadId) },
                {"pageNumber", Parameters.PageNumber.ToString() },
                {"showFilters", showFilters.ToString() }
            };

            // Only the values are joined, not the keys. Dates use yyyy-MM-dd and lists are
            // comma-joined, so an empty list leaves an empty slot between two '&'.
            queryString = string.Join("&", elements.Select(x => x.Value).ToArray());
            Console.WriteLine(queryString);
            return queryString;
        }

        /// <summary>
        /// Handles one checkbox or date change. Non-null dates replace the current ones, and an id
        /// is added when the checked value is "True" and removed otherwise. It then rebuilds the
        /// task, block, crew and lead option lists from the summary rows that match the filters
        /// above each one.
        /// </summary>
        private void UpdateFilters(DateTime? startDate, DateTime? endDate, int clientId , int worktaskid, int worksiteid, string crewmemberId, string crewleadid, ChangeEventArgs checkedValue)
        {
            var stringValue = checkedValue.Value.ToString();
            Parameters.StartDate = startDate == null
                ? Parameters.StartDate
                : startDate;
            Parameters.EndDate = endDate == null
                ? Parameters.EndDate
                : endDate;

            // Client ids must be positive. An unticked client is removed only while more than one
            // remains, so at least one client stays selected.
            if (clientId > 0)
            {
                if (stringValue == "True")
                {
                    if (!Parameters.ClientId.Contains(clientId))
                    {
                        Parameters.ClientId.Add(clientId);
                    }
                }
                else
                {
                    if (Parameters.ClientId.Count() > 1 && Parameters.ClientId.Contains(clientId))
                    {
                        Parameters.ClientId.Remove(clientId);
                    }
                }
            }
            if (worktaskid > 0)
            {
                if (stringValue == "True")
                {
                    if (!Parameters.WorkTaskId.Contains(worktaskid))
                    {
                        Parameters.WorkTaskId.Add(worktaskid);
                    }
                }
                else
                {
                    if (Parameters.WorkTaskId.Contains(worktaskid))
                    {
                        Parameters.WorkTaskId.Remove(worktaskid);
                    }
                }
            }

            // Work site ids are accepted from 0 upward, so callers pass -1 to leave the work site
            // filter untouched.
            if (worksiteid >= 0)
            {
                if (stringValue == "True")
                {
                    if (!Parameters.WorkSiteId.Contains(worksiteid))
                    {
                        Parameters.WorkSiteId.Add(worksiteid);
                    }
                }
                else
                {
                    if (Parameters.WorkSiteId.Contains(worksiteid))
                    {
                        Parameters.WorkSiteId.Remove(worksiteid);
                    }
                }
            }

            if (crewmemberId != null)
            {
                if (stringValue == "True")
                {
                    if (!Parameters.CrewMemberId.Contains(crewmemberId))
                    {
                        Parameters.CrewMemberId.Add(crewmemberId);
                    }
                }
                else
                {
                    if (Parameters.CrewMemberId.Contains(crewmemberId))
                    {
                        Parameters.CrewMemberId.Remove(crewmemberId);
                    }
                }
            }

            if (crewleadid != null)
            {
                if (stringValue == "True")
                {
                    if (!Parameters.CrewLeadId.Contains(crewleadid))
                    {
                        Parameters.CrewLeadId.Add(crewleadid);
                    }
                }
                else
                {
                    if (Parameters.CrewLeadId.Contains(crewleadid))
                    {
                        Parameters.CrewLeadId.Remove(crewleadid);
                    }
                }
            }

            // The cascade starts here. Tasks are those appearing in summary rows for the selected
            // clients. Blocks also require a selected task, crew members a selected block, and
            // leads a selected crew member.
            filteredTasks = new();
            var tasks = TimesheetSummary.TimesheetSummaryDetails
                .Where(y => Parameters.ClientId.Contains(y.clientId))
                .Select(z => z.worktaskId)
                .Distinct();
            TimesheetSummary.TaskList
                .Where(x => tasks.Contains(x.Key)).ToList()
                .ForEach(x => filteredTasks.Add(x.Key, x.Value));

            filteredBlocks = new();
            var blocks = TimesheetSummary.TimesheetSummaryDetails
                .Where(y => Parameters.ClientId.Contains(y.clientId) && Parameters.WorkTaskId.Contains(y.worktaskId))
                .Select(z => z.worksiteId)
                .Distinct();
            TimesheetSummary.BlockList
                .Where(x => blocks.Contains(x.Key)).ToList()
                .ForEach(x => filteredBlocks.Add(x.Key, x.Value));

            filteredCrew = new();
            var crew = TimesheetSummary.TimesheetSummaryDetails
                .Where(y => Parameters.ClientId.Contains(y.clientId) && Parameters.WorkTaskId.Contains(y.worktaskId) && Parameters.WorkSiteId.Contains(y.worksiteId))
                .Select(z => z.crewmemberId)
                .Distinct();
            TimesheetSummary.CrewMemberList
                .Where(x => crew.Contains(x.Key)).ToList()
                .ForEach(x => filteredCrew.Add(x.Key, x.Value));

            filteredLeads = new();
            var lead = TimesheetSummary.TimesheetSummaryDetails
                .Where(y => Parameters.ClientId.Contains(y.clientId) && Parameters.WorkTaskId.Contains(y.worktaskId) && Parameters.WorkSiteId.Contains(y.worksiteId) && Parameters.CrewMemberId.Contains(y.crewmemberId))
                .Select(z => z.crewleadId)
                .Distinct();
            TimesheetSummary.LeadList
                .Where(x => lead.Contains(x.Key)).ToList()
                .ForEach(x => filteredLeads.Add(x.Key, x.Value));

        }

        /// <summary>
        /// Widens the option lists again. When every client is in effect, all tasks are restored;
        /// when all tasks are also in effect, all blocks; and so on down to leads.
        /// </summary>
        private void UpdateLists()
        {
            if (selectAllClients)
            {
                foreach (var task in TimesheetSummary.TaskList)
                {
                    // Dictionary's pair Contains compares both key and value, so only exact
                    // summary entries count as present.
                    if (!filteredTasks.Contains(task))
                    {
                        filteredTasks.Add(task.Key, task.Value);
                    }
                }

                if (selectAllTasks)
                {
                    foreach (var block in TimesheetSummary.BlockList)
                    {
                        if (!filteredBlocks.Contains(block))
                        {
                            filteredBlocks.Add(block.Key, block.Value);
                        }
                    }

                    if (selectAllBlocks)
                    {
                        foreach (var crew in TimesheetSummary.CrewMemberList)
                        {
                            if (!filteredCrew.Contains(crew))
                            {
                                filteredCrew.Add(crew.Key, crew.Value);
                            }
                        }

                        if (selectAllCrew)
                        {
                            foreach (var lead in TimesheetSummary.LeadList)
                            {
                                if (!filteredLeads.Contains(lead))
                                {
                                    filteredLeads.Add(lead.Key, lead.Value);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears all five id filters and their option lists and copies the stored period dates
        /// into Parameters. This leaves the dictionaries empty, as ResetParameters' fill branches
        /// need.
        /// </summary>
        private void ResetFilters()
        {
            Parameters.StartDate = payPeriodStartDate;
            Parameters.EndDate = payPeriodEndDate;
            Parameters.ClientId = new();
            filteredClients = new();
            Parameters.WorkTaskId = new();
            filteredTasks = new();
            Parameters.WorkSiteId = new();
            filteredBlocks = new();
            Parameters.CrewMemberId = new();
            filteredCrew = new();
            Parameters.CrewLeadId = new();
            filteredLeads = new();
        }

        
    }
}
