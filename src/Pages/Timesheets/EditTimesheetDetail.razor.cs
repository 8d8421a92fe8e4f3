/*
 * Loads one timesheet detail into an edit form for a user in the Lead role, checks the edits and
 * posts them back. OnInitializedAsync fetches the pay periods, the user's timesheet, the detail
 * named by DetailId, the crew, the vehicles, the work task and the block, and copies the detail's
 * vehicle uses, items and rentals into working lists that the form edits. SaveDetail checks those
 * lists, writes them back onto detailModel and posts it, then navigates to /newtimesheet/ plus
 * queryString on success. The loadFailed flag set during loading blocks every save, and the hours
 * helpers split the detail's hours evenly across its items.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using JalvoDor.Components;
using JalvoDor.Services;
using System.Web;


namespace JalvoDor.Pages.Timesheets
{
    [Authorize(Roles = "Lead")]
    [Route("/edittimesheetdetail/{userId}/{TimesheetPayperiodId}/{DetailId}/{fullName}/{clientName}/{taskName}/{queryString}/{opsId}/{*block}")]
    public partial class EditTimesheetDetail
    {

        [CascadingParameter] public Task<AuthenticationState> AuthState { get; set; }
        /// <summary>
        /// Parsed with int.Parse during loading, so a non-numeric route value throws into the catch
        /// there and sets loadFailed.
        /// </summary>
        [Parameter] public string TimesheetPayperiodId { get; set; }

        /// <summary>
        /// Also parsed with int.Parse and matched against the timesheet's detail ids; with no
        /// match, detailModel becomes null and the next line throws into the catch.
        /// </summary>
        [Parameter] public string DetailId { get; set; }
        [Parameter] public string userId { get; set; }
        /// <summary>
        /// Overwritten from the loaded detail; a value of 2 makes a nonzero price required on every
        /// item, both in SaveDetail and in CheckItems.
        /// </summary>
        [Parameter] public int billingUnit { get; set; }
        /// <summary>
        /// Set true by RefreshMe and reset to false at the start of CheckItems.
        /// </summary>
        [Parameter] public bool parentStateChanged { get; set; }
        [Parameter] public int Value { get; set; }

        [Parameter] public string fullName { get; set; }

        [Parameter] public string clientName { get; set; }
        [Parameter] public string taskName { get; set; }
        [Parameter] public string block { get; set; }
        /// <summary>
        /// Appended unchanged to /newtimesheet/ when the save succeeds.
        /// </summary>
        [Parameter] public string queryString { get; set; }

        [Parameter] public string opsId { get; set; }
        [Parameter] public string selectedVehicleId { get; set; }

        [Inject] private JalvoDor.Services.IComponentRefresh ComponentRefresh { get; set; }

        [Inject] private TimesheetDetailService TimesheetDetailService { get; set; }
        [Inject] NavigationManager NavManager { get; set; }
        [Inject] private IVehicleEndpoint VehicleEndpoint { get; set; }
        [Inject] private IBlockEndpoint BlockEndpoint { get; set; }
        [Inject] private IBlockTypeEndpoint BlockTypeEndpoint { get; set; }
        [Inject] private IWorkTaskEndpoint WorkTaskEndpoint { get; set; }
        [Inject] private IClientEndpoint ClientEndpoint { get; set; }
        [Inject] private ITimesheetEndpoint TimesheetEndpoint { get; set; }
        [Inject] private IUserEndpoint UserEndpoint { get; set; }
        [Inject] private ICrewListEndpoint CrewListEndpoint { get; set; }

        private string userName;
        private BlockModel selectedBlock;
        private string errorMessage;
        private string infoMessage;
        private string successMessage;
        private string warningMessage;
        private decimal Hours;
        private decimal haPrice;

        public WorkTaskModel selectedWorkTask = new();
        private bool isAuthenticated = false;

        public UserModel CrewLead = new UserModel();
        public UserModel crewMember = new UserModel();
        public List<UserModel> removedUsers = new List<UserModel>();
        public List<CrewMemberModel> CrewList = new List<CrewMemberModel>();
        public List<CrewMemberModel> DailyCrewList = new List<CrewMemberModel>();
        public List<CrewMemberModel> editDailyCrewList = new List<CrewMemberModel>();
        public List<UserModel> allUsers = new List<UserModel>();

        private List<VehicleUseModel> vehicleUseList = new List<VehicleUseModel>();
        private List<TimesheetModel> TimesheetList = new();
        private List<PayPeriodModel> payPeriods = new();
        private bool showVehicleSection = false;
        private List<VehicleModel> allVehicles = new();
        private List<VehicleModel> vehicleList = new();
        /// <summary>
        /// The detail's vehicle uses tagged with a DayType; SaveDetail keeps only rows with a
        /// nonzero VehicleId.
        /// </summary>
        private List<VehicleUseModel> additionalVehicleList = new();
        private VehicleUseModel vehicleUseModel = new VehicleUseModel();

       

        public TimesheetModel timesheetModel = new TimesheetModel();
        public TimesheetDetailModel detailModel = new TimesheetDetailModel();
        public List<TimesheetItemModel> timesheetItemList = new List<TimesheetItemModel>();
       private bool showItemSection = false;
        /// <summary>
        /// Set when any loading step throws; SaveDetail then refuses to post a partly loaded
        /// detail.
        /// </summary>
        private bool loadFailed;

        public List<RentalReimbursementModel> rentalList = new List<RentalReimbursementModel>();

        /// <summary>
        /// Working copy of the detail's DailyHa, written back to detailModel only inside
        /// SaveDetail.
        /// </summary>
        private decimal dailyHa { get; set; }
        private bool checkHaPrice { get; set; }
        private bool checkHa { get; set; }
        private bool checkItems { get; set; }
        protected override async Task OnInitializedAsync()
        {
            try
            {
                payPeriods = await TimesheetEndpoint.GetCurrentPayPeriods();

                // The timesheet ids from every current pay period are used below to fetch users
                // removed from the crew.
                TimesheetList = await TimesheetEndpoint.GetTimesheetList(payPeriods, userId);
                var timesheetIds = TimesheetList.Select(x => x.Id).ToList();
                timesheetModel = await TimesheetEndpoint.GetTimesheet(int.Parse(TimesheetPayperiodId), userId); 

                detailModel = timesheetModel.TimesheetDetails.Where(x => x.Id == int.Parse(DetailId)).FirstOrDefault();
                billingUnit = detailModel.BillingUnit;
                dailyHa = detailModel.DailyHa;

                CrewLead = await TimesheetEndpoint.GetUserById(userId);
                CrewList = CrewLead.CrewList.CrewMembers.ToList();

                removedUsers = await TimesheetEndpoint.GetRemovedUsers(timesheetIds);

                // Current crew members and removed users are merged, so a detail for a member who
                // has since left the crew can still be shown and selected.
                allUsers.AddRange(CrewList.Select(x => x.crewMember).ToList());
                allUsers.AddRange(removedUsers);

                allUsers = allUsers.OrderBy(x => x.FirstName).ToList();

                crewMember = await TimesheetEndpoint.GetUserById(detailModel.CrewMember);
                if (detailModel.RentalList?.Count > 0) 
                {
                    this.rentalList = detailModel.RentalList;
                }
                // Holds only the detail's own crew member.
                editDailyCrewList.Add(new CrewMemberModel { crewMember = crewMember });

                // Adds every known user who has a detail in this timesheet with the same Date; the
                // comparison uses the full DateTime, time of day included.
                foreach (var user in allUsers.Where(x => timesheetModel.TimesheetDetails.Where(y => y.Date == detailModel.Date).Select(a => a.CrewMember).ToList().Contains(x.Id)).ToList())
                {
                    DailyCrewList.Add(new CrewMemberModel { crewMember = user });
                }
                vehicleUseList = detailModel.VehicleUse.ToList();
                timesheetItemList = detailModel.TimesheetItems.ToList();
               

                allVehicles = await VehicleEndpoint.GetAll();
                // Offers shared vehicles plus the personal vehicles owned by the detail's crew
                // member.
                vehicleList = allVehicles.Where(x => x.Personal == false || detailModel.CrewMember == x.User).ToList();

                if (detailModel.VehicleUse.Count > 0)
                {
                    additionalVehicleList = detailModel.VehicleUse.ToList();

                    foreach (var vehicleUse in additionalVehicleList)
                    {
                        // A use with distance recorded is shown as a per-km entry; zero or
                        // negative DailyKm falls back to a per-day entry.
                        if (vehicleUse.DailyKm > 0)
                        {
                            vehicleUse.DayType = "kmRate";
                        }
                        else
                        {
                            vehicleUse.DayType = "dayRate";
                        }
                    }
                }

                // Resets the vehicle picker so no vehicle is preselected.
                selectedVehicleId = "0";
                showVehicleSection = true;

                selectedWorkTask = await WorkTaskEndpoint.GetWorkTaskByID(detailModel.WorkTask);
                selectedBlock = await BlockEndpoint.GetBlockById(detailModel.Worksite);

                if (detailModel.TimesheetItems.Count > 0)
                {
                    timesheetItemList = detailModel.TimesheetItems.ToList();

                    foreach (var item in timesheetItemList)
                    {
                        // Each saved item is matched to the default work item group whose assigned
                        // items contain its ItemId. An item in no group, such as one whose group the
                        // task no longer lists, keeps no group and the item editor shows none.
                        item.SelectedItemGroupId = selectedWorkTask.DefaultWorkItems.Where(x => x.WorkItem.AssignedItems.Select(y => y.Id).Contains(item.ItemId)).FirstOrDefault()?.WorkItem.Id.ToString();
                        item.ItemPriceString = item.ItemPrice.ToString();
                    }
                }

                showItemSection = true;

                // From here on, each RefreshRequested event re-renders this page through
                // RefreshMe.
                ComponentRefresh.RefreshRequested += RefreshMe;


            }
            catch (Exception ex)
            {
                // A failed step leaves the page partly loaded, so it says so and blocks saving; a
                // missing detail leaves an empty model for the form.
                Console.WriteLine(ex.Message);
                loadFailed = true;
                detailModel ??= new TimesheetDetailModel();
                errorMessage = "The timesheet detail could not be loaded. Please reload the page.";
            }
        }
        private void RefreshMe()
        {
            // Re-renders this page and flags that a refresh request arrived.
            StateHasChanged();
            parentStateChanged = true;

        }
        private async Task SaveDetail()
        {
            errorMessage = "";
            if (loadFailed)
            {
                errorMessage = "The timesheet detail could not be loaded. Please reload the page.";
                return;
            }
            
                
                // The count and price checks cover every row, including rows with ItemId 0 that
                // are filtered out before posting.
                if (timesheetItemList.Any(x => x.ItemCount == 0))
                {
                    errorMessage = "Please enter an item count for each item.";
                    return;
                }

                // make sure there's an item price for this billing unit.
            
            if (billingUnit == 2 && timesheetItemList.Any(x => x.ItemPrice == 0))
                {
                    // Reached only when billingUnit is 2 and some item has a zero price.
                    errorMessage = "Please enter an item price for each item.";
                    return;
                }

           
            // CheckRental sets its own error message, and on success it stamps each rental with
            // the crew member's id before the rentals are copied onto the detail.
            if (!CheckRental())
            {
                return;
            }


            detailModel.DailyHa = dailyHa;
            // Rows still on the placeholder id 0 are dropped so they are not posted.
            detailModel.VehicleUse = additionalVehicleList.Where(x => x.VehicleId != 0).ToList();
            detailModel.TimesheetItems = timesheetItemList.Where(x => x.ItemId != 0).ToList();
            detailModel.RentalList = this.rentalList;

            errorMessage = "";

            // save the edited timesheet detail
            var savedDetail = await TimesheetEndpoint.EditTimesheetDetail(detailModel);

            if (savedDetail != null)
            {
                // The second and third arguments are forceLoad and replace, so this is an in-app
                // navigation that adds a history entry.
                NavManager.NavigateTo($"/newtimesheet/" + queryString, false, false);
            }
            else
            {
                // A null result from the endpoint counts as failure; the form stays filled so the
                // user can retry.
                errorMessage = "Your timesheet was not updated. Please try again. You may already have a timesheet with that Id";
            }
        }


        /// <summary>
        /// Caps a requested daily area at what the block has left plus what this detail already
        /// recorded, because that recorded amount is freed when it is replaced. With 5 remaining, 2
        /// recorded and 10 requested, 5 + 2 - 10 = -3, so 7 is returned; a request of 6 gives 1 and
        /// is returned unchanged.
        /// </summary>
        private decimal CheckDailyHa(decimal dailyHa)
        {
            decimal remainingHa = selectedBlock.RemainingHa;
            decimal totalAvailable = remainingHa + detailModel.DailyHa - dailyHa;

            if (totalAvailable < 0)
            {
                dailyHa = remainingHa + detailModel.DailyHa;
            }
            return dailyHa;
        }

        /// <summary>
        /// Returns true only when every item has a nonzero count and, for billing unit 2, a nonzero
        /// price, and in that case it also gives each item an even share of detailModel.Hours. Both
        /// flags below start true, so a null or empty list never passes. An error message is set
        /// only when the first offending item has a nonzero ItemId, and any exception is reported
        /// as an item count problem.
        /// </summary>
        private bool CheckItems(List<TimesheetItemModel> timesheetitemlist)
        {
           
            parentStateChanged = false;
            checkItems = true;
            checkHaPrice = true;
            checkHa = true;

                try
                {
                    bool dailycanReturn = true;
                    bool haCanReturn = true;
                    errorMessage = "";
                    if (timesheetitemlist != null && timesheetitemlist.Count > 0)
                    {
                        // The flag is true when a problem exists: some item has a count of zero.
                        dailycanReturn = timesheetitemlist.Any(x => x.ItemCount == 0);
                        if (billingUnit == 2)
                        {
                            haCanReturn = timesheetitemlist.Any(x => x.ItemPrice == 0);
                        }
                        else
                        {
                            // Other billing units need no price, so the price check passes.
                            haCanReturn = false;
                        }
                    }

                    if (!dailycanReturn && !haCanReturn)
                    {
                        errorMessage = "";
                        foreach (var i in timesheetitemlist)
                        {
                            // Splits the hours evenly; 8 hours over 3 items gives each about
                            // 2.667, as a decimal.
                            i.ItemHours = detailModel.Hours / timesheetitemlist.Count();
                        }
                        return true;
                    }


                    // make sure daily items are greater than 0
                    if (dailycanReturn)
                    {
                        var dailyItem = timesheetitemlist.Where(x => x.ItemCount == 0).FirstOrDefault();
                        // A blank row with ItemId 0 still fails the check but sets no message.
                        if (dailyItem.ItemId != 0)
                            errorMessage = "Please make sure you enter more than 0 items.";
                    }
                    

                    // make sure there's an item price for this billing unit.
                    if (haCanReturn)
                    {
                        if (billingUnit == 2)
                        {
                            var dailyItem = timesheetitemlist.Where(x => x.ItemPrice == 0).FirstOrDefault();
                            if (dailyItem.ItemId != 0)
                                errorMessage = "Please make sure you enter a price for your items.";
                        }

                    }
                    

                }
                catch
                {
                    errorMessage = "Please make sure you enter an integer for your item count.";
                }
            
            return false;   
        }

        /// <summary>
        /// Keeps the picked day and takes the time of day from the local clock; a day picked at
        /// 14:05:30 is stored as that day at 14:05:30.
        /// </summary>
        public void DateChanged(DateTime d)
        {
            string dateString = d.ToString("yyyy-MM-dd");
            string timeString = DateTime.Now.ToString("HH:mm:ss");
            detailModel.Date = DateTime.Parse(dateString + " " + timeString);
        }

        private void HoursChanged(decimal hours)
        {
            detailModel.Hours = hours;

            if (detailModel.TimesheetItems != null && detailModel.TimesheetItems.Count() > 0)
            {
                foreach (var i in detailModel.TimesheetItems)
                {
                    // Uses the detail's own item collection, not timesheetItemList; 7.5 hours over
                    // 2 items gives 3.75 each.
                    i.ItemHours = hours / detailModel.TimesheetItems.Count();
                }
            }
        }

        private void CheckVehicles()
        {
        }

        /// <summary>
        /// Rejects the list if any rental has a zero Amount, ItemId, UnitAmount or Units, or has no
        /// crew members; an empty list passes.
        /// </summary>
        private bool CheckRental()
        {
            errorMessage = "";
            if (rentalList.Any(x => x.Amount == 0 ||
                                    x.ItemId == 0 ||
                                    x.ItemId == 0 ||
                                    x.UnitAmount == 0 ||
                                    x.Units == 0 ||
                                    x.CrewMembers.Count == 0))
            {
                errorMessage = "Rental / Reimbursements need types, categories and amounts";
                return false;
            }

            foreach (var r in rentalList)
            {
                // Each rental is assigned to the detail's crew member, whatever user id it carried
                // before.
                r.UserId = crewMember.Id;
            }

            return true; 

        }
    }
}
