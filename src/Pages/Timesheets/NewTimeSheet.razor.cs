/*
 * Lets an authenticated crew lead enter one day of work on a pay-period timesheet for a chosen
 * crew, then splits that entry into one detail per crew member and saves the whole timesheet
 * through the timesheet endpoint. OnInitializedAsync loads lookup lists, the lead's crew and
 * timesheets, and can restore earlier selections from an ampersand-separated route value read by
 * position; CreateReturnString writes the same positions back. The selection handlers cascade from
 * client to task to block type to block, and each one clears the fields below it, so they must run
 * in that order. Validators reveal the next section through the show flags, and AddRecord repeats
 * the checks before building details. Timesheet, TimesheetList, DailyCrewList and dailyHaList are
 * shared across these steps.
 */
#nullable disable 
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Configuration;
using JalvoDor.Services;
using System.ComponentModel.DataAnnotations;


namespace JalvoDor.Pages.Timesheets
{
    [Authorize(Roles = "Admin, Timesheet")]
    [Route("/newtimesheet/{*queryString}")]
    public partial class NewTimeSheet : ComponentBase
    {
        /// <summary>
        /// OnInitializedAsync subscribes RefreshMe to its RefreshRequested event as its last step,
        /// so outside requests re-render this page.
        /// </summary>
        [Inject] private IComponentRefresh ComponentRefresh { get; set; }
        [Inject] private TimesheetDetailService TimesheetDetailService { get; set; }
        [Inject] private MessageService MessageService { get; set; }

        [Inject] private NavigationManager NavManager { get; set; }
        [Inject] private IOpsRecordEndpoint OpsRecordEndpoint { get; set; }
        [Inject] private ITimesheetEndpoint TimesheetEndpoint { get; set; }
        [Inject] private ICrewListEndpoint CrewListEndpoint { get; set; }
        [Inject] private IUserEndpoint UserEndpoint { get; set; }
        [Inject] private IBlockEndpoint BlockEndpoint { get; set; }
        [Inject] private IBlockTypeEndpoint BlockTypeEndpoint { get; set; }
        [Inject] private IVehicleEndpoint VehicleEndpoint { get; set; }
        [Inject] private IWorkTaskEndpoint WorkTaskEndpoint { get; set; }
        [Inject] private IClientEndpoint ClientEndpoint { get; set; }

        private string errorMessage;
        private string infoMessage;
        private string successMessage;
        private string warningMessage;
        private string messageContent;
        private string messageType;
        private string userName;
        /// <summary>
        /// Taken from the NameIdentifier claim; it serves as the crew lead id, marks the lead in
        /// CrewList and selects which timesheets are loaded.
        /// </summary>
        public string userId;
        /// <summary>
        /// Set by UpdateStatus, true only while the current timesheet has status Id 2.
        /// </summary>
        public bool submitted;
        private bool showItemSection;
        /// <summary>
        /// Comma-joined first names of DailyCrewList, rebuilt by UpdateCrewLabel.
        /// </summary>
        public string crewList;
        private bool showHaPriceSection;
        private string statusText;
        public int detailId;
        private string message;

        [CascadingParameter] public Task<AuthenticationState> AuthState { get; set; }
        /// <summary>
        /// Turned on by CheckVehicles and ShowVehicles for tasks whose names carry one of the
        /// keywords listed there; AddRecord turns it off once an ops record saves.
        /// </summary>
        [Parameter] public bool showOpsSection { get; set; } = false;
        /// <summary>
        /// The value 2 is the priced case throughout: AddRecord, CheckItems and CalculateHaRate
        /// require or apply prices only when it is 2, and other values zero them. It comes from the
        /// task's default unit, or LoadBlockDetails forces 2 for a block with a price.
        /// </summary>
        [Parameter] public int billingUnit { get; set; }

        /// <summary>
        /// RefreshMe and CheckItems set this to true when the display changed; CheckItems clears it
        /// at its start.
        /// </summary>
        [Parameter] public bool parentStateChanged { get; set; }
        /// <summary>
        /// The catch-all route value. OnInitializedAsync splits it on '&amp;' and reads positions 0
        /// to 5 and 7 to 9. OpenOpsRecord and CreateReturnString overwrite it with their own joined
        /// values.
        /// </summary>
        [Parameter] public string queryString { get; set; }
        [Parameter] public string filterString { get; set; }
        [Parameter] public bool showData { get; set; }
        [Parameter] public bool showFilters { get; set; }

        /// <summary>
        /// When set, DateChanged copies each new record date into it.
        /// </summary>
        [Parameter] public OpsRecordModel? opsModel { get; set; }
        /// <summary>
        /// The last ops record that was saved; its Id is copied into OpsRecordId on each detail
        /// that AddRecord builds.
        /// </summary>
        public OpsRecordModel? returnedOpsModel { get; set; }

        private TimesheetModel model = new TimesheetModel();
        /// <summary>
        /// Holds the DailyHa and HaPrice currently entered. AddRecord reads them for the per-member
        /// split, and the client and task handlers reset both to 0.
        /// </summary>
        private TimesheetDetailModel detailModel = new TimesheetDetailModel();

        private bool showKMSection = false;

        public Dictionary<int, string> VehicleSelection = new();
        public List<ClientModel> ClientList = new();
        public List<ClientWorkTaskModel> TaskList = new();
        public ClientModel selectedClient = new ClientModel();
        private string selectedClientId = "0";
        public WorkTaskModel selectedWorkTask = new WorkTaskModel();
        public List<WorkTaskModel> allWorkTasks = new();
        public List<VehicleModel> allVehicles = new();
        /// <summary>
        /// Rebuilt by UpdateCrewLabel to hold the company vehicles plus the personal vehicles owned
        /// by someone in DailyCrewList.
        /// </summary>
        public List<VehicleModel> vehicleList = new List<VehicleModel>();
        public List<BlockTypeModel> blockTypeList = new();
        private string selectedBlockTypeId = "0";
        /// <summary>
        /// Recomputed on every read. It flattens the blocks of all loaded block types, drops
        /// archived ones, and sorts incomplete blocks before complete ones (false sorts before
        /// true), then by name.
        /// </summary>
        public List<BlockModel> blockList
        {
            get
            {
                return blockTypeList.SelectMany(x => x.AssignedBlocks).Where(x => x.Archived == false).OrderBy(x => x.Complete).ThenBy(x => x.BlockName).ToList();
            }
        }
        private string selectedBlockId = "0";
        /// <summary>
        /// Search text for filteredBlockList; a change of task or block type clears it.
        /// </summary>
        private string blockSearch = "";
        /// <summary>
        /// Blocks whose remaining hectares this page has reduced. CheckHa checks entered hectares
        /// against the RemainingHa of the entry found here by Id, and both adders look the Id up
        /// first, so each Id is listed once.
        /// </summary>
        public List<BlockModel> dailyHaList = new();
        public BlockModel selectedBlock = new BlockModel();
        public List<TimesheetItemModel> timesheetItemList = new List<TimesheetItemModel>();
        public List<RentalReimbursementModel> rentalList = new List<RentalReimbursementModel>();
        private string selectedItemGroupId = "0";
        private string selectedItemId = "0";
        private string selectedPayPeriodId = "0";
        private string selectedVehicleId = "0";

        private string taskSearch = "";        

        public UserModel userModel = new();
        public List<UserModel> removedUsers = new();
        public List<CrewMemberModel> CrewList = new();
        public List<CrewMemberModel> DailyCrewList = new();
        public List<TimesheetOpsModel> TimesheetOps = new();
        /// <summary>
        /// Local wall-clock time, built as UTC plus the local offset. Pay-period checks and the
        /// same-day vehicle lookup use only its date part.
        /// </summary>
        public DateTime dailyRecordDate = DateTime.UtcNow + TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow);
        public BlockTypeModel selectedBlockType = new BlockTypeModel();
        /// <summary>
        /// The number of distinct day-of-month values among the timesheet's details, as text;
        /// UpdateHeader sets it.
        /// </summary>
        public string TimesheetCount = "";
        /// <summary>
        /// The Id of a client task entry, not of the WorkTask itself. "0" means none, and restore
        /// sets "all" when the remembered client task no longer applies.
        /// </summary>
        public string selectedClientWorkTaskId = "0";

        /// <summary>
        /// Removes hyphens from the task name, uppercases it and splits it on spaces, dropping the
        /// empty pieces that repeated spaces leave; "Pre-plant  Spray" gives PREPLANT and SPRAY.
        /// </summary>
        private string[] taskArray
        {
            get
            {
                return selectedWorkTask.TaskName.Replace("-", "").ToUpper().Split(" ").Where(x => x != "").ToArray();
            }

        }
        /// <summary>
        /// Keeps the block types whose uppercased name contains any word of the task name. This is
        /// a substring test, so a short word such as "A" matches many names.
        /// </summary>
        public List<BlockTypeModel> filteredBlockTypeList
        {
            get
            {
                
                return blockTypeList.Where(x => taskArray.Any(x.Name.ToUpper().Contains)).ToList();
            }
        }
        /// <summary>
        /// Case-insensitive substring search on block names, where an empty search keeps all. The
        /// result is sorted by name alone, so blockList's complete-last order is lost.
        /// </summary>
        public List<BlockModel> filteredBlockList
        {
            get
            {

                return blockList.Where(x => x.BlockName.ToUpper().Contains(blockSearch.ToUpper())).OrderBy(x => x.BlockName).ToList();
            }
        }
        /// <summary>
        /// Empty while no client is chosen (Id 0); otherwise the client's default tasks whose task
        /// name contains taskSearch, sorted by name.
        /// </summary>
        public List<ClientWorkTaskModel> filteredClientWorkTasks
        {
            get
            {
                if (selectedClient == null || selectedClient.Id == 0)
                {
                    return new List<ClientWorkTaskModel>();
                }
                return selectedClient.DefaultWorkTasks
                    .Where(x => x.WorkTask.TaskName.ToUpper().Contains(taskSearch.ToUpper()))
                    .OrderBy(x => x.WorkTask.TaskName)
                    .ToList();
            }
        }
        public List<WorkTaskModel> filteredWorkTasks
        {
            get
            {
                return allWorkTasks.Where(x => x.TaskName.ToUpper().Contains(taskSearch.ToUpper()))
                    .OrderBy(x => x.TaskName)
                    .ToList();
            }
        }

        private bool haPriceUpdated = false;
        private bool isAuthenticated = false;
        [Parameter]public int Value { get; set; }

        private bool showWorkTaskSection = false;
        private bool showAllWorkTasks = false;
        private bool billingUnitChanged = false;
        private bool showBlockSection = false;
        public string dailyHa { get; set; }
        public string haPrice { get; set; }
        /// <summary>
        /// These two flags space out the errors for invalid entries. When the flag is false, an
        /// invalid entry shows a timed error and sets it to true. When it is true, an invalid entry
        /// only sets it back to false. MessageDelay, LoadBlockDetails and AddRecord also set the
        /// flags.
        /// </summary>
        private bool checkHaPrice { get; set; }
        private bool checkHa { get; set; }
        /// <summary>
        /// Bound text; CheckHours checks it and rewrites it, and AddRecord and CalculateItems
        /// decimal.Parse it, so they rely on CheckHours having passed.
        /// </summary>
        private string Hours = "0";
        private string Notes = "";
        private bool checkItems { get; set; }
        private bool showVehicleSection = false;
        public bool showHours = false;
        private bool showSaveButton = false;
        private List<PayPeriodModel> payPeriods = new();
        private List<TimesheetModel> TimesheetList = new();
        public TimesheetModel Timesheet = new();

        /// <summary>
        /// The first detail dated on the same calendar day as dailyRecordDate that already has
        /// vehicle use. Finding one lets CheckVehicles accept a block task without new vehicle
        /// rows, and it is null when Timesheet is null.
        /// </summary>
        public TimesheetDetailModel existingVehicle
        {
            get
            {
                return Timesheet == null ? null : Timesheet.TimesheetDetails.Where(x => x.Date.Date == dailyRecordDate.Date && x.VehicleUse.Count > 0).FirstOrDefault();
            }
        }

        public VehicleUseModel vehicleUseModel = new VehicleUseModel();
        /// <summary>
        /// Rebuilt by AddRecord from the rows that have a vehicle chosen, then reloaded after the
        /// save from the vehicle use of all saved details.
        /// </summary>
        public List<VehicleUseModel> vehicleUseList = new List<VehicleUseModel>();
        /// <summary>
        /// Vehicle rows entered for the record in progress. Changing the crew, client or task, or
        /// saving, empties it.
        /// </summary>
        public List<VehicleUseModel> additionalVehicleList = new List<VehicleUseModel>();
        private VehicleModel selectedVehicle = new();
        private int dailyKm { get; set; }
        private string dayType { get; set; }
        private decimal dayPart { get; set; }
        public int countVehicles = 1;
        public bool vehicleLoaded = false;
        /// <summary>
        /// Day-of-month numbers of the details, which UpdateHeader counts once each.
        /// </summary>
        List<int> datelist = new List<int>();

        private bool payPeriodsLoaded = false;
        /// <summary>
        /// Handler for ComponentRefresh.RefreshRequested; it re-renders the page and flags the
        /// change for the parent.
        /// </summary>
        private void RefreshMe()
        {
            StateHasChanged();
            parentStateChanged = true;
        }

        /// <summary>
        /// Loads in this order: identity, pay periods, crew, lookup lists, optional restore from
        /// queryString, entry reset, timesheets, default pay period, removed users, vehicle use,
        /// status and header. Restore needs the lookup lists loaded first, and picking the pay
        /// period needs TimesheetList.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            var authState = await AuthState; 

            if (authState.User.Identity.IsAuthenticated)
            {
                isAuthenticated = true;
                userId = authState.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value;
                userName = authState.User.FindFirst(System.Security.Claims.ClaimTypes.Name).Value;

            }

            // Later code indexes this list directly (payPeriods[1]), so at least two current pay
            // periods are expected.
            payPeriods = await TimesheetEndpoint.GetCurrentPayPeriods();
            payPeriodsLoaded = true;
            userModel = await TimesheetEndpoint.GetUserById(userId);
            CrewList = userModel.CrewList.CrewMembers.ToList();

            // Marks the signed-in user's own crew entry as lead. The user must appear in their own
            // crew, or FirstOrDefault yields null and the assignment throws.
            CrewList.Where(x => x.crewMember.Id == userId).FirstOrDefault().IsLead = true;

            // The sort is stable and puts entries whose crewMember.IsLead is true first; the next
            // line keeps the first entry and sorts the rest by first name. For example, Cam, Ana
            // (lead), Bo becomes Ana, Bo, Cam.
            CrewList = CrewList.OrderByDescending(x => x.crewMember.IsLead == true ? 1 : 0).ToList();

            CrewList = CrewList.Take(1).Concat<CrewMemberModel>(CrewList.Skip(1).OrderBy(x => x.crewMember.FirstName)).ToList();

            // The daily crew starts as the whole crew and holds the same member objects;
            // FilterCrewList then adds and removes members by reference.
            DailyCrewList.AddRange(CrewList);

            ClientList = await ClientEndpoint.GetActiveClients();
            allWorkTasks = await WorkTaskEndpoint.GetActive();
            allVehicles = await VehicleEndpoint.GetAll();
            blockTypeList = await BlockTypeEndpoint.GetActiveBlockTypes();

            // A null route value means nothing to restore. Otherwise indexes up to 9 are read, so
            // a restored string needs at least ten fields.
            var parameters = queryString == null ? new string[0] : queryString.Split('&');

            if (parameters.Length > 0)
            {
                selectedPayPeriodId = parameters[0];
                dailyRecordDate = DateTime.Parse(parameters[1]);
                selectedClientId = parameters[2];
                selectedClient = selectedClientId != "0" ? ClientList.Where(x => x.Id == int.Parse(parameters[2])).FirstOrDefault() : selectedClient = new();
                // A remembered client task is kept only if the client still lists it for the same
                // task; otherwise the task came from, or is now only in, the full task list.
                selectedClientWorkTaskId = selectedClientId == "0" ? "0" : selectedClient.DefaultWorkTasks.Any(x => x.Id == int.Parse(parameters[3]) && x.WorkTask.Id == int.Parse(parameters[4])) ? parameters[3] : "all";
                // Renders with the client restored before the task is loaded.
                StateHasChanged();
                selectedWorkTask = allWorkTasks.Where(x => x.Id == int.Parse(parameters[4])).FirstOrDefault();
                ChangeEventArgs e = new ChangeEventArgs();
                // LoadWorkTaskDetails reads a client-task id, or a task id once the full task list
                // is shown, so a kept client task is passed by its client-task id.
                e.Value = selectedClientWorkTaskId == parameters[3] ? parameters[3] : parameters[4];
                LoadWorkTaskDetails(e);
                // Writes the remembered client-task id back whenever it is nonzero and differs
                // from the task id, whichever value went to LoadWorkTaskDetails. For example,
                // fields 12 and 7 end with "12" selected, even after the "all" case passed 7.
                if (parameters[3] != "0" && parameters[3] != parameters[4])
                {
                    selectedClientWorkTaskId = parameters[3];
                }
                selectedBlockId = parameters[5];
                // Sets only the Id on the empty block that LoadWorkTaskDetails just created;
                // LoadBlockDetails below loads the real block.
                selectedBlock.Id = int.Parse(parameters[5]);

                if (selectedBlock.Id > 0)
                {
                    // Finds the active block type that contains the remembered block. If the block
                    // is no longer in any of them, the result is null and the next line throws.
                    selectedBlockType = blockTypeList.Where(x => x.AssignedBlocks.Select(x => x.Id).ToList().Contains(selectedBlock.Id)).FirstOrDefault();
                    selectedBlockTypeId = selectedBlockType.Id.ToString();


                    LoadBlockDetails(selectedBlockId);
                }
                // Position 6 holds the crew lead and is not read back.
                showData = bool.Parse(parameters[7]);
                showFilters = bool.Parse(parameters[8]);
                filterString = parameters[9];
            }

            // Runs whether or not a restore happened, so the block price that LoadBlockDetails put
            // into haPrice is reset to "0" here.
            dailyHa = "0";
            haPrice = "0";
            checkHa = false;
            checkHaPrice = false;
            checkItems = false;
            showHaPriceSection = false;
            showItemSection = false;

            UpdateCrewLabel();
            TimesheetList = await TimesheetEndpoint.GetTimesheetList(payPeriods, userId);

            // Status 1 is the status this page gives new timesheets. The pay period of the first
            // timesheet in that status becomes the default.
            int? activePayPeriodId = TimesheetList.Where(x => x.Status.Id == 1).FirstOrDefault()?.PayPeriod.Id;

            if (selectedPayPeriodId == "0")
            {
                if (activePayPeriodId.HasValue)
                {
                    selectedPayPeriodId = activePayPeriodId.ToString();
                }
                else
                {
                    // With no timesheet in status 1, the second current pay period is chosen.
                    selectedPayPeriodId = payPeriods[1].Id.ToString();
                }
            }

            // Null when the lead has no timesheet for this period; AddRecord then creates one.
            Timesheet = TimesheetList.Where(x => x.PayPeriod.Id == int.Parse(selectedPayPeriodId)).FirstOrDefault();

            List<int> timesheetIds = TimesheetList.Select(x => x.Id).ToList();
            // Lets GetCrewNames name people who have left the crew but still appear on these
            // timesheets.
            removedUsers = await TimesheetEndpoint.GetRemovedUsers(timesheetIds);


            // Only the first detail's VehicleUse is tested for null before vehicle rows are
            // collected from all details.
            if (Timesheet != null && Timesheet.TimesheetDetails.Count > 0 && Timesheet.TimesheetDetails[0].VehicleUse != null)
            {
                vehicleUseList = Timesheet.TimesheetDetails.Where(x => x.VehicleUse != null).SelectMany(x => x.VehicleUse).ToList();
            }

            await UpdateStatus();
            UpdateHeader();
            ComponentRefresh.RefreshRequested += RefreshMe;
        }

        /// <summary>
        /// Picks the first block in blockList order (incomplete first, then by name) whose name
        /// contains the text and whose type is the selected block type; no match, or empty text,
        /// clears the block. selectedBlockTypeId must hold a number. It returns the text for
        /// binding.
        /// </summary>
        private string FilterBlocks(ChangeEventArgs e)
        {
            var searchString = e.Value.ToString();

            var filter = blockList.Where(x => x.BlockName.ToUpper().Contains(searchString.ToUpper()) && x.BlockTypeId == int.Parse(selectedBlockTypeId)).FirstOrDefault();

            if (searchString != "" && filter != null)
            {
                string id = filter.Id.ToString();

                LoadBlockDetails(id);
            }
            else
            {
                LoadBlockDetails("0");
            }

            return searchString;
        }

        /// <summary>
        /// Task search in two modes. With the full task list, a match is passed on by its WorkTask
        /// Id; with the client's own list, a match is passed on by its client-task Id.
        /// LoadWorkTaskDetails reads each kind accordingly, and a value of 0 clears the task.
        /// </summary>
        private string FilterTasks(ChangeEventArgs e)
        {
            var searchString = e.Value.ToString();
            var newEvent = new ChangeEventArgs();
            if (selectedClient.DefaultWorkTasks.Count == 0 || showAllWorkTasks == true)
            {
                var exists = allWorkTasks.Where(x => x.TaskName.ToUpper().Contains(searchString.ToUpper())).FirstOrDefault();

                if (searchString != "" && exists != null)
                {
                    string id = exists.Id.ToString();

                    selectedWorkTask = allWorkTasks.Where(x => x.Id == exists.Id).FirstOrDefault();

                    newEvent.Value = id;
                    LoadWorkTaskDetails(newEvent);
                }
                else
                {
                    newEvent.Value = 0;
                    LoadWorkTaskDetails(newEvent);
                }

            }
            else
            {
                var exists = selectedClient.DefaultWorkTasks.Where(x => x.WorkTask.TaskName.ToUpper().Contains(searchString.ToUpper())).FirstOrDefault();

                if (searchString != "" && exists != null)
                {
                    string id = exists.Id.ToString();

                    newEvent.Value = id;
                    LoadWorkTaskDetails(newEvent);
                }
                else
                {
                    newEvent.Value = 0;
                    LoadWorkTaskDetails(newEvent);
                }
            }

            return searchString;
        }

        /// <summary>
        /// Returns false and sets errorMessage, hiding the ops section and save button, when
        /// vehicle data is missing. Otherwise it opens either the ops section or the save button
        /// and returns true.
        /// </summary>
        private bool CheckVehicles()
        {
            // A block task with hectares needs a vehicle, either already logged on a detail for
            // the same day or as at least one new row.
            if (selectedWorkTask.BlockInfo == true && selectedBlock.BlockHa > 0 && existingVehicle == null && additionalVehicleList.Count == 0)
            {

                showOpsSection = false;
                showSaveButton = false;
                errorMessage = "Please select at least one vehicle";
                return false;
            }

            // When rows exist, a non-block task fails if any row with a chosen vehicle has neither
            // km nor days. A block task fails only when its single row has neither.
            if (showVehicleSection == true && additionalVehicleList.Count > 0 && ((selectedWorkTask.BlockInfo == false && additionalVehicleList.Any(x => x.DailyKm == 0 && x.DayPart == 0 && x.VehicleId != 0)) || (selectedWorkTask.BlockInfo == true && additionalVehicleList.Count == 1 && additionalVehicleList.Any(x => x.DailyKm == 0 && x.DayPart == 0))))
            {
                showOpsSection = false;
                showSaveButton = false;
                errorMessage = "Please fill out either km or days for each vehicle selected.";
                return false;
            }

            // Tasks whose uppercased name contains one of these words need an ops record, so the
            // ops section opens instead of the save button.
            if (selectedWorkTask != null && selectedWorkTask.Id > 0 && selectedWorkTask.TaskName.ToUpper().Contains("FOLIAR") || selectedWorkTask.TaskName.ToUpper().Contains("BASAL") || selectedWorkTask.TaskName.ToUpper().Contains("FASAL") || selectedWorkTask.TaskName.ToUpper().Contains("SQUIRT") || selectedWorkTask.TaskName.ToUpper().Contains("REPELLANT"))
            {
                showOpsSection = true;
            }
            else
            {
                showSaveButton = true;
            }

            return true;
        }

        /// <summary>
        /// An empty rental list passes. Each row needs a nonzero Amount, ItemId, UnitAmount and
        /// Units, and at least one crew member. The error goes to the shared MessageService, not to
        /// errorMessage.
        /// </summary>
        private bool CheckRental()
        {
            MessageService.ErrorMessage = "";

            foreach (var rent in rentalList)
            {
                Console.WriteLine(rent.Amount);
                Console.WriteLine(rent.UnitAmount);
                Console.WriteLine(rent.CrewMembers.Count);
            }

            if (rentalList.Any(x => (x.Amount == 0 || x.ItemId == 0 || x.ItemId == 0 || x.UnitAmount == 0 || x.Units == 0) || x.CrewMembers.Count == 0))
            {
                MessageService.ErrorMessage = "Rental / Reimburesments need types, categories, amounts and selected crew";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks run in order: vehicles, prices, rentals, then date and hours. If all pass, the
        /// ops record is saved, one detail is built per daily crew member, the entry fields are
        /// cleared, the whole timesheet is saved, and remaining hectares, the list, header, status
        /// and block are refreshed. Any early return keeps everything the user entered.
        /// </summary>
        private async Task AddRecord(OpsRecordModel opsModel)
        {
            // Collects only the details built by this call, so the hectare update after the save
            // ignores older details.
            TimesheetModel newDetails = new TimesheetModel();


            if (CheckVehicles() == false)
            {
                return;
            }

            // With priced items, each item needs a positive ItemPrice and an ItemPriceString that
            // parses to a positive number. A delay of 0 leaves the message up until another one
            // replaces it.
            if (timesheetItemList.Count > 0 && billingUnit == 2 && timesheetItemList.Any(d => d.ItemPrice <= 0 || (decimal.TryParse(d.ItemPriceString, out decimal res2) == false || res2 <= 0)))
            {
                MessageDelay("errorMessage", "Please fill out item price or select hourly.", 000);
                return;
            }
            else
            if (timesheetItemList.Count == 0 && billingUnit == 2 && (detailModel.HaPrice <= 0 || (decimal.TryParse(haPrice, out decimal res) == false || res <= 0)))
            {
                // Reached when no items are entered, billing unit is 2, and either
                // detailModel.HaPrice or the bound haPrice text is not positive.
                errorMessage = "Please fill out hectare price or select hourly.";
                return;
            }

            if (CheckRental() == false)
            {
                return;
            }

            vehicleUseList = new List<VehicleUseModel>();
            // Rows left without a vehicle (VehicleId 0) are dropped.
            vehicleUseList.AddRange(additionalVehicleList.Select(h => h).Where(i => i.VehicleId != 0));

            // Because of short-circuiting, CheckHours runs only after the date fits the pay
            // period; a passing CheckHours also opens the vehicle section.
            if (CheckDailyDate(selectedPayPeriodId) == true && CheckHours() == true)
            {

                if (Timesheet == null)
                {
                    Timesheet = new();
                }

                // A pay period Id of 0 marks a timesheet not yet tied to a period. It gets the
                // selected period, this user as lead, and status 1.
                if (Timesheet.PayPeriod.Id == 0)
                {
                    Timesheet.PayPeriod = payPeriods.Where(l => l.Id == int.Parse(selectedPayPeriodId)).FirstOrDefault();
                    Timesheet.CrewLeadId = userId;
                    Timesheet.Status = new TimesheetStatusModel() {Id = 1 };
                }

                // The ops record is saved before any detail is built so each detail can carry its
                // Id. On failure nothing is added, and the ops section and save button stay open
                // for a retry.
                if (opsModel != null)
                {
                    returnedOpsModel = await OpsRecordEndpoint.CreateOpsRecord(opsModel);

                    if(returnedOpsModel != null)
                    {
                        MessageDelay("infoMessage", "Your ops record was saved.", 2000);
                        showOpsSection = false;
                        showSaveButton = false;

                        if (Timesheet.TimesheetOps == null)
                        {
                            Timesheet.TimesheetOps = new List<TimesheetOpsModel>();
                        }

                        Timesheet.TimesheetOps.Add(new TimesheetOpsModel() { OpsRecord = returnedOpsModel });

                    } 
                    else
                    {
                        MessageDelay("errorMessage", "Your ops record was not created. Please try again. You may already have a duplicate ops record.", 2000);
                        showOpsSection = true;
                        showSaveButton = true;
                        return;
                    }

                }

                // Builds details in DailyCrewList order. The first member takes the hectare
                // remainder, the item-count remainder, the 1.1 ha-price factor and the company
                // vehicles.
                foreach (var member in DailyCrewList)
                {
                    // DailyHa comes from CalculateProrate, and HaPrice from CalculateHaRate, or 0
                    // when items are billed instead. Items and rentals come from their per-member
                    // splits, while Hours, Notes and the ops Id are copied whole to each member.
                    TimesheetDetailModel td = new()
                    {
                        Date = dailyRecordDate,
                        CrewMember = member.crewMember.Id,
                        Client = selectedClient.Id,
                        WorkTask = selectedWorkTask.Id,
                        BillingUnit = billingUnit,
                        BlockType = selectedBlockType.Id,
                        Worksite = selectedBlock.Id,
                        DailyHa = CalculateProrate(member, detailModel.DailyHa),
                        HaPrice = (timesheetItemList.Count > 0 ? 0 : CalculateHaRate(detailModel.HaPrice, member)),
                        TimesheetItems = CalculateItems(member, timesheetItemList),
                        RentalList = CalculateRental(member, rentalList),
                        Hours = decimal.Parse(Hours),
                        Notes = Notes,
                        FirstName = member.crewMember.FirstName,
                        LastName = member.crewMember.LastName,
                        OpsRecordId = returnedOpsModel == null? 0 : returnedOpsModel.Id
                    };

                    td.VehicleUse = new List<VehicleUseModel>();

                    if (vehicleUseList.Count > 0)
                    {
                        var crewIds = DailyCrewList.Select(o => o.crewMember.Id).ToList();
                        var companyVehicles = allVehicles.Where(y => y.Personal == false).ToList();
                        var personalVehicles = allVehicles.Where(y => y.Personal == true).ToList();

                        // Company vehicle rows go only on the first member's detail.
                        if (DailyCrewList.IndexOf(member) == 0)
                        {
                            foreach (var vehicle in vehicleUseList)
                            {
                                if (companyVehicles.Select(p => p.Id).Contains(vehicle.VehicleId))
                                {
                                    td.VehicleUse.Add(vehicle);
                                }
                            }
                        }

                        // A member's own personal vehicle row goes on that member's detail. Only
                        // the first personal vehicle owned by the member is looked at, and a row
                        // for a personal vehicle whose owner is not in the daily crew is attached
                        // to no one.
                        var memberVehicle = personalVehicles.Where(r => r.User == member.crewMember.Id).FirstOrDefault();
                        if (memberVehicle != null)
                        {
                            if (vehicleUseList.Where(s => s.VehicleId == memberVehicle.Id).FirstOrDefault() != null)
                            {
                                var myVehicleUse = vehicleUseList.Where(z => z.VehicleId == memberVehicle.Id).FirstOrDefault();
                                td.VehicleUse.Add(myVehicleUse);
                            }
                        }
                    }

                    // Added both to the timesheet that will be saved and to newDetails for the
                    // hectare update.
                    Timesheet.TimesheetDetails.Add(td);
                    newDetails.TimesheetDetails.Add(td);
                }

                additionalVehicleList = new List<VehicleUseModel>();
                vehicleUseList = new();
                rentalList = new();
                showVehicleSection = false;
                timesheetItemList = new List<TimesheetItemModel>();

                // Hours stay hidden when the task has default items or is a block task with
                // hectares, because those paths reveal hours again only after the hectares or
                // items are re-entered.
                if (!(selectedWorkTask.DefaultWorkItems == null || selectedWorkTask.DefaultWorkItems.Count <= 0)
                    || (selectedWorkTask.BlockInfo == true && selectedBlock.BlockHa != 0))
                {
                    showHours = false;
                }

                if (selectedWorkTask.DefaultWorkItems != null && selectedWorkTask.DefaultWorkItems.Count > 0
                    && selectedWorkTask.BlockInfo == true && selectedBlock.BlockHa != 0)
                {
                    showItemSection = false;
                }

                Hours = "";
                Notes = "";
                showSaveButton = false;

                // The whole timesheet is sent, and the returned copy replaces the local one, which
                // carries the saved Ids.
                Timesheet = await TimesheetEndpoint.AddTimesheet(Timesheet);

                dailyHa = "0";
                checkHa = true;
                checkItems = false;

                if (Timesheet != null)
                {
                    int timesheetWorksite = Timesheet.TimesheetDetails[0].Worksite;

                    List<TimesheetDetailModel> worksiteDetailRecords = Timesheet.TimesheetDetails.Where(x => x.Worksite == timesheetWorksite).ToList();
                    decimal sumHa = worksiteDetailRecords.Select(x => x.DailyHa).Sum();

                    // Each new detail with hectares subtracts its DailyHa from the block's
                    // RemainingHa as read from blockList, and stores the result on that block's
                    // dailyHaList entry, which CheckHa then checks against. RemainingHa 10 with a
                    // detail of 1.5 stores 8.5. The block must still be in blockList.
                    foreach (var detail in newDetails.TimesheetDetails)
                    {
                        if (detail.DailyHa > 0)
                        {
                            BlockModel myWorksite = blockList.Where(x => x.Id == detail.Worksite).FirstOrDefault();

                                if (dailyHaList.Count == 0 || dailyHaList.Where(id => id.Id == myWorksite.Id).FirstOrDefault() == null)
                                {
                                    dailyHaList.Add(myWorksite);
                                }

                                BlockModel tempWorksite = dailyHaList.Where(x => x.Id == myWorksite.Id).FirstOrDefault();
                                tempWorksite.RemainingHa = myWorksite.RemainingHa - detail.DailyHa;

                        }
                    }

                    MessageDelay("successMessage", "Your Timesheet Record was added.", 2000);
                }

                // Reloads the vehicle rows from the saved details, so existingVehicle and later
                // checks see what the server stored.
                if (Timesheet != null && Timesheet.TimesheetDetails.Count > 0 && Timesheet.TimesheetDetails[0].VehicleUse != null)
                {
                    
                    vehicleUseList = Timesheet.TimesheetDetails.Where(x => x.VehicleUse != null).SelectMany(x => x.VehicleUse).ToList();
                }

                // Keeps TimesheetList in step so switching back to this pay period finds the saved
                // timesheet: the returned copy replaces the pay period's earlier one. A failed save
                // returns null, which is not listed.
                if (Timesheet != null && !TimesheetList.Contains(Timesheet))
                {
                    TimesheetList.RemoveAll(x => x.PayPeriod.Id == Timesheet.PayPeriod.Id);
                    TimesheetList.Add(Timesheet);
                }

                UpdateHeader();
                await UpdateStatus();

                // A block marked complete is deselected; any other block is reloaded through
                // LoadBlockDetails, which clears the hectares and items and picks the billing unit
                // again.
                if(selectedBlock.Complete == true)
                {
                    selectedBlockId = "0";
                }

                if (selectedBlockId != "0")
                {
                    LoadBlockDetails(selectedBlockId);
                }
            }
        }

        /// <summary>
        /// Status Id 2 counts as submitted. The method does no asynchronous work and returns the
        /// new flag.
        /// </summary>
        private async Task<bool> UpdateStatus()
        {
            if (Timesheet != null && Timesheet.Status.Id == 2)
            {
                submitted = true;
                statusText = "Timesheet is now submitted for payroll.";
            }
            else
            {
                submitted = false;
                statusText = "";
            }

            return submitted;
        }

        /// <summary>
        /// Counts distinct day-of-month numbers, so details on the 3rd, 3rd and 5th give "2"; with
        /// no timesheet it gives "0".
        /// </summary>
        private void UpdateHeader()
        {
            if (Timesheet != null)
            {
                datelist = Timesheet.TimesheetDetails.Select(x => x.Date.Day).ToList();
                TimesheetCount = datelist.Distinct().Count().ToString();
            }
            else
            {
                TimesheetCount = "0";
            }
        }

        /// <summary>
        /// Names come from the current crew first, then from removedUsers. If the id is in neither
        /// while removedUsers has entries, user becomes null and reading its names throws; if
        /// removedUsers is empty, the names are those of a blank UserModel.
        /// </summary>
        private TimesheetDetailModel GetCrewNames(string crewMemberId)
        {
            CrewMemberModel? list = CrewList.Where(x => x.crewMember.Id == crewMemberId).FirstOrDefault();
            string firstName = "";
            string lastName = "";

            UserModel user = new UserModel();
            if (removedUsers.Count > 0)
            {
                user = removedUsers.Where(x => x.Id == crewMemberId).FirstOrDefault();
            }
            if (list != null)
            {
                firstName = list.crewMember.FirstName;
                lastName = list.crewMember.LastName;
            }
            else
            {
                firstName = user.FirstName;
                lastName = user.LastName;
            }

            TimesheetDetailModel detail = new();
            detail.CrewMember = crewMemberId;
            detail.FirstName = firstName;
            detail.LastName = lastName;
            return detail;
        }

        /// <summary>
        /// Because it is async void, callers carry on without waiting. Success and error texts stay
        /// up for the delay, are cleared, and then set the ha and price check flags and clear
        /// checkItems. With a delay of 0 they are never cleared here. Info text is cleared after
        /// its delay and re-renders through InvokeAsync.
        /// </summary>
        private async void MessageDelay(string messageType, string message, int delay)
        {
            if (messageType == "successMessage")
            {
                successMessage = message;
                StateHasChanged();
                if (delay > 0)
                {
                    await Task.Delay(delay);
                    successMessage = "";
                }
                checkHa = true;
                checkHaPrice = true;
                checkItems = false;
                StateHasChanged();
            }

            if (messageType == "errorMessage")
            {
                errorMessage = message;
                StateHasChanged();
                if (delay > 0)
                {
                    await Task.Delay(delay);
                    errorMessage = "";
                }
                checkHa = true;
                checkHaPrice = true;
                checkItems = false;
                StateHasChanged();
            }

            if (messageType == "infoMessage")
            {
                infoMessage = message;
                if (delay > 0)
                {
                    await InvokeAsync(() => StateHasChanged());
                    await Task.Delay(delay);
                }
                infoMessage = "";
                await InvokeAsync(() => StateHasChanged());
            }
        }

        

        /// <summary>
        /// Inclusive range check on the record's date part. The pay period Id must exist in
        /// payPeriods, or the null result throws. Passing clears both error slots; failing sets
        /// only the shared MessageService error.
        /// </summary>
        private bool CheckDailyDate(string payPeriodId)
        {
            var payperiod = payPeriods.Where(x => x.Id == int.Parse(payPeriodId)).FirstOrDefault();

            if (dailyRecordDate.Date >= payperiod.StartDate && dailyRecordDate.Date <= payperiod.EndDate)
            {
                errorMessage = "";
                MessageService.ErrorMessage = "";
                return true;
            }
            else
            {
                MessageService.ErrorMessage = "Your Date is not in the selected Pay Period. Change the date or the Pay Period.";
                return false;
            }
        }

        /// <summary>
        /// Parses the daily hectares. A positive value is capped at the block's remaining hectares
        /// and then reveals the hours, item or price section. An invalid value or one of 0 or less
        /// clears the entry and hides the later sections. Entering 6 with 4 remaining warns, stores
        /// 4 and returns 4.
        /// </summary>
        private decimal CheckHa(ChangeEventArgs e)
        {
            errorMessage = "";

            try
            {

                decimal ha;
                if (decimal.TryParse(e.Value.ToString(), out ha) && ha > 0)
                {

                    // The first hectare entry for a block adds its blockList entry, so later
                    // entries compare against remaining hectares reduced by this page.
                    if (dailyHaList.Where(x => x.Id == selectedBlock.Id).FirstOrDefault() == null)
                    {
                        dailyHaList.Add(blockList.Where(x => x.Id == selectedBlock.Id).FirstOrDefault());
                    }
                    BlockModel blockmodel = dailyHaList.Where(x => x.Id == selectedBlock.Id).FirstOrDefault();

                    if (blockmodel.RemainingHa < ha)
                    {
                        MessageDelay("errorMessage", "There are only " + blockmodel.RemainingHa.ToString() + "ha remaining for this worksite. Daily ha has been adjusted.", 2000);

                        // With nothing left, a second error replaces the first and the method
                        // returns 0 without storing hectares.
                        if (blockmodel.RemainingHa == 0)
                        {
                            MessageDelay("errorMessage", "There are no ha remaining for this worksite. Please choose another worksite.", 2000);
                            checkHa = true;
                            return 0;
                        }

                        if (billingUnit == 2)
                        {
                            showHaPriceSection = true;
                        }

                        ha = blockmodel.RemainingHa;
                        detailModel.DailyHa = ha;
                        checkHa = true;
                        return ha;
                    }

                    // Without a block price, or when billing is not 2, the next step is hours for
                    // tasks without default items and the item section for the rest; otherwise the
                    // ha price must come first.
                    if (selectedBlock.BlockPrice == 0 || billingUnit != 2)
                    {
                        showHaPriceSection = false;

                        if (selectedWorkTask.DefaultWorkItems == null || selectedWorkTask.DefaultWorkItems.Count == 0)
                        {
                            showHours = true;
                        }
                        else
                        {
                            showItemSection = true;
                        }
                    }
                    else
                    {
                        showHaPriceSection = true;
                    }

                    detailModel.DailyHa = ha;
                    dailyHa = ha.ToString();
                    return ha;
                }
                else
                {

                    if (checkHa == false)
                    {
                        MessageDelay("errorMessage", "Please make sure you enter more than 0 ha.", 2000);
                        checkHa = true;
                        StateHasChanged();
                    }
                    else
                    {
                        checkHa = false;
                    }


                    dailyHa = "0";
                    showHours = false;
                    showSaveButton = false;
                    showItemSection = false;
                    showHaPriceSection = false;
                    detailModel.DailyHa = 0;
                    return 0;
                }
            }
            catch
            {
                errorMessage = "Please make sure you enter an decimal number for your daily hectares.";
                dailyHa = "0";
                detailModel.DailyHa = 0;
                showHours = false;
                showSaveButton = false;
                return 0;
            }
        }

        /// <summary>
        /// Skipped once items are entered, since items replace the hectare price. A positive
        /// number, a lone "." (so a decimal point being typed is not rejected, storing 0), or any
        /// text for a task with default items passes. The hours or item section then opens only
        /// while dailyHa is positive.
        /// </summary>
        private decimal CheckHaPrice(ChangeEventArgs e)
        {
            if(timesheetItemList.Count > 0)
            {
                return 0;
            }

            errorMessage = "";
            try
            {
                string value = e.Value.ToString();

                // This local shadows the haPrice property inside the try block, so the text is
                // written through this.haPrice.
                decimal haPrice;

                if (decimal.TryParse(value.ToString(), out haPrice) && (haPrice > 0) || value == "." || selectedWorkTask.DefaultWorkItems.Count > 0)
                {

                    this.haPrice = value;

                    decimal ha;
                    if (decimal.TryParse(dailyHa.ToString(), out ha) && ha > 0)
                    {
                        if (selectedWorkTask.DefaultWorkItems == null || selectedWorkTask.DefaultWorkItems.Count == 0)
                        {
                            showHours = true;
                        }
                        else
                        {
                            showItemSection = true;
                            showHours = false;
                            showSaveButton = false;
                        }
                    }
                    else
                    {
                        showHours = false;
                        showSaveButton = false;
                    }

                    detailModel.HaPrice = haPrice;
                    return haPrice;
                }
                else
                {

                    // For tasks with default items, the price is optional and no error is shown.
                    if (checkHaPrice == false && selectedWorkTask.DefaultWorkItems.Count == 0)
                    {
                        MessageDelay("errorMessage", "Please make sure your ha price is greater than 0.", 2000);
                        checkHaPrice = true;
                        StateHasChanged();
                    }
                    else
                    {
                        checkHaPrice = false;
                    }

                    showHours = false;
                    showSaveButton = false;
                    showItemSection = false;
                    this.haPrice = "0";
                    detailModel.HaPrice = 0;
                    return 0;

                }
            }
            catch
            {
                errorMessage = "Please make sure you enter a decimal number for your hectare price.";
                haPrice = "0";
                detailModel.HaPrice = 0;
                showHours = false;
                showSaveButton = false;
                return 0;
            }
        }

        /// <summary>
        /// Only with billing unit 2 and a positive price does the first daily crew member get the
        /// price times 1.1 while the others get it unchanged: 50 gives 55 and 50. Any other case
        /// gives 0.
        /// </summary>
        private decimal CalculateHaRate(decimal haPrice, CrewMemberModel crewmember)
        {
            if (haPrice > 0 && billingUnit == 2)
            {
                if (DailyCrewList.First() == crewmember)
                {
                    haPrice = haPrice * 1.1m;
                }
            }
            else
            {
                haPrice = 0;
            }

            return haPrice;
        }

        /// <summary>
        /// Both problem flags start true, so a null or empty list never passes. With rows, any
        /// count of 0 fails, and with billing unit 2 so does any price that is 0, unparseable or
        /// not positive. Passing reveals hours. An error text appears only when the offending row
        /// already has an item chosen.
        /// </summary>
        private bool CheckItems(List<TimesheetItemModel> timesheetitemlist)
        {
            parentStateChanged = false;
            checkItems = true;
            checkHaPrice = true;
            checkHa = true;
            bool priorShowHours = showHours;

            try
            {
                bool itemCountZero = true;
                bool itemPriceZero = true;
                errorMessage = "";

                if (timesheetitemlist != null && timesheetitemlist.Count > 0)
                {
                    itemCountZero = timesheetitemlist.Any(x => x.ItemCount == 0);

                    if (billingUnit == 2)
                    {
                        itemPriceZero = timesheetitemlist.Any(x => x.ItemPrice == 0 || decimal.TryParse(x.ItemPriceString, out var result) == false || result <= 0);
                    }
                    else
                    {
                        itemPriceZero = false;
                    }
                }

                if (itemCountZero == false && itemPriceZero == false)
                {
                    errorMessage = "";
                    showHours = true;

                    if (priorShowHours != showHours)
                    {
                        StateHasChanged();
                        parentStateChanged = true;
                    }

                    return true;
                }
                else
                {
                    if (itemCountZero == true && timesheetitemlist.FirstOrDefault(x => x.ItemCount == 0).ItemId != 0)
                    {
                        errorMessage = "Please make sure you enter more than 0 items.";
                    }

                    if (itemPriceZero == true && billingUnit == 2 && timesheetitemlist.FirstOrDefault(x => x.ItemPrice == 0).ItemId != 0)
                    {
                        errorMessage = "Please make sure you enter a price for your items.";
                    }

                    showHours = false;
                    showSaveButton = false;

                    if (priorShowHours != showHours)
                    {
                        StateHasChanged();
                        parentStateChanged = true;
                    }
                }
            }
            catch
            {
                // If an item count's text does not parse as an integer, the count message is
                // shown; otherwise the price message is shown.
                var test = timesheetitemlist.Any(x =>
                {
                    int res = 0;
                    return int.TryParse(x.ItemCount.ToString(), out res) == false;
                });

                errorMessage = test ? "Please make sure you enter an integer for your item count." : "Please make sure you enter an decimal for your item price.";

                showHours = false;
                showSaveButton = false;

                if (priorShowHours != showHours)
                {
                    StateHasChanged();
                    parentStateChanged = true;
                }
            }

            return false;
        }
        /// <summary>
        /// Splits each item count across the crew. Every member but the first gets floor(count /
        /// n), and the first takes what is left, so the counts always total the entered count and
        /// none is negative. Example: 10 items for 3 crew gives 4, 3 and 3; 11 items gives 5, 3
        /// and 3; 3 items for 5 crew gives 3, 0, 0, 0 and 0. Each member's
        /// ItemHours is the full day's Hours divided by the number of item lines.
        /// </summary>
        private List<TimesheetItemModel> CalculateItems(CrewMemberModel crewmember, List<TimesheetItemModel> timesheetItems)
        {
            List<TimesheetItemModel> myTimesheetItems = new();

            foreach (var item in timesheetItems)
            {
                // Zeroes the price on the shared input row itself, so each member's copy carries 0
                // when billing is not 2.
                if(billingUnit != 2)
                {
                    item.ItemPrice = 0;
                }

                // Rounding down keeps the other members' shares within the count. So 5 items for 2
                // crew gives 2 to the second member and 3 to the first.
                int myCount = (int)Math.Floor((decimal)item.ItemCount / DailyCrewList.Count);

                // The first member is matched by reference and takes the remainder of the split.
                if (DailyCrewList.First() == crewmember)
                {
                    myTimesheetItems.Add(new TimesheetItemModel()
                    {
                        ItemId = item.ItemId,
                        ItemTypeId = item.ItemTypeId,
                        ItemCount = item.ItemCount - myCount * (DailyCrewList.Count - 1),
                        ItemPrice = item.ItemPrice,
                        ItemHours = decimal.Parse(Hours) / timesheetItems.Count
                    });
                }
                else
                {
                    myTimesheetItems.Add(new TimesheetItemModel()
                    {
                        ItemId = item.ItemId,
                        ItemTypeId = item.ItemTypeId,
                        ItemCount = myCount,
                        ItemPrice = item.ItemPrice,
                        ItemHours = decimal.Parse(Hours) / timesheetItems.Count
                    });
                }
            }

            return myTimesheetItems;
        }

        /// <summary>
        /// Each rental row is copied whole to every member ticked on it, with UserId set to that
        /// member; amounts are not divided, so a rental of 40 ticked for two members gives each a
        /// row of 40.
        /// </summary>
        private List<RentalReimbursementModel> CalculateRental(CrewMemberModel crewmember, List<RentalReimbursementModel> rentalList)
        {
            List<RentalReimbursementModel> myRentalList = new List<RentalReimbursementModel>();

            foreach (var item in rentalList)
            {
                if (item.CrewMembers.Select(x => x.crewMember.Id).Contains(crewmember.crewMember.Id))
                {
                    myRentalList.Add(new RentalReimbursementModel()
                    {
                        Amount = item.Amount,
                        Description = item.Description,
                        Id = item.Id,
                        ItemId = item.ItemId,
                        Receipt = item.Receipt,
                        ReceiptModified = item.ReceiptModified,
                        ReceiptName = item.ReceiptName,
                        ReceiptType = item.ReceiptType,
                        TaskId = item.TaskId,
                        TimesheetDetailId = item.TimesheetDetailId,
                        UnitAmount = item.UnitAmount,
                        Units = item.Units,
                        UserId = crewmember.crewMember.Id,
                        WorkItemId = item.WorkItemId,
                    });
                }

            }

            return myRentalList;
        }

        /// <summary>
        /// Accepts values above 0 and up to 24. The parsed number is written back as text, so
        /// "08.50" becomes "8.50", and the vehicle section opens. Anything else hides the vehicle,
        /// ops and save sections.
        /// </summary>
        private bool CheckHours()
        {

            try
            {
                bool isNum = decimal.TryParse(Hours, out decimal hours);
                if (isNum && hours > 0 && hours <= 24)
                {
                    Hours = hours.ToString();
                    showVehicleSection = true;
                    errorMessage = "";
                    StateHasChanged();
                    return true;
                }
                else
                {
                    errorMessage = "Please make sure you enter more than 0 hours and less than 24.";
                    showVehicleSection = false;
                    showOpsSection = false;
                    showSaveButton = false;
                }

            }
            catch
            {
                errorMessage = "Please make sure you enter a decimal number for your hours.";
                showOpsSection = false;
                showSaveButton = false;
            }
            return false;
        }

        /// <summary>
        /// A client change resets everything below it: the task, block type, block, hectares,
        /// price, hours, vehicles and notes. "0" clears the client. Any other id must be in
        /// ClientList, and a client without default tasks switches to the full task list.
        /// </summary>
        private void LoadWorkTasks(string clientId)
        {
            taskSearch = "";

            showWorkTaskSection = true;
            errorMessage = "";
            showAllWorkTasks = false;
            showHours = false;
            showVehicleSection = false;
            additionalVehicleList = new List<VehicleUseModel>();
            Hours = "0";
            dailyHa = "0";
            haPrice = "0";
            detailModel.HaPrice = 0;
            detailModel.DailyHa = 0;
            selectedClientWorkTaskId = "0";
            selectedBlockTypeId = "0";
            selectedBlockType = new BlockTypeModel();
            selectedBlockId = "0";
            selectedBlock = new BlockModel();
            showOpsSection = false;
            showSaveButton = false;
            Notes = "";

            if (clientId == "0")
            {
                selectedClientId = "0";
                selectedClient = new ClientModel();
                selectedWorkTask = new WorkTaskModel();

            }
            else
            {
                selectedClientId = clientId;
                selectedClient = ClientList.Where(x => x.Id == int.Parse(selectedClientId)).FirstOrDefault();

                if (selectedClient.DefaultWorkTasks.Count == 0)
                {
                    LoadAllWorkTasks();
                }

                selectedWorkTask = new WorkTaskModel() { DefaultWorkItems = new List<WorkTaskItemModel>() };
                selectedBlockTypeId = "0";
                selectedBlockId = "0";
                selectedBlock = new BlockModel();

            }
        }

        /// <summary>
        /// Clears all block, hour, item and vehicle state, then reads the value. "0" clears the
        /// task, and "all" switches to the full list. Any other value is first tried as a
        /// client-task Id on the selected client, and is read as a WorkTask Id when nothing matches
        /// or the full list is active.
        /// </summary>
        private void LoadWorkTaskDetails(ChangeEventArgs e)
        {
            errorMessage = "";
            blockSearch = "";
            selectedBlockTypeId = "0";
            selectedBlockType = new BlockTypeModel();
            selectedBlockId = "0";
            selectedBlock = new BlockModel();
            showBlockSection = false;
            showHours = false;
            showOpsSection = false;
            showItemSection = false;
            showVehicleSection = false;
            showSaveButton = false;
            additionalVehicleList = new List<VehicleUseModel>();
            timesheetItemList = new List<TimesheetItemModel>();
            Hours = "0";
            dailyHa = "0";
            haPrice = "0";
            detailModel.HaPrice = 0;
            detailModel.DailyHa = 0;
            Notes = "";

            if (e.Value.ToString() == "0")
            {
                selectedWorkTask = new WorkTaskModel();

            }
            else if (e.Value.ToString() == "all")
            {
                LoadAllWorkTasks();
            }
            else
            {
                selectedWorkTask = selectedClient.DefaultWorkTasks.Where(x => x.Id == int.Parse(e.Value.ToString())).FirstOrDefault()?.WorkTask;
                selectedClientWorkTaskId = e.Value.ToString();
                if (selectedWorkTask == null || showAllWorkTasks == true)
                {
                    selectedWorkTask = allWorkTasks.Where(x => x.Id == int.Parse(e.Value.ToString())).FirstOrDefault();
                }

                // The task's default billing unit replaces any earlier choice; the task must have
                // one.
                billingUnit = selectedWorkTask.DefaultBillingUnit.Id;
                if (selectedWorkTask.BlockInfo == false)
                {
                    if (selectedWorkTask.DefaultWorkItems.Count > 0)
                    {
                        showItemSection = true;
                        showHours = false;
                        showSaveButton = false;
                        StateHasChanged();
                    }
                    else
                    {
                        showHours = true;
                    }
                }
                else
                {
                    // Block types must match a word of the task name, be unarchived and belong to
                    // the client. More than one leaves the choice to the user, and exactly one is
                    // selected automatically. None clears the task and shows an error.
                    var myBlockTypes = filteredBlockTypeList.Where(x => x.Archived == false && x.ClientId == selectedClient.Id).ToList();

                    if (myBlockTypes.Count > 1)
                    {
                        selectedBlockType = new BlockTypeModel();
                        showBlockSection = false;
                    }

                    if (myBlockTypes.Count == 1)
                    {
                        selectedBlockType = myBlockTypes[0];
                    }

                    if (myBlockTypes.Count == 0)
                    {
                        errorMessage = "This task requires a worksite, but there are no worksites for this client. Select a new client or task or contact your administrator. ";
                        selectedWorkTask = new WorkTaskModel();
                        selectedBlockType = new BlockTypeModel();
                        selectedBlock = new BlockModel();
                    }
                    else
                    {
                        selectedBlockTypeId = selectedBlockType.Id.ToString();
                    }
                }
            }

        }

        /// <summary>
        /// Switches to the full task list with no task chosen and clears the task-dependent block
        /// and hectare fields; unlike LoadWorkTasks, it keeps the hours and vehicle rows.
        /// </summary>
        private void LoadAllWorkTasks()
        {
            selectedClientWorkTaskId = "0";
            dailyHa = "0";
            haPrice = "0";
            detailModel.HaPrice = 0;
            detailModel.DailyHa = 0;
            selectedWorkTask = new WorkTaskModel();
            showAllWorkTasks = true;
            selectedBlockTypeId = "0";
            selectedBlockType = new BlockTypeModel();
            selectedBlockId = "0";
            selectedBlock = new BlockModel();
        }

        public async Task CreateTimeSheet()
        {
        }

        /// <summary>
        /// A block type change clears the items and the chosen block. Here the block, and for "0"
        /// the block type too, become null rather than empty models.
        /// </summary>
        private void LoadBlocks(ChangeEventArgs e)
        {
            timesheetItemList = new List<TimesheetItemModel>();
            blockSearch = "";
            showHours = false;
            showSaveButton = false;
            selectedBlockTypeId = e.Value.ToString();

            if (e.Value.ToString() == "0")
            {
                selectedBlockType = null;
                selectedBlock = null;
                selectedBlockId = "0";
            }
            else
            {
                selectedBlockType = filteredBlockTypeList.Where(x => x.Id == int.Parse(selectedBlockTypeId)).FirstOrDefault();
                selectedBlock = null;
                selectedBlockId = "0";
            }
        }

        /// <summary>
        /// Clears the hectares, items and later sections, then loads the block by Id. Its price
        /// becomes the haPrice text, and unless the user picked a billing unit by hand, a priced
        /// block forces billing 2 and an unpriced one takes the task default. Block price 120 gives
        /// "120" and unit 2.
        /// </summary>
        private void LoadBlockDetails(string blockId)
        {
            dailyHa = "0";
            checkHa = true;
            showHaPriceSection = false;
            showHours = false;
            showSaveButton = false;
            selectedBlockId = blockId;
            timesheetItemList = new List<TimesheetItemModel>();

            if (blockId == "0")
            {
                selectedBlock = null;
            }
            else
            {
                selectedBlock = blockList.Where(x => x.Id == int.Parse(selectedBlockId)).FirstOrDefault();
                haPrice = selectedBlock.BlockPrice.ToString();

                if(billingUnitChanged == false)
                {
                    if(selectedBlock.BlockPrice > 0)
                    {
                        billingUnit = 2;
                    } 
                    else
                    {
                        billingUnit = selectedWorkTask.DefaultBillingUnit.Id;
                    }
                }
            }
        }

        /// <summary>
        /// Unparseable text lands in the catch. A positive number reveals hours, and anything else
        /// hides hours and the save button.
        /// </summary>
        private void ShowHours(ChangeEventArgs e)
        {
            errorMessage = "";
            try
            {
                decimal.Parse(e.Value.ToString());
                if (decimal.Parse(e.Value.ToString()) > 0)
                {
                    showHours = true;
                }
                else
                {

                    showHours = false;
                    showSaveButton = false;
                }
            }
            catch
            {
                errorMessage = "Your number is in an incorrect format.";
                showHours = false;
                showSaveButton = false;
            }
        }

        /// <summary>
        /// Once the hours are valid, ops-record tasks run CheckVehicles and then build the ops
        /// query; other tasks show the save button when CheckVehicles passes. OpenOpsRecord
        /// contains no await, so it finishes before the call returns even though its task is not
        /// awaited.
        /// </summary>
        private void ShowVehicles(string e)
        {
            var priorAdditionalList = additionalVehicleList;
            if (CheckHours() == true)
            {
                showVehicleSection = true;

                if (selectedWorkTask != null && selectedWorkTask.Id > 0 && selectedWorkTask.TaskName.ToUpper().Contains("FOLIAR") || selectedWorkTask.TaskName.ToUpper().Contains("BASAL") || selectedWorkTask.TaskName.ToUpper().Contains("FASAL") || selectedWorkTask.TaskName.ToUpper().Contains("SQUIRT") || selectedWorkTask.TaskName.ToUpper().Contains("REPELLANT"))
                {
                    if (CheckVehicles() == true)
                    {
                        showOpsSection = true;
                        OpenOpsRecord();
                        showSaveButton = false;
                    }
                }
                else
                {
                    if (CheckVehicles() == true)
                    {
                        showSaveButton = true;
                    }
                }
            }
            else
            {
                showVehicleSection = false;
                showSaveButton = false;
            }
        }

        /// <summary>
        /// A checked value whose text is "TRUE" adds the member if absent, at the front when it is
        /// the lead; any other value removes it. The user must be in CrewList. Vehicle rows are
        /// cleared because the allowed vehicles depend on the crew.
        /// </summary>
        private void FilterCrewList(UserModel user, object checkedValue)
        {
            string checkValue = checkedValue.ToString().ToUpper();
            var crewMember = CrewList.Where(x => x.crewMember.Id == user.Id).FirstOrDefault();

            if (checkValue == "TRUE" && DailyCrewList.Contains(crewMember) == false)
            {
                if (crewMember.IsLead == true)
                {
                    DailyCrewList.Insert(0, crewMember);
                }
                else
                {
                    DailyCrewList.Add(crewMember);
                }
            }
            else
            {
                DailyCrewList.Remove(crewMember);
            }


            // With the signed-in user in the daily crew, the lead-first order used at load is
            // applied; without them, everyone is sorted by first name.
            if (DailyCrewList.Select(x => x.crewMember.Id).Contains(userId) == true)
            {
                DailyCrewList = DailyCrewList.OrderByDescending(x => x.crewMember.IsLead == true ? 1 : 0).ToList();
                DailyCrewList = DailyCrewList.Take(1).Concat<CrewMemberModel>(DailyCrewList.Skip(1).OrderBy(x => x.crewMember.FirstName)).ToList();
            }
            else
            {
                DailyCrewList = DailyCrewList.OrderBy(x => x.crewMember.FirstName).ToList();
            }

            additionalVehicleList = new List<VehicleUseModel>();

            UpdateCrewLabel();
        }

        /// <summary>
        /// An empty crew shows an error and drops the rentals, which need crew members. Otherwise
        /// it rebuilds the name label and the vehicle list for this crew.
        /// </summary>
        private void UpdateCrewLabel()
        {
            errorMessage = "";
            crewList = "";

            if (DailyCrewList.Count > 0)
            {
                errorMessage = "";
                crewList = string.Join(", ", DailyCrewList.Select(x => x.crewMember.FirstName).ToArray());

                vehicleList = allVehicles.Where(x => x.Personal == false || DailyCrewList.Select(y => y.crewMember.Id).Contains(x.User)).ToList();
            }
            else
            {
                infoMessage = "";
                errorMessage = "Select at least one Crew member";
                rentalList = new List<RentalReimbursementModel>();
            }
        }

        /// <summary>
        /// Clears the entry down to the client through LoadWorkTasks("0"); nothing in it is
        /// awaited.
        /// </summary>
        private async Task ResetFields()
        {
            dailyHa = "0";
            showItemSection = false;
            timesheetItemList = new List<TimesheetItemModel>();

            Hours = "0";
            selectedVehicleId = "0";
            ChangeEventArgs e = new ChangeEventArgs();
            e.Value = 0;
            additionalVehicleList = new List<VehicleUseModel>();
            showVehicleSection = false;
            LoadWorkTasks("0");
        }

        /// <summary>
        /// Stamps the period, lead and the given status Id onto the current timesheet, which must
        /// not be null, and sends it. On success the status is refreshed and the form cleared; a
        /// false result shows an error.
        /// </summary>
        private async Task SubmitTimesheet(int id)
        {
            Timesheet.PayPeriod = payPeriods.Where(x => x.Id == int.Parse(selectedPayPeriodId)).FirstOrDefault();
            Timesheet.CrewLeadId = userId;
            Timesheet.Status = new TimesheetStatusModel() { Id = id};
            bool result = await TimesheetEndpoint.SubmitTimesheet(Timesheet);

            if (result == true)
            {
                await UpdateStatus();
                await ResetFields();
            }
            else
            {
                errorMessage = "Your timesheet has already been submitted";
            }
        }

        /// <summary>
        /// Clears the date error only when the record date fits the new period; a mismatch is not
        /// reported here. The listed timesheet for the period becomes current, or a new unsaved one
        /// in status 1, which AddRecord saves and adds to TimesheetList.
        /// </summary>
        private async void ChangePayPeriod(ChangeEventArgs e)
        {
            var payPeriod = payPeriods.Where(x => x.Id == int.Parse(e.Value.ToString())).FirstOrDefault();
            if (dailyRecordDate.Date >= payPeriod.StartDate && dailyRecordDate.Date <= payPeriod.EndDate)
            {
                errorMessage = "";
                MessageService.ErrorMessage = "";
            }

            selectedPayPeriodId = e.Value.ToString();
            Timesheet = TimesheetList.Where(x => x.PayPeriod.Id == int.Parse(selectedPayPeriodId)).FirstOrDefault();

            if(Timesheet == null)
            {
                Timesheet = new();
                Timesheet.PayPeriod = payPeriods.Where(x => x.Id == int.Parse(selectedPayPeriodId)).FirstOrDefault();
                Timesheet.CrewLeadId = userId;
                Timesheet.Status = new TimesheetStatusModel() { Id = 1 };
            }

            UpdateHeader();
            await UpdateStatus();
        }

        /// <summary>
        /// Each member's share is round4(ProRate × D / n + remainder / n), where the remainder is D
        /// minus the sum of ProRate × D / n. The first member also takes whatever the rounded
        /// shares miss, so the shares total D. With ProRates 1 and 0.5 and D = 3, the shares are
        /// 1.875 and 1.125. With three ProRates of 1 and D = 1, they are 0.3334, 0.3333 and 0.3333.
        /// </summary>
        private decimal CalculateProrate(CrewMemberModel crewmember, decimal dailyha)
        {
            decimal remainder = 0;
            decimal subtotal = DailyCrewList.Select(x => x.ProRate * (dailyha / DailyCrewList.Count)).ToList().Sum();
            remainder = dailyha - subtotal;
            decimal altsubtotal = DailyCrewList.Select(x => Decimal.Round((x.ProRate * (dailyha / DailyCrewList.Count)) + (remainder / DailyCrewList.Count), 4)).ToList().Sum();
            decimal tryMe = 0;
            decimal newDailyCrew = Decimal.Round((crewmember.ProRate * dailyha) / DailyCrewList.Count + remainder / DailyCrewList.Count, 4);
            if (DailyCrewList.First() == crewmember)
            {
                tryMe = dailyha - altsubtotal + newDailyCrew;
            }
            else
            {
                tryMe = newDailyCrew;
            }
            return tryMe;
        }

        /// <summary>
        /// Acts when the current unit differs from the task default or the requested unit differs
        /// from the current one; otherwise nothing changes. Acting marks the choice as manual so
        /// LoadBlockDetails keeps it, resets the price text and check flag, and keeps a positive
        /// dailyHa text ("0" when zero or invalid).
        /// </summary>
        public int ChangeBillingUnit(int billingunit)
        {
            var prevValue = billingUnit;

            if (billingUnit != selectedWorkTask.DefaultBillingUnit.Id || prevValue != billingunit)
            {


                billingUnitChanged = true;
                checkHaPrice = false;
                haPrice = "0";
                dailyHa = Decimal.TryParse(dailyHa, out decimal dha) ? dha == 0 ? "0" : dailyHa : "0";
                StateHasChanged();
                billingUnit = billingunit;
                return billingunit;
            }
            else
                return billingUnit;

            
        }

        /// <summary>
        /// Only the values are joined, in the dictionary's enumeration order, so readers depend on
        /// position: ticks, user, client, block type, block, area, task name, timesheet Id. A task
        /// name containing '&amp;' shifts the later positions.
        /// </summary>
        private async Task OpenOpsRecord()
        {
            var opsParameters = new Dictionary<string, string>()
            {
                { "date", dailyRecordDate.Ticks.ToString() },
                { "user", userId },
                { "client", selectedClientId },
                { "blocktype", selectedBlockTypeId },
                { "block", selectedBlockId },
                { "area", detailModel.DailyHa.ToString() },
                { "task", selectedWorkTask.TaskName },
                { "timesheetid", Timesheet == null ? "0" : Timesheet.Id.ToString() }
            };

            queryString = string.Join("&", opsParameters.Select(x => x.Value));
        }

        /// <summary>
        /// Tests the date already held against the selected period before taking the new one. The
        /// chosen date gets the current clock time appended before parsing, and the ops model, when
        /// set, takes the same value.
        /// </summary>
        public async void DateChanged(ChangeEventArgs e)
        {
            if (CheckDailyDate(selectedPayPeriodId) == true)
            {
                string timeNow = DateTime.Now.ToString("hh:mm:ss.ss");
                dailyRecordDate = DateTime.Parse(e.Value.ToString() + " " + timeNow);

                if (opsModel != null)
                {
                    opsModel.Date = dailyRecordDate;
                }
            }
        }

        /// <summary>
        /// Writes ten values in the positions OnInitializedAsync reads back: pay period, date as
        /// yyyy-MM-dd, client, client-task id, task, block, crew lead, showData, showFilters and
        /// filterString. A null filterString joins as empty.
        /// </summary>
        private string CreateReturnString()
        {
            var returnParameters = new Dictionary<string, string>()
            {
                { "selectedPayPeriodId", selectedPayPeriodId },
                { "startDate", dailyRecordDate.ToString("yyyy-MM-dd") },
                { "client", selectedClientId },
                { "clientWorkTask", selectedClientWorkTaskId },
                { "task", selectedWorkTask.Id.ToString() },
                { "block", selectedBlockId },
                { "crewLead", userId },
                { "showData", showData.ToString() },
                { "showFilters", showFilters.ToString() },
                { "filterString", filterString }
            };

            queryString = string.Join("&", returnParameters.Select(x => x.Value));
            return queryString;
        }
    }
}
