/*
 * Loads one saved timesheet detail line for a crew lead's timesheet, lets the user edit it in a
 * hand-built form (date, crew member, client, task, worksite, units, hectares, hours, notes,
 * vehicles, items and rentals), and posts it back through the timesheet endpoint.
 * OnInitializedAsync fetches the pay periods, the lead's timesheets, the timesheet holding the
 * route's TimesheetId and the detail matching DetailId, then fills the lookup lists, reusing
 * client and task lists cached on TimesheetDetailService. BuildRenderTree and BuildFormContent
 * bind inputs to detailModel, and the Change handlers reset fields that depend on the one that
 * changed. The vehicle, item and rental child components receive this component's own list
 * instances. SaveDetail runs its checks in order, copies those lists into detailModel, saves, and
 * on success returns to the summary page with the route's queryString.
 */
using System.Linq.Expressions;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using static JalvoDor.Services.TimesheetDetailService;

namespace JalvoDor.Pages.Reports;

/// <summary>
/// Only users in the Lead role can open the page. Every route segment binds to a parameter. The
/// trailing catch-all block takes the rest of the path, slashes included. fullName, clientName,
/// taskName and block are only echoed back into the Edit Ops Record link.
/// </summary>
[Authorize(Roles = "Lead")]
[Route("/edittimesheetsummarydetail/{userId}/{TimesheetId}/{DetailId}/{fullName}/{clientName}/{taskName}/{queryString}/{opsId}/{*block}")]
public class EditTimesheetSummaryDetail : ComponentBase
{
    /// <summary>
    /// Its RefreshRequested event is subscribed to RefreshMe at the end of a successful load, so
    /// another part of the app can ask this page to re-render.
    /// </summary>
    [Inject]
    private JalvoDor.Services.IComponentRefresh ComponentRefresh { get; set; }
    [CascadingParameter]
    public Task<AuthenticationState> AuthState { get; set; }
    /// <summary>
    /// Holds ClientList and allWorkTasks as a cache that outlives this page. OnInitializedAsync
    /// fills it when it is empty, and ChangeWorkTask reads tasks straight from it.
    /// </summary>
    [Inject] private JalvoDor.Services.TimesheetDetailService TimesheetDetailService { get; set; }
    [Inject] NavigationManager NavManager { get; set; }

    /// <summary>
    /// API clients for the lookup data loaded at start-up and for saving the edited detail.
    /// </summary>
    [Inject] IVehicleEndpoint VehicleEndpoint { get; set; }
    [Inject] IBlockEndpoint BlockEndpoint { get; set; }
    [Inject] IBlockTypeEndpoint BlockTypeEndpoint { get; set; }
    [Inject] IWorkTaskEndpoint WorkTaskEndpoint { get; set; }
    [Inject] IClientEndpoint ClientEndpoint { get; set; }
    [Inject] ITimesheetEndpoint TimesheetEndpoint { get; set; }
    [Inject] IUserEndpoint UserEndpoint { get; set; }
    [Inject] ICrewListEndpoint CrewListEndpoint { get; set; }

    /// <summary>
    /// The task whose Id equals detailModel.WorkTask. It is reassigned with FirstOrDefault in
    /// OnInitializedAsync and ChangeWorkTask, so it can become null. It decides whether the
    /// worksite rows and item section appear and which worksite types are offered.
    /// </summary>
    public WorkTaskModel selectedWorkTask = new WorkTaskModel();
    private string userName;

    private bool isAuthenticated = false;
    /// <summary>
    /// Splits the task name into upper-case words for matching. For example, "Pre-Plant  Spray"
    /// becomes "PREPLANT  SPRAY" and then ["PREPLANT", "SPRAY"]; the double space produces an empty
    /// entry, which the Where drops. With no selected task the whole chain yields null.
    /// </summary>
    private string[] taskArray => selectedWorkTask?.TaskName.Replace("-", "").ToUpper().Split(" ").Where(x => x != "").ToArray();
    /// <summary>
    /// Keeps the worksite types whose upper-cased Name contains any task word. For example, the
    /// word "SPRAY" keeps a type named "Spray Block". When taskArray is null, every type is
    /// returned.
    /// </summary>
    public List<BlockTypeModel> filteredBlockTypeList => taskArray == null ? blockTypeList : blockTypeList.Where(x => taskArray.Any(x.Name.ToUpper().Contains)).ToList();



    /// <summary>
    /// Loaded from the route's userId. Its CrewList.CrewMembers become CrewList, the main source of
    /// the Name options.
    /// </summary>
    public UserModel CrewLead = new UserModel();
    /// <summary>
    /// The user named by the detail's CrewMember at load time. It is the single entry of
    /// editDailyCrewList until ChangeUser replaces it.
    /// </summary>
    public UserModel crewMember = new UserModel();
    /// <summary>
    /// Users returned for all of the lead's timesheet ids. They are merged into allUsers next to
    /// the current crew members, so they can still be chosen in the Name list.
    /// </summary>
    public List<UserModel> removedUsers = new List<UserModel>();
    public List<CrewMemberModel> CrewList = new List<CrewMemberModel>();
    /// <summary>
    /// Every user with a detail on the same Date as this one. It is handed to VehicleEntry, and its
    /// size caps how many vehicle-use rows the page lets the user add.
    /// </summary>
    public List<CrewMemberModel> DailyCrewList = new List<CrewMemberModel>();
    /// <summary>
    /// A one-person list holding the detail's crew member, passed to RentalEntry. ChangeUser clears
    /// it and adds the newly picked user.
    /// </summary>
    public List<CrewMemberModel> editDailyCrewList = new List<CrewMemberModel>();
    /// <summary>
    /// Current crew plus removed users, sorted by first name. It feeds the Name dropdown, whose
    /// option values are user Ids.
    /// </summary>
    public List<UserModel> allUsers = new List<UserModel>();
    private List<VehicleUseModel> vehicleUseList = new List<VehicleUseModel>();
    /// <summary>
    /// The route value for the timesheet. OnInitializedAsync parses it with int.Parse to find the
    /// pay period.
    /// </summary>
    [Parameter] public string TimesheetId { get; set; }
    [Parameter] public string DetailId { get; set; }
    /// <summary>
    /// Starts as the lead's id from the route and is used to load the lead and the timesheets.
    /// ChangeUser overwrites it with the picked crew member, and that value then goes to
    /// RentalEntry and into the ops link.
    /// </summary>
    [Parameter] public string userId { get; set; }
    private List<TimesheetModel> TimesheetList = new();
    private List<PayPeriodModel> payPeriods = new List<PayPeriodModel>();
    /// <summary>
    /// Copied from detailModel.BillingUnit once at load. SaveDetail and CheckItems test this copy,
    /// while the Units dropdown, ChangeWorkTask and ChangeWorksite change detailModel.BillingUnit.
    /// </summary>
    [Parameter] public int billingUnit { get; set; }
    // This variable is going to be set by the parent
    [Parameter] public bool parentStateChanged { get; set; } = false;

    /// <summary>
    /// Passed through unchanged to ItemEntry and RentalEntry.
    /// </summary>
    [Parameter] public int Value { get; set; }
    [Parameter] public string fullName { get; set; }
    [Parameter] public string clientName { get; set; }
    [Parameter] public string taskName { get; set; }
    [Parameter] public string block { get; set; }
    /// <summary>
    /// The summary page's query text. SaveDetail appends it to the summary URL after a save, and it
    /// is copied into the ops link.
    /// </summary>
    [Parameter] public string queryString { get; set; }
    private List<ClientModel> ClientList = new();
    /// <summary>
    /// Set during load to the name of the detail's client. The lookup throws, and the load fails,
    /// when the client is not among the active clients.
    /// </summary>
    private string ClientName;
    private List<WorkTaskModel> allWorkTasks = new();
    private List<BlockTypeModel> blockTypeList = new();
    /// <summary>
    /// Blocks of the chosen worksite type. They feed the Worksite options, and ChangeWorksite and
    /// CheckDailyHa look up the current worksite in this list.
    /// </summary>
    private List<BlockModel> assignedBlocks = new();
    private List<BlockModel> blockList = new();
    /// <summary>
    /// The block whose Id equals detailModel.Worksite, or null when none matches. Its BlockHa
    /// decides whether the Daily Ha row shows and whether SaveDetail asks for Ha.
    /// </summary>
    private BlockModel selectedBlock = new();
    /// <summary>
    /// Shown in the red banner. This and the other three messages are strings handed to the child
    /// components by value, so a child changing its copy does not change these fields.
    /// </summary>
    private string errorMessage;
    private string infoMessage;
    private string successMessage;
    private string warningMessage;
    /// <summary>
    /// Set true only at the end of a successful load, so VehicleEntry is not rendered after a
    /// failed one.
    /// </summary>
    private bool showVehicleSection = false;
    private List<VehicleModel> allVehicles = new();
    private List<VehicleModel> vehicleList = new();
    /// <summary>
    /// Vehicle-use rows edited through VehicleEntry. Starting from the detail's own rows, each is
    /// tagged with a DayType at load. SaveDetail drops rows whose VehicleId is 0.
    /// </summary>
    private List<VehicleUseModel> additionalVehicleList = new();
    /// <summary>
    /// Set to "0" after load. ChangeUser sets it to the Id of the first vehicle owned by the picked
    /// user. VehicleEntry receives it only while no vehicle-use rows exist.
    /// </summary>
    [Parameter] public string selectedVehicleId { get; set; }
    private VehicleUseModel vehicleUseModel = new VehicleUseModel();
    /// <summary>
    /// The whole timesheet for the pay period of the route's TimesheetId. Its TimesheetDetails
    /// supply both the edited detail and the same-day crew.
    /// </summary>
    public TimesheetModel timesheetModel = new TimesheetModel();
    /// <summary>
    /// Starts as an empty instance so the EditForm has a model on the render before loading
    /// finishes. Afterwards it is the matching object taken from timesheetModel.TimesheetDetails,
    /// so edits change that object in place.
    /// </summary>
    public TimesheetDetailModel detailModel = new TimesheetDetailModel();
    /// <summary>
    /// Set only in the load's catch block. Once set, SaveDetail refuses to post.
    /// </summary>
    private bool loadFailed;
    /// <summary>
    /// The working list of items shared with ItemEntry and checked by CheckItems. It is a new list
    /// built from the detail's items; SaveDetail copies it back, dropping items whose ItemId is 0.
    /// </summary>
    public List<TimesheetItemModel> timesheetItemList = new List<TimesheetItemModel>();
    private decimal Hours = 0;
    private bool showItemSection = false;

    // RENTALS / REIMBURSEMENTS
    public List<RentalReimbursementModel> rentalList = new List<RentalReimbursementModel>();

    private decimal haPrice;
    /// <summary>
    /// The Daily Ha being edited, kept apart from detailModel.DailyHa until save. This lets
    /// CheckDailyHa treat detailModel.DailyHa as the amount already booked against the block.
    /// </summary>
    private decimal dailyHa { get; set; }
    private bool checkHaPrice { get; set; }
    private bool checkHa { get; set; }
    private bool checkItems { get; set; }
    [Parameter] public int TaskId { get; set; }
    /// <summary>
    /// A value of "0" hides the Edit Ops Record link. Any other value shows it.
    /// </summary>
    [Parameter] public string opsId { get; set; }

    /// <summary>
    /// Writes the page by hand. An outer sticky div holds the error and info alerts, and it is
    /// followed by an EditForm bound to detailModel whose content comes from BuildFormContent.
    /// Sequence numbers are fixed literals so Blazor's diff can match frames between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h3>Edit Timesheet Summary Detail</h3>\r\n\r\n");
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", " sticky-top");
        // Each alert is rendered only when its text is not blank. Clearing errorMessage removes
        // the red banner on the next render.
        if (!string.IsNullOrWhiteSpace(errorMessage))
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "alert alert-danger");
            builder.AddAttribute(5, "role", "alert");
            builder.AddContent(6, errorMessage);
            builder.CloseElement();
        }
        if (!string.IsNullOrWhiteSpace(infoMessage))
        {
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "alert alert-info");
            builder.AddAttribute(9, "role", "alert");
            builder.AddContent(10, infoMessage);
            // Appended after the info text inside the same alert.
            builder.AddMarkupContent(11, " - click save when you are done!\r\n        ");
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(12, "\r\n");
        builder.OpenComponent<EditForm>(13);
        builder.AddAttribute(14, "Model", detailModel);
        // The form content is a RenderFragment<EditContext>. The lambda receives the form's
        // EditContext and passes it on, so the Save button can validate that same context.
        builder.AddAttribute(15, "ChildContent", (RenderFragment<EditContext>)(context => form => BuildFormContent(form, context)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Emits the fields top to bottom. Each section opens nested row, col, form-group and col-lg
    /// divs and closes them with a matching run of CloseElement calls; adding or removing a section
    /// means keeping those counts in step. Inside loops the same sequence number is reused for each
    /// repeated option, as Blazor expects.
    /// </summary>
    private void BuildFormContent(RenderTreeBuilder builder, EditContext context)
    {
        // Turns on the data-annotation rules on detailModel's properties. Those rules back
        // context.Validate and the ValidationMessage components below.
        builder.OpenComponent<DataAnnotationsValidator>(16);
        builder.CloseComponent();

        // Date
        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "row mt-3");
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "col");
        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "class", "form-group row mb-3");
        builder.AddMarkupContent(24, "<label for=\"date\" class=\"col-md-2 col-form-label\">Date</label>");
        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "col-lg-4");
        builder.OpenComponent<InputDate<DateTime>>(27);
        builder.AddAttribute(28, "id", "date");
        builder.AddAttribute(29, "class", "form-control");
        builder.AddAttribute(30, "Value", detailModel.Date);
        builder.AddAttribute(31, "ValueExpression", (Expression<Func<DateTime>>)(() => detailModel.Date));
        // The new date goes through DateChanged rather than being assigned directly, so a time of
        // day is added.
        builder.AddAttribute(32, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, (DateTime d) => DateChanged(d)));
        builder.CloseComponent();
        builder.OpenComponent<ValidationMessage<DateTime>>(34);
        builder.AddAttribute(35, "For", (Expression<Func<DateTime>>)(() => detailModel.Date));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Crew member
        builder.OpenElement(37, "div");
        builder.AddAttribute(38, "class", "row");
        builder.OpenElement(39, "div");
        builder.AddAttribute(40, "class", "col");
        builder.OpenElement(41, "div");
        builder.AddAttribute(42, "class", "form-group row mb-3");
        builder.AddMarkupContent(43, "<label for=\"name\" class=\"col-md-2 col-form-label\">Name</label>");
        builder.OpenElement(44, "div");
        builder.AddAttribute(45, "class", "col-lg-4");
        builder.OpenComponent<InputSelect<string>>(46);
        builder.AddAttribute(47, "class", "form-select");
        builder.AddAttribute(48, "id", "name");
        builder.AddAttribute(49, "Value", detailModel.CrewMember);
        builder.AddAttribute(50, "ValueExpression", (Expression<Func<string>>)(() => detailModel.CrewMember));
        // Picking a name runs ChangeUser, which also changes the vehicle list, the rental crew
        // list and userId.
        builder.AddAttribute(51, "ValueChanged", EventCallback.Factory.Create<string>(this, (string s) => ChangeUser(s)));
        builder.AddAttribute(52, "ChildContent", (RenderFragment)(options =>
        {
            // Options come from allUsers with the user Id as value. A CrewMember id missing from
            // allUsers has no matching option.
            foreach (var c in allUsers)
            {
                options.OpenElement(53, "option");
                options.AddAttribute(54, "value", c.Id);
                options.AddContent(55, c.FirstName);
                options.AddContent(56, " ");
                options.AddContent(57, c.LastName);
                options.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Client
        builder.OpenElement(59, "div");
        builder.AddAttribute(60, "class", "row ");
        builder.OpenElement(61, "div");
        builder.AddAttribute(62, "class", "col");
        builder.OpenElement(63, "div");
        builder.AddAttribute(64, "class", "form-group row mb-3");
        builder.AddMarkupContent(65, "<label for=\"client\" class=\"col-md-2 col-form-label\">Client</label>");
        builder.OpenElement(66, "div");
        builder.AddAttribute(67, "class", "col-lg-4");
        builder.OpenComponent<InputSelect<int>>(68);
        builder.AddAttribute(69, "class", "form-select");
        builder.AddAttribute(70, "id", "client");
        builder.AddAttribute(71, "Value", detailModel.Client);
        builder.AddAttribute(72, "ValueExpression", (Expression<Func<int>>)(() => detailModel.Client));
        // ChangeClient may clear the task and always clears the worksite type.
        builder.AddAttribute(73, "ValueChanged", EventCallback.Factory.Create<int>(this, (int i) => ChangeClient(i)));
        builder.AddAttribute(74, "ChildContent", (RenderFragment)(options =>
        {
            // The option list comes from the ClientList component.
            options.OpenComponent<JalvoDor.Components.ClientList>(75);
            options.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Work task
        builder.OpenElement(77, "div");
        builder.AddAttribute(78, "class", "row ");
        builder.OpenElement(79, "div");
        builder.AddAttribute(80, "class", "col");
        builder.OpenElement(81, "div");
        builder.AddAttribute(82, "class", "form-group row mb-3");
        builder.AddMarkupContent(83, "<label for=\"task\" class=\"col-md-2 col-form-label\">Work Task</label>");
        builder.OpenElement(84, "div");
        builder.AddAttribute(85, "class", "col-lg-4");
        builder.OpenComponent<InputSelect<int>>(86);
        builder.AddAttribute(87, "class", "form-select");
        builder.AddAttribute(88, "id", "task");
        builder.AddAttribute(89, "Value", detailModel.WorkTask);
        builder.AddAttribute(90, "ValueExpression", (Expression<Func<int>>)(() => detailModel.WorkTask));
        // The "0" option means no task. ChangeWorkTask resets the worksite fields and the billing
        // unit to the task's default.
        builder.AddAttribute(91, "ValueChanged", EventCallback.Factory.Create<int>(this, (int i) => { ChangeWorkTask(i); }));
        builder.AddAttribute(92, "ChildContent", (RenderFragment)(options =>
        {
            options.AddMarkupContent(93, "<option value=\"0\">Select Task</option>");
            options.OpenComponent<JalvoDor.Components.AllWorkTasks>(94);
            options.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Worksite rows appear once a task is picked and either the task needs block info or the
        // detail already carries a worksite, which keeps a saved worksite visible under a task
        // without block info.
        if (detailModel.WorkTask != 0 && (selectedWorkTask.BlockInfo || detailModel.Worksite != 0))
        {
            // Worksite type
            builder.OpenElement(95, "div");
            builder.AddAttribute(96, "class", "row ");
            builder.OpenElement(97, "div");
            builder.AddAttribute(98, "class", "col");
            builder.OpenElement(99, "div");
            builder.AddAttribute(100, "class", "form-group row mb-3");
            builder.AddMarkupContent(101, "<label for=\"blocktype\" class=\"col-md-2 col-form-label\">Worksite Type</label>");
            builder.OpenElement(102, "div");
            builder.AddAttribute(103, "class", "col-lg-4");
            builder.OpenComponent<InputSelect<int>>(104);
            builder.AddAttribute(105, "class", "form-select");
            builder.AddAttribute(106, "id", "blocktype");
            builder.AddAttribute(107, "Value", detailModel.BlockType);
            builder.AddAttribute(108, "ValueExpression", (Expression<Func<int>>)(() => detailModel.BlockType));
            // Choosing a type clears the worksite and loads that type's blocks. The lookup expects
            // the picked id to exist in blockTypeList.
            builder.AddAttribute(109, "ValueChanged", EventCallback.Factory.Create<int>(this, (int i) =>
            {
                detailModel.BlockType = i;
                detailModel.Worksite = 0;
                assignedBlocks = blockTypeList.Where(x => x.Id == i).FirstOrDefault().AssignedBlocks;
            }));
            builder.AddAttribute(110, "ChildContent", (RenderFragment)(options =>
            {
                // Offers the client's worksite types, narrowed by task words when at least one
                // matches. For example, with client types "Spray A" and "Plant B", task "Spray"
                // offers only "Spray A", while task "Survey" matches neither and offers both.
                IEnumerable<BlockTypeModel> blockTypes = filteredBlockTypeList.Where(x => x.ClientId == detailModel.Client).Count() > 0
                    ? filteredBlockTypeList.Where(x => x.ClientId == detailModel.Client)
                    : blockTypeList.Where(x => x.ClientId == detailModel.Client);
                options.AddMarkupContent(111, "<option value=\"0\">Select Worksite Type</option>");
                foreach (var c in blockTypes)
                {
                    options.OpenElement(112, "option");
                    options.AddAttribute(113, "value", c.Id);
                    options.AddContent(114, c.Name);
                    options.CloseElement();
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // The worksite, units, hectare and price rows need a chosen worksite type.
            if (detailModel.BlockType != 0)
            {
                // Worksite
                builder.OpenElement(115, "div");
                builder.AddAttribute(116, "class", "row ");
                builder.OpenElement(117, "div");
                builder.AddAttribute(118, "class", "col");
                builder.OpenElement(119, "div");
                builder.AddAttribute(120, "class", "form-group row mb-3");
                builder.AddMarkupContent(121, "<label for=\"block\" class=\"col-md-2 col-form-label\">Worksite</label>");
                builder.OpenElement(122, "div");
                builder.AddAttribute(123, "class", "col-lg-4");
                builder.OpenComponent<InputSelect<int>>(124);
                builder.AddAttribute(125, "class", "form-select");
                builder.AddAttribute(126, "id", "block");
                builder.AddAttribute(127, "Value", detailModel.Worksite);
                builder.AddAttribute(128, "ValueExpression", (Expression<Func<int>>)(() => detailModel.Worksite));
                // ChangeWorksite also sets selectedBlock and may switch the units to piece rate.
                builder.AddAttribute(129, "ValueChanged", EventCallback.Factory.Create<int>(this, (int i) => ChangeWorksite(i)));
                builder.AddAttribute(130, "ChildContent", (RenderFragment)(options =>
                {
                    options.AddMarkupContent(131, "<option value=\"0\">Select Worksite</option>");
                    foreach (var b in assignedBlocks)
                    {
                        options.OpenElement(132, "option");
                        options.AddAttribute(133, "value", b.Id);
                        options.AddContent(134, b.BlockName);
                        options.CloseElement();
                    }
                }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                // Units
                builder.OpenElement(136, "div");
                builder.AddAttribute(137, "class", "row ");
                builder.OpenElement(138, "div");
                builder.AddAttribute(139, "class", "col");
                builder.OpenElement(140, "div");
                builder.AddAttribute(141, "class", "form-group row mb-3");
                builder.AddMarkupContent(142, "<label for=\"payunits\" class=\"col-md-2 col-form-label\">Units</label>");
                builder.OpenElement(143, "div");
                builder.AddAttribute(144, "class", "col-lg-4");
                builder.OpenComponent<InputSelect<int>>(145);
                builder.AddAttribute(146, "class", "form-select");
                builder.AddAttribute(147, "id", "payunits");
                builder.AddAttribute(148, "name", "PayUnits");
                builder.AddAttribute(149, "Value", detailModel.BillingUnit);
                builder.AddAttribute(150, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) => detailModel.BillingUnit = value));
                builder.AddAttribute(151, "ValueExpression", (Expression<Func<int>>)(() => detailModel.BillingUnit));
                // The values 1, 2 and 3 are what BillingUnit holds. The code elsewhere treats 2,
                // Piece Rate, as the case needing prices.
                builder.AddAttribute(152, "ChildContent", (RenderFragment)(options =>
                {
                    options.AddMarkupContent(153, "<option value=\"1\">Hourly</option>");
                    options.AddMarkupContent(154, "<option value=\"2\">Piece Rate</option>");
                    options.AddMarkupContent(155, "<option value=\"3\">Standard</option>");
                }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                // The Daily Ha row shows when the chosen block has hectares or the detail already
                // has some. Otherwise rendering itself zeroes detailModel.DailyHa. The separate
                // dailyHa field is left as it is, and SaveDetail writes it back.
                if ((selectedBlock != null && selectedBlock.BlockHa > 0) || (detailModel != null && detailModel.DailyHa > 0))
                {
                    // Daily Ha
                    builder.OpenElement(156, "div");
                    builder.AddAttribute(157, "class", "row");
                    builder.OpenElement(158, "div");
                    builder.AddAttribute(159, "class", "col");
                    builder.OpenElement(160, "div");
                    builder.AddAttribute(161, "class", "form-group row mb-3");
                    builder.AddMarkupContent(162, "<label for=\"dailyha\" class=\"col-md-2 col-form-label\">Daily Ha</label>");
                    builder.OpenElement(163, "div");
                    builder.AddAttribute(164, "class", "col-lg-4");
                    builder.OpenComponent<InputNumber<decimal>>(165);
                    builder.AddAttribute(166, "id", "dailyha");
                    builder.AddAttribute(167, "class", "form-control");
                    // Shows dailyHa rounded to four places. Each edit passes through CheckDailyHa,
                    // which caps it at what the block can still take. The validation message below
                    // is tied to detailModel.DailyHa rather than the bound field.
                    builder.AddAttribute(168, "Value", decimal.Round(dailyHa, 4));
                    builder.AddAttribute(169, "ValueExpression", (Expression<Func<decimal>>)(() => dailyHa));
                    builder.AddAttribute(170, "ValueChanged", EventCallback.Factory.Create<decimal>(this, (decimal d) => dailyHa = CheckDailyHa(d)));
                    builder.CloseComponent();
                    builder.OpenComponent<ValidationMessage<decimal>>(172);
                    builder.AddAttribute(173, "For", (Expression<Func<decimal>>)(() => detailModel.DailyHa));
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
                else
                {
                    detailModel.DailyHa = 0;
                }

                // The Ha Price row is only for piece-rate work on a task with no default work
                // items. In every other case rendering zeroes HaPrice.
                if (detailModel.BillingUnit == 2 && selectedWorkTask.DefaultWorkItems.Count() == 0)
                {
                    // A price already entered is kept, and otherwise the block's price is used.
                    // For example, HaPrice 0 with BlockPrice 120 becomes 120, while HaPrice 95
                    // stays 95.
                    detailModel.HaPrice = detailModel.HaPrice > 0 ? detailModel.HaPrice : selectedBlock.BlockPrice;

                    // Ha price
                    builder.OpenElement(174, "div");
                    builder.AddAttribute(175, "class", "row");
                    builder.OpenElement(176, "div");
                    builder.AddAttribute(177, "class", "col");
                    builder.OpenElement(178, "div");
                    builder.AddAttribute(179, "class", "form-group row mb-3");
                    builder.AddMarkupContent(180, "<label for=\"haPrice\" class=\"col-md-2 col-form-label\">Ha Price</label>");
                    builder.OpenElement(181, "div");
                    builder.AddAttribute(182, "class", "col-lg-4");
                    builder.OpenComponent<InputNumber<decimal>>(183);
                    builder.AddAttribute(184, "id", "haPrice");
                    builder.AddAttribute(185, "class", "form-control");
                    builder.AddAttribute(186, "Value", detailModel.HaPrice);
                    builder.AddAttribute(187, "ValueChanged", EventCallback.Factory.Create<decimal>(this, (decimal value) => detailModel.HaPrice = value));
                    builder.AddAttribute(188, "ValueExpression", (Expression<Func<decimal>>)(() => detailModel.HaPrice));
                    builder.CloseComponent();
                    builder.OpenComponent<ValidationMessage<decimal>>(190);
                    builder.AddAttribute(191, "For", (Expression<Func<decimal>>)(() => detailModel.HaPrice));
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
                else
                {
                    detailModel.HaPrice = 0;
                }
            }
        }

        // Hours
        builder.OpenElement(192, "div");
        builder.AddAttribute(193, "class", "row");
        builder.OpenElement(194, "div");
        builder.AddAttribute(195, "class", "col");
        builder.OpenElement(196, "div");
        builder.AddAttribute(197, "class", "form-group row mb-3");
        builder.AddMarkupContent(198, "<label for=\"hours\" class=\"col-md-2 col-form-label\">Hours</label>");
        builder.OpenElement(199, "div");
        builder.AddAttribute(200, "class", "col-lg-4");
        builder.OpenComponent<InputNumber<decimal>>(201);
        builder.AddAttribute(202, "id", "hours");
        builder.AddAttribute(203, "class", "form-control");
        builder.AddAttribute(204, "Value", detailModel.Hours);
        builder.AddAttribute(205, "ValueExpression", (Expression<Func<decimal>>)(() => detailModel.Hours));
        // HoursChanged also spreads the new hours over the detail's items.
        builder.AddAttribute(206, "ValueChanged", EventCallback.Factory.Create<decimal>(this, (decimal h) => HoursChanged(h)));
        builder.CloseComponent();
        builder.OpenComponent<ValidationMessage<decimal>>(208);
        builder.AddAttribute(209, "For", (Expression<Func<decimal>>)(() => detailModel.Hours));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Notes
        builder.OpenElement(211, "div");
        builder.AddAttribute(212, "class", "row");
        builder.OpenElement(213, "div");
        builder.AddAttribute(214, "class", "col");
        builder.OpenElement(215, "div");
        builder.AddAttribute(216, "class", "form-group row mb-3");
        builder.AddMarkupContent(217, "<label for=\"hours\" class=\"col-md-2 col-form-label\">Notes</label>");
        builder.OpenElement(218, "div");
        builder.AddAttribute(219, "class", "col-lg-4");
        builder.OpenComponent<InputTextArea>(220);
        builder.AddAttribute(221, "id", "hours");
        builder.AddAttribute(222, "class", "form-control");
        builder.AddAttribute(223, "Value", detailModel.Notes);
        builder.AddAttribute(224, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => detailModel.Notes = value));
        builder.AddAttribute(225, "ValueExpression", (Expression<Func<string>>)(() => detailModel.Notes));
        builder.CloseComponent();
        builder.OpenComponent<ValidationMessage<string>>(227);
        builder.AddAttribute(228, "For", (Expression<Func<string>>)(() => detailModel.Notes));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(229, "<hr>");

        // Vehicles
        builder.OpenElement(230, "div");
        builder.AddAttribute(231, "class", "row");
        builder.OpenElement(232, "div");
        builder.AddAttribute(233, "class", "col");
        builder.OpenElement(234, "div");
        builder.AddAttribute(235, "class", "form-group row mb-3");
        builder.AddMarkupContent(236, "<label for=\"vehicles\"><h5>Vehicles</h5></label>");
        builder.OpenElement(237, "div");
        builder.AddAttribute(238, "class", "col-lg-12");
        // VehicleEntry shows only after a successful load and while there are fewer vehicle-use
        // rows than same-day crew. For example, 3 crew with 3 rows hides it.
        if (showVehicleSection)
        {
            if (detailModel.VehicleUse.Count < DailyCrewList.Count)
            {
                builder.OpenComponent<JalvoDor.Components.VehicleEntry>(239);
                builder.AddAttribute(240, "additionalVehicleList", additionalVehicleList);
                builder.AddAttribute(241, "DailyCrewList", DailyCrewList);
                builder.AddAttribute(242, "errorMessage", errorMessage);
                builder.AddAttribute(243, "infoMessage", infoMessage);
                builder.AddAttribute(244, "successMessage", successMessage);
                builder.AddAttribute(245, "warningMessage", warningMessage);
                // With existing rows, the first row's vehicle is preselected. Otherwise the page's
                // selectedVehicleId is used.
                builder.AddAttribute(246, "selectedVehicleId", detailModel.VehicleUse.Count > 0 ? additionalVehicleList[0].VehicleId.ToString() : selectedVehicleId);
                builder.AddAttribute(247, "showVehicleSection", showVehicleSection);
                builder.AddAttribute(248, "vehicleUseModel", vehicleUseModel);
                builder.AddAttribute(249, "vehicleList", vehicleList);
                builder.AddAttribute(250, "UpdateVehicle", new Action(CheckVehicles));
                builder.CloseComponent();
            }
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(251, "<hr>");

        // Items
        bool hasItems = (selectedWorkTask?.DefaultWorkItems != null && selectedWorkTask.DefaultWorkItems.Count > 0)
            || (detailModel.TimesheetItems != null && detailModel.TimesheetItems.Count() > 0);
        if (hasItems)
        {
            builder.OpenElement(252, "div");
            builder.AddAttribute(253, "class", "row");
            builder.OpenElement(254, "div");
            builder.AddAttribute(255, "class", "col");
            builder.OpenElement(256, "div");
            builder.AddAttribute(257, "class", "form-group row mb-3");
            builder.AddMarkupContent(258, "<label for=\"items\"><h5>Items</h5></label>");
            builder.OpenElement(259, "div");
            builder.AddAttribute(260, "class", "col-lg-12");
            // showItemSection is set true at the end of loading, so after a successful load this
            // test reduces to the section test above.
            bool showItems = showItemSection
                || selectedWorkTask.DefaultWorkItems.Count() > 0
                || (detailModel.TimesheetItems != null && detailModel.TimesheetItems.Count() > 0);
            if (showItems)
            {
                builder.OpenComponent<JalvoDor.Components.ItemEntry>(261);
                builder.AddAttribute(262, "errorMessage", errorMessage);
                builder.AddAttribute(263, "infoMessage", infoMessage);
                builder.AddAttribute(264, "successMessage", successMessage);
                builder.AddAttribute(265, "warningMessage", warningMessage);
                builder.AddAttribute(266, "timesheetItemList", timesheetItemList);
                builder.AddAttribute(267, "selectedWorkTask", selectedWorkTask);
                builder.AddAttribute(268, "timesheetModel", timesheetModel);
                builder.AddAttribute(269, "billingUnit", detailModel.BillingUnit);
                builder.AddAttribute(270, "Value", Value);
                builder.AddAttribute(271, "parentStateChanged", parentStateChanged);
                // After each change ItemEntry reports, CheckItems rechecks the shared list and
                // divides the hours over its items.
                builder.AddAttribute(272, "listChanged", new Action(() => CheckItems(timesheetItemList)));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(273, "<hr>");
        }

        // Rentals / reimbursements
        builder.OpenElement(274, "div");
        builder.AddAttribute(275, "class", "row");
        builder.OpenElement(276, "div");
        builder.AddAttribute(277, "class", "col");
        builder.OpenElement(278, "div");
        builder.AddAttribute(279, "class", "form-group row mb-3");
        builder.AddMarkupContent(280, "<label for=\"rental\"><h5>Rentals / Reimbursements</h5></label>");
        builder.OpenElement(281, "div");
        builder.AddAttribute(282, "class", "col-lg-12");
        // RentalEntry gets the shared rentalList, the task id, the one-person crew list and
        // userId, which ChangeUser may have set to the picked crew member.
        builder.OpenComponent<JalvoDor.Components.RentalEntry>(283);
        builder.AddAttribute(284, "errorMessage", errorMessage);
        builder.AddAttribute(285, "infoMessage", infoMessage);
        builder.AddAttribute(286, "successMessage", successMessage);
        builder.AddAttribute(287, "warningMessage", warningMessage);
        builder.AddAttribute(288, "rentalList", rentalList);
        builder.AddAttribute(289, "TaskId", detailModel.WorkTask);
        builder.AddAttribute(290, "timesheetModel", timesheetModel);
        builder.AddAttribute(291, "billingUnit", detailModel.BillingUnit);
        builder.AddAttribute(292, "Value", Value);
        builder.AddAttribute(293, "parentStateChanged", parentStateChanged);
        builder.AddAttribute(294, "dailyCrewList", editDailyCrewList);
        builder.AddAttribute(295, "userId", userId);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(296, "<hr>");

        // The link is a relative path with no leading slash, so the browser resolves it against
        // the page's base URI. It repeats every route segment after the edittimesheetops prefix.
        if (opsId != "0")
        {
            builder.OpenElement(297, "div");
            builder.AddAttribute(298, "class", "form-group row mb-3");
            builder.OpenElement(299, "a");
            builder.AddAttribute(300, "href", "edittimesheetops/edittimesheetsummarydetail/" + userId + "/" + TimesheetId + "/" + DetailId + "/" + fullName + "/" + clientName + "/" + taskName + "/" + queryString + "/" + opsId + "/" + block);
            builder.AddContent(301, "Edit Ops Record");
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(302, "div");
        builder.AddAttribute(303, "class", "row mt-5 mb-3");
        builder.OpenElement(304, "div");
        builder.AddAttribute(305, "class", "col-lg-10 text-right");
        builder.OpenElement(306, "button");
        builder.AddAttribute(307, "id", "btn_savecrewmember");
        builder.AddAttribute(308, "type", "submit");
        builder.AddAttribute(309, "class", "btn btn-primary");
        // The button is type submit inside the EditForm, and it also calls SaveDetail directly on
        // click once the form's rules pass.
        builder.AddAttribute(310, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { if (context.Validate()) await SaveDetail(); }));
        builder.AddContent(311, "Save");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Loads in dependency order: pay periods, timesheet list, pay period id, timesheet, detail,
    /// then the users, vehicles, clients, tasks and worksite types that depend on the detail. Any
    /// exception stops the rest and lands in the catch block. The refresh subscription and
    /// showItemSection are only reached on success.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        try
        {

            payPeriods = await TimesheetEndpoint.GetAllPayPeriods();
            // GetTimesheetList needs the pay periods just fetched, which is why the two calls run
            // in this order.
            TimesheetList = await TimesheetEndpoint.GetTimesheetList(payPeriods, userId);
            // TimesheetId comes from the route and must parse as an int and be in the user's list,
            // or this line throws. Any such failure is caught below, which shows a message and
            // blocks saving the half-loaded page.
            int payPeriodId = TimesheetList.Where(x => x.Id == int.Parse(TimesheetId)).FirstOrDefault().PayPeriod.Id;
            // Every timesheet id the lead has, used to collect removed users across all of them.
            List<int> timesheetIds = TimesheetList.Select(x => x.Id).ToList();
            timesheetModel = await TimesheetEndpoint.GetTimesheet(payPeriodId, userId);
            // Finds the detail by the route's DetailId. No match leaves null, and the next line
            // then throws into the catch block.
            detailModel = timesheetModel.TimesheetDetails.Where(x => x.Id == int.Parse(DetailId)).FirstOrDefault();
            billingUnit = detailModel.BillingUnit;
            // The Daily Ha input edits this copy, while detailModel.DailyHa keeps the loaded value
            // for CheckDailyHa.
            dailyHa = detailModel.DailyHa;
            CrewLead = await TimesheetEndpoint.GetUserById(userId);
            CrewList = CrewLead.CrewList.CrewMembers.ToList();
            removedUsers = await TimesheetEndpoint.GetRemovedUsers(timesheetIds);


            // Adds current crew first, then removed users, then sorts the combined list by first
            // name.
            allUsers.AddRange(CrewList.Select(x => x.crewMember).ToList());
            allUsers.AddRange(removedUsers);
            allUsers = allUsers.OrderBy(x => x.FirstName).ToList();
            crewMember = await TimesheetEndpoint.GetUserById(detailModel.CrewMember);
            if (detailModel.RentalList?.Count > 0)
            {
                rentalList = detailModel.RentalList;

            }



            editDailyCrewList.Add(new CrewMemberModel { crewMember = crewMember });

            // Collects every user who has a detail on this detail's Date. The comparison is on
            // whole DateTime values, time of day included.
            foreach (var user in allUsers.Where(x => timesheetModel.TimesheetDetails.Where(y => y.Date == detailModel.Date).Select(a => a.CrewMember).ToList().Contains(x.Id)).ToList())
            {
                DailyCrewList.Add(new CrewMemberModel { crewMember = user });
            }



            vehicleUseList = detailModel.VehicleUse.ToList();
            timesheetItemList = detailModel.TimesheetItems.ToList();

            allVehicles = await VehicleEndpoint.GetAll();

            // Offers company vehicles plus the personal vehicles registered to this detail's crew
            // member.
            vehicleList = allVehicles.Where(x => x.Personal == false || detailModel.CrewMember == x.User).ToList();

            if (detailModel.VehicleUse.Count > 0)
            {
                additionalVehicleList = detailModel.VehicleUse.ToList();

                //Set dayType filter
                foreach (var vehicleUse in additionalVehicleList)
                {
                    // A row with kilometres logged is tagged "kmRate" and any other row "dayRate".
                    // The tag filters how VehicleEntry shows the row.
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
            selectedVehicleId = "0";
            showVehicleSection = true;



            // The service's client list is fetched once and reused. It is refetched only when it
            // is null or empty.
            if (TimesheetDetailService.ClientList == null || TimesheetDetailService.ClientList.Count == 0)
            {
                ClientList = await ClientEndpoint.GetActiveClients();
                TimesheetDetailService.ClientList = ClientList;
            }
            else
            {
                ClientList = TimesheetDetailService.ClientList;
            }



            ClientName = ClientList.Where(x => x.Id == detailModel.Client).FirstOrDefault().ClientName;

            // The same caching rule applies to work tasks. ChangeWorkTask depends on this list
            // being filled.
            if (TimesheetDetailService.allWorkTasks == null || TimesheetDetailService.allWorkTasks.Count == 0)
            {
                allWorkTasks = await WorkTaskEndpoint.GetActive();
                TimesheetDetailService.allWorkTasks = allWorkTasks;
            }
            else
            {
                allWorkTasks = TimesheetDetailService.allWorkTasks;
            }

            // Null when the detail's task is not among the active tasks.
            selectedWorkTask = allWorkTasks.Where(x => x.Id == detailModel.WorkTask).FirstOrDefault();

            blockTypeList = await BlockTypeEndpoint.GetAll();

            // Requires a worksite type whose Id equals detailModel.BlockType. When none matches,
            // the exception sends control to the catch block.
            assignedBlocks = blockTypeList.Where(x => x.Id == detailModel.BlockType).FirstOrDefault().AssignedBlocks.ToList();

            selectedBlock = assignedBlocks.Where(x => x.Id == detailModel.Worksite).FirstOrDefault();

            if (detailModel.TimesheetItems.Count > 0)
            {
                timesheetItemList = detailModel.TimesheetItems.ToList();
                foreach (var item in timesheetItemList)
                {
                    // Matches each saved item to the default work item group that contains it, so
                    // the item entry can show its group. An item in none of the task's groups
                    // keeps no group.
                    item.SelectedItemGroupId = selectedWorkTask.DefaultWorkItems.Where(x => x.WorkItem.AssignedItems.Select(y => y.Id).Contains(item.ItemId)).FirstOrDefault()?.WorkItem.Id.ToString();
                    // Gives the item entry a text form of each saved price.
                    item.ItemPriceString = item.ItemPrice.ToString();
                }
            }
            showItemSection = true;
            // Subscribed only after everything above has loaded.
            ComponentRefresh.RefreshRequested += RefreshMe;

        }
        catch (Exception ex)
        {
            // Keeps the page usable for display. A null detail is replaced with an empty one so
            // the EditForm still has a model, and loadFailed blocks saving.
            Console.WriteLine(ex.Message);
            loadFailed = true;
            detailModel ??= new TimesheetDetailModel();
            errorMessage = "The timesheet detail could not be loaded. Please reload the page.";
        }

    }

    /// <summary>
    /// Re-renders on request and sets parentStateChanged, which is passed to ItemEntry and
    /// RentalEntry on the next render. CheckItems sets it back to false.
    /// </summary>
    private void RefreshMe()
    {
        StateHasChanged();

        parentStateChanged = true;
    }

    /// <summary>
    /// Runs its checks in order and stops at the first failure, leaving one message in
    /// errorMessage. For example, a task with BlockInfo and BlockType 0 shows "Please select a
    /// worksite type" and nothing is sent. Only when every check passes are the working lists
    /// copied into detailModel and posted.
    /// </summary>
    private async Task SaveDetail()
    {
        errorMessage = "";
        if (loadFailed)
        {
            errorMessage = "The timesheet detail could not be loaded. Please reload the page.";
            return;
        }

        if (selectedWorkTask == null)
        {
            errorMessage = "Please select a task";
            return;
        }
        if (selectedWorkTask.BlockInfo && detailModel.BlockType == 0)
        {
            errorMessage = "Please select a worksite type";
            return;
        }
        if (selectedWorkTask.BlockInfo && detailModel.Worksite == 0)
        {
            errorMessage = "Please select a worksite";
            return;
        }

        // Ha is only required when the chosen block has hectares.
        if (selectedBlock != null && selectedBlock.BlockHa > 0 && dailyHa == 0)
        {
            errorMessage = "Please enter Ha";
            return;
        }
        // Fails when any item has a zero count, or when the task has default items but the list is
        // empty.
        if (timesheetItemList.Any(x => x.ItemCount == 0) ||
                (selectedWorkTask.DefaultWorkItems.Count > 0 && timesheetItemList.Count == 0))
        {
            errorMessage = "Please enter at least one item and an item count for each item.";
            return;
        }
        // Tests the billingUnit copied at load, not detailModel.BillingUnit.
        if (billingUnit == 2 && timesheetItemList.Count > 0 && timesheetItemList.Any(x => x.ItemPrice == 0))
        {
            errorMessage = "Please enter an item price for each item.";
            return;
        }
        if (detailModel.Hours <= 0)
        {
            errorMessage = "Please enter hours";
            return;
        }
        // CheckRental sets its own message, and on success it also stamps the crew member and task
        // onto every rental.
        if (CheckRental() == false)
        {
            return;
        }


        // Working values are copied in only now, so a failed check leaves detailModel's lists as
        // they were.
        detailModel.DailyHa = dailyHa;

        // Rows whose vehicle or item id is 0 are dropped.
        detailModel.VehicleUse = additionalVehicleList.Where(x => x.VehicleId != 0).ToList();
        detailModel.TimesheetItems = timesheetItemList.Where(x => x.ItemId != 0).ToList();
        detailModel.RentalList = rentalList;

        errorMessage = "";

        // A null result counts as failure. The page stays open and shows a message.
        var savedDetail = await TimesheetEndpoint.EditTimesheetDetail(detailModel);
        if (savedDetail != null)
        {
            // Returns to the summary page with its original query text, navigating inside the
            // running app rather than reloading it.
            NavManager.NavigateTo("/detailedtimesheetsummary/" + queryString, forceLoad: false, replace: false);
        }
        else
        {
            errorMessage = "Your timesheet was not updated. Please try again. You may already have a timesheet with that Id";
        }
    }
    /// <summary>
    /// Caps the entered hectares at what the block can take back. Remaining is the block's
    /// RemainingHa and detailModel.DailyHa is the amount this detail already holds. For example,
    /// remaining 3.5, saved 1.0 and entered 5.0 give test -0.5, so 4.5 is returned; entered 2.0
    /// gives 2.5, so 2.0 is kept. The parameter shadows the dailyHa field, which the caller
    /// assigns.
    /// </summary>
    private decimal CheckDailyHa(decimal dailyHa)
    {

        // Expects the current worksite to be in assignedBlocks.
        var remaining = assignedBlocks.Where(x => x.Id == detailModel.Worksite).FirstOrDefault().RemainingHa;
        var test = remaining + detailModel.DailyHa - dailyHa;

        if (test < 0)
        {
            dailyHa = remaining + detailModel.DailyHa;
        }

        return dailyHa;
    }

    /// <summary>
    /// Changes the detail's crew member and everything tied to it: the vehicle list becomes company
    /// vehicles plus that user's own, the preselected vehicle becomes the first one the user owns,
    /// and the rental crew list and userId switch to this user. The vehicle lookup relies on the
    /// user owning at least one listed vehicle.
    /// </summary>
    private void ChangeUser(string s)
    {

        detailModel.CrewMember = s;
        vehicleList = allVehicles.Where(x => x.Personal == false || x.User == s).ToList();
        selectedVehicleId = vehicleList.Where(x => x.User == s).FirstOrDefault().Id.ToString();

        editDailyCrewList.Clear();
        var user = allUsers.Where(x => x.Id == s).FirstOrDefault();

        userId = s;
        editDailyCrewList.Add(new CrewMemberModel { crewMember = user });
    }

    /// <summary>
    /// A task that needs block info is cleared when the client changes, since its worksites belong
    /// to a client, while other tasks are kept. The worksite type is always reset. The current task
    /// must exist in allWorkTasks for the lookup to succeed.
    /// </summary>
    private void ChangeClient(int i)
    {

        detailModel.Client = i;
        detailModel.WorkTask = allWorkTasks.Where(x => x.Id == detailModel.WorkTask).FirstOrDefault().BlockInfo == true ? 0 : detailModel.WorkTask;

        detailModel.BlockType = 0;

    }

    /// <summary>
    /// Resets the worksite type and worksite, reads the task from the service cache, and takes its
    /// default billing unit. Items are cleared when the task's DefaultWorkItems count is 0; a null
    /// collection makes that test false, so the items stay.
    /// </summary>
    private void ChangeWorkTask(int i)
    {

        detailModel.WorkTask = i;
        detailModel.BlockType = 0;
        detailModel.Worksite = 0;


        selectedWorkTask = TimesheetDetailService.allWorkTasks.Where(x => x.Id == i).FirstOrDefault();

        detailModel.BillingUnit = selectedWorkTask.DefaultBillingUnit.Id;

        if (selectedWorkTask.DefaultWorkItems?.Count == 0)
        {
            detailModel.TimesheetItems = new List<TimesheetItemModel>();
        }
        // Builds a new list instance, so ItemEntry receives a different list on the next render.
        timesheetItemList = detailModel.TimesheetItems.ToList();
    }

    /// <summary>
    /// Picking a worksite with a price switches units to piece rate, and a worksite without one
    /// keeps the current units. For example, BlockPrice 80 sets BillingUnit to 2, while BlockPrice
    /// 0 leaves it unchanged.
    /// </summary>
    private void ChangeWorksite(int i)
    {

        detailModel.Worksite = i;
        selectedBlock = assignedBlocks.Where(x => x.Id == i).FirstOrDefault();
        detailModel.BillingUnit = selectedBlock.BlockPrice > 0 ? 2 : detailModel.BillingUnit;
    }

    /// <summary>
    /// Returns true only when every item has a count and, for billingUnit 2, a price. In that case
    /// it gives each item an equal share of the hours. itemHours and itemprice mean that some item
    /// lacks a count or a price. With a null or empty list both stay true and the method returns
    /// false.
    /// </summary>
    private bool CheckItems(List<TimesheetItemModel> timesheetitemlist)
    {
        parentStateChanged = false;
        //Checks to be done
        //1. Item has been entered and Item Count > 0
        //2. Item Price has been entered if BillingType = 2
        //3. Calculate Item hours
        checkItems = true;
        checkHaPrice = true;
        checkHa = true;
        try
        {
            bool itemHours = true;
            bool itemprice = true;
            errorMessage = "";
            if (timesheetitemlist != null && timesheetitemlist.Count > 0)
            {
                itemHours = timesheetitemlist.Any(x => x.ItemCount == 0);
                if (billingUnit == 2)
                { itemprice = timesheetitemlist.Any(x => x.ItemPrice == 0); }
                else
                {
                    itemprice = false;
                }
            }
            if (!(itemHours || itemprice))
            {
                errorMessage = "";

                foreach (var i in timesheetitemlist)
                {

                    // Splits the hours evenly. For example, 8 hours over 2 items gives each item
                    // 4.
                    i.ItemHours = detailModel.Hours / timesheetitemlist.Count();
                }

                return true;
            }
            else
            {
                // Messages are only set when the offending item has a nonzero ItemId. When both
                // conditions hold, the price message replaces the count message.
                if (itemHours == true && (timesheetitemlist.Where(x => x.ItemCount == 0).FirstOrDefault().ItemId != 0))
                {
                    errorMessage = "Please make sure you enter more than 0 items.";
                }
                if (itemprice == true && billingUnit == 2 && (timesheetitemlist.Where(x => x.ItemPrice == 0).FirstOrDefault().ItemId != 0))
                {
                    errorMessage = "Please make sure you enter a price for your items.";
                }
            }
        }

        catch
        {
            // Any exception raised by the checks shows this count message.
            errorMessage = "Please make sure you enter an integer for your item count.";
        }

        return false;
    }

    /// <summary>
    /// Keeps the picked day but adds the current clock time. The "hh" pattern is 12-hour, so
    /// picking at 3:15 PM stores 03:15:00 on that day. The stored time is part of the Date equality
    /// used to find same-day crew.
    /// </summary>
    public void DateChanged(DateTime d)
    {

        string D = d.ToString("yyyy-MM-dd");
        string T = DateTime.Now.ToString("hh:mm:ss");
        detailModel.Date = DateTime.Parse(D + " " + T);
    }

    /// <summary>
    /// Spreads the hours evenly over detailModel.TimesheetItems. For example, 7.5 hours over 3
    /// items gives 2.5 each. CheckItems does the same over the list it is given.
    /// </summary>
    private void HoursChanged(decimal hours)
    {
        detailModel.Hours = hours;

        if (detailModel.TimesheetItems != null && detailModel.TimesheetItems.Count > 0)
        {
            foreach (var i in detailModel.TimesheetItems)
            {

                i.ItemHours = hours / detailModel.TimesheetItems.Count();
            }
        }
    }

    private void CheckVehicles()
    {


    }

    /// <summary>
    /// Returns false with a message when any rental lacks an amount, item, unit amount, units or
    /// crew members. Otherwise it returns true and stamps every rental with the detail's crew
    /// member and task. An empty list passes.
    /// </summary>
    private bool CheckRental()
    {
        errorMessage = "";
        if (rentalList.Any(x => x.Amount == 0 || x.ItemId == 0 || (x.ItemId == 0 || x.UnitAmount == 0 || x.Units == 0) || x.CrewMembers.Count == 0))
        {

            errorMessage = "Rental / Reimbursements need types, categories and amounts";
            return false;
        }
        else
        {
            foreach (var rental in rentalList)
            {
                rental.UserId = detailModel.CrewMember;
                rental.TaskId = detailModel.WorkTask;
            }
            return true;
        }
    }
}
