/*
 * Shows one client's block report for one worksite type as a table. The table has a grand total
 * row, a subtotal row per worksite, expandable task rows and expandable per-record rows, and its
 * sums cover only the rows the user has ticked. OnParametersSetAsync loads the rows when
 * parametersChanged is set, ticks each row that is not invoiced, and builds the distinct worksite
 * and task lists the renderer walks. Every render recomputes the sums from the shared row objects,
 * so a checkbox or link only has to flip a flag on those objects. Ticking a task's map or invoiced
 * box also writes the status out through UpdateBlockStatus, which reloads the client summary into
 * TimesheetDetailService and hands it to OnChange.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using JalvoDor.Services;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace JalvoDor.Components
{
    /// <summary>
    /// The route attribute makes the component reachable at this path; the [Parameter] properties
    /// below control what it loads.
    /// </summary>
    [Route("/blockreportdetails")]
    public class BlockReportDetails : ComponentBase
    {
        /// <summary>
        /// Bootstrap Icons classes that right-align a check glyph. They are set as the class of
        /// otherwise empty cells, so the glyph alone marks a true flag; an empty class string
        /// leaves the cell blank.
        /// </summary>
        private const string CheckClass = " text-end bi bi-check fs-4";

        /// <summary>
        /// Serves only as the Model handed to the EditForm in BuildRenderTree. The form exists so
        /// the InputCheckbox components get a cascaded EditContext; nothing reads this object's
        /// values.
        /// </summary>
        private BlockReportModel blockReport = new();
        /// <summary>
        /// Replaced in OnParametersSetAsync by the first loaded row whose WorkSiteType equals
        /// blockTypeName. The renderer reads only its WorkSiteType, to build element ids and to
        /// filter rows to this worksite type.
        /// </summary>
        private BlockReportModel worksiteType = new();
        /// <summary>
        /// Every loaded row. The flags on these objects (Selected, Invoiced, MapSubmitted) hold the
        /// UI state, and all sums are recomputed from them on each render.
        /// </summary>
        private List<BlockReportModel> BlockReportList = new();
        /// <summary>
        /// One representative row per worksite, using the equality ClientBlockComparer defines.
        /// Distinct yields the original objects rather than copies, so these are the same instances
        /// held in BlockReportList. The ShowBlockDetails flag on each representative stores whether
        /// that worksite's task rows are expanded.
        /// </summary>
        private List<BlockReportModel> DistinctBlockList = new();
        /// <summary>
        /// One representative row per task, using the equality BlockTaskComparer defines, and again
        /// the same instances as in BlockReportList. ShowTaskDetails on each representative stores
        /// whether that task's record rows are expanded.
        /// </summary>
        private List<BlockReportModel> DistinctTaskList = new();
        private DateTime startDateFilter;
        private DateTime endDateFilter;
        private DateTime minDate = new();
        private DateTime maxDate = new();
        /// <summary>
        /// ShowItems and ShowOps each add four columns to the header and to every row kind.
        /// isLoaded stays false until OnParametersSetAsync has run with parametersChanged set;
        /// until then only the loading message renders.
        /// </summary>
        private bool ShowOps, ShowItems, isLoaded;

        [Parameter]
        public RenderFragment ChildContent { get; set; }
        [Parameter]
        public int clientId { get; set; }
        [Parameter]
        public string? clientName { get; set; }
        
        [Parameter]
        public int blockTypeId { get; set; }
        [Parameter]
        public string? blockTypeName { get; set; }
        /// <summary>
        /// Rows are fetched only on a parameter update where this is true; otherwise the loaded
        /// rows and their flags are kept as they are.
        /// </summary>
        [Parameter]
        public bool parametersChanged { get; set; }
        /// <summary>
        /// Receives the client-wide summary that UpdateBlockStatus reloads after a map or invoice
        /// change.
        /// </summary>
        [Parameter]
        public EventCallback<List<BlockReportModel>> OnChange { get; set; }

        /// <summary>
        /// Shared service whose blockReportList field UpdateBlockStatus overwrites with the
        /// reloaded client summary.
        /// </summary>
        [Inject]
        private TimesheetDetailService TimesheetDetailService { get; set; }
        [Inject]
        private IReportEndpoint ReportEndpoint { get; set; }
        [Inject]
        private IBlockEndpoint BlockEndpoint { get; set; }
        [Inject]
        private ITimesheetEndpoint TimesheetEndpoint { get; set; }

        /// <summary>
        /// Renders a single EditForm whose ChildContent ignores the EditContext argument and
        /// returns RenderDetails as the fragment. InputCheckbox derives from InputBase, which
        /// requires a cascaded EditContext, so every checkbox drawn by RenderDetails must stay
        /// inside this form.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<EditForm>(0);
            __builder.AddAttribute(1, "Model", blockReport);
            // The method group RenderDetails converts to a RenderFragment. Each render of the form
            // calls it again, so it picks up the current field values.
            __builder.AddAttribute(2, "ChildContent", (RenderFragment<EditContext>)(context => RenderDetails));
            __builder.CloseComponent();
        }

        /// <summary>
        /// Draws one of three states. Before loading it shows a loading heading. With no rows, or a
        /// null list, it shows a no-timesheets heading. Otherwise it draws the column toggles and
        /// the nested table. The integer first argument of each builder call is the sequence number
        /// Blazor uses to diff renders, so those numbers have to stay fixed per call site.
        /// </summary>
        private void RenderDetails(RenderTreeBuilder builder)
        {
            if (isLoaded)
            {
                if (BlockReportList != null && BlockReportList.Count > 0)
                {
                    // Element ids for the two toggles come from the worksite type with spaces
                    // removed. For example, "Spray Ops" gives "SprayOpsshowItems" and
                    // "SprayOpsshowOps", and each label's for attribute points back at its
                    // checkbox.
                    string showItemsId = worksiteType.WorkSiteType.Replace(" ", "") + "showItems";
                    string showOpsId = showItemsId.Replace("showItems", "showOps");

                    builder.OpenElement(3, "div");
                    builder.AddAttribute(4, "class", "row mb-3");
                    builder.OpenElement(5, "div");
                    builder.AddAttribute(6, "class", "row mb-3");
                    builder.AddMarkupContent(7, "<div class=\"col-lg-2\"><h5>Details</h5></div>");
                    // The Show Items toggle appears only when at least one row has a positive
                    // ItemCount, and the Show Ops toggle only when a row has positive
                    // ProductLitres.
                    if (BlockReportList.Any(x => x.ItemCount > 0))
                    {
                        builder.OpenElement(8, "div");
                        builder.AddAttribute(9, "class", "col lg-1");
                        builder.OpenComponent<InputCheckbox>(10);
                        builder.AddAttribute(11, "class", "form-check-input fs-5");
                        builder.AddAttribute(12, "id", showItemsId);
                        // InputBase requires ValueExpression as well as Value and ValueChanged; it
                        // identifies the field that Value reads.
                        builder.AddAttribute(13, "Value", ShowItems);
                        builder.AddAttribute(14, "ValueExpression", (Expression<Func<bool>>)(() => ShowItems));
                        // The callback is created with this component as receiver, so Blazor
                        // re-renders the component after the field is set. That re-render adds or
                        // drops the item columns.
                        builder.AddAttribute(15, "ValueChanged", EventCallback.Factory.Create<bool>(this, b => ShowItems = b));
                        builder.CloseComponent();
                        builder.AddMarkupContent(16, "\r\n                            ");
                        builder.OpenElement(17, "label");
                        builder.AddAttribute(18, "class", "form-check-label");
                        builder.AddAttribute(19, "for", showItemsId);
                        builder.AddContent(20, "Show Items");
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    // Same pattern as the items toggle, bound to ShowOps; it controls the Product
                    // and Adjuvant columns.
                    if (BlockReportList.Any(x => x.ProductLitres > 0))
                    {
                        builder.OpenElement(21, "div");
                        builder.AddAttribute(22, "class", "col lg-1");
                        builder.OpenComponent<InputCheckbox>(23);
                        builder.AddAttribute(24, "class", "form-check-input fs-5");
                        builder.AddAttribute(25, "id", showOpsId);
                        builder.AddAttribute(26, "Value", ShowOps);
                        builder.AddAttribute(27, "ValueExpression", (Expression<Func<bool>>)(() => ShowOps));
                        builder.AddAttribute(28, "ValueChanged", EventCallback.Factory.Create<bool>(this, b => ShowOps = b));
                        builder.CloseComponent();
                        builder.AddMarkupContent(29, "\r\n                            ");
                        builder.OpenElement(30, "label");
                        builder.AddAttribute(31, "class", "form-check-label");
                        builder.AddAttribute(32, "for", showOpsId);
                        builder.AddContent(33, "Show Ops ");
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    // Closes the toggle row. The outer row div opened above stays open until the
                    // end of the table.
                    builder.CloseElement();

                    // selectedRows is a lazy query, so each Sum below re-filters the current
                    // Selected flags. worksiteTypeList is the same list instance as
                    // BlockReportList, so the select-all box below writes to every loaded row.
                    // selectAllWSType is true only when all rows are ticked.
                    IEnumerable<BlockReportModel> selectedRows = BlockReportList?.Where(x => x.Selected);
                    List<BlockReportModel> worksiteTypeList = BlockReportList;
                    bool selectAllWSType = worksiteTypeList.All(x => x.Selected);

                    // The header cells below set the column order: a checkbox column, then
                    // Worksite, Task, Date Range, Role, Hours, Ha and Ha Price, then optional
                    // groups and the vehicle, status and Invoiced columns. Each row kind adds its
                    // cells under the same conditions so the columns stay aligned.
                    builder.AddMarkupContent(34, "<hr>\r\n\r\n                ");
                    builder.OpenElement(35, "div");
                    builder.AddAttribute(36, "class", "row");
                    builder.OpenElement(37, "div");
                    builder.AddAttribute(38, "class", "col");
                    builder.OpenElement(39, "table");
                    builder.AddAttribute(40, "class", "table align-middle");
                    builder.OpenElement(41, "thead");
                    builder.OpenElement(42, "tr");
                    builder.AddMarkupContent(43, "<th></th>\r\n                                    ");
                    builder.AddMarkupContent(44, "<th scope=\"col\">Worksite</th>\r\n                                    ");
                    builder.AddMarkupContent(45, "<th scope=\"col\">Task</th>\r\n                                    ");
                    builder.AddMarkupContent(46, "<th scope=\"col\">Date Range</th>\r\n                                    ");
                    builder.AddMarkupContent(47, "<th scope=\"col\">Role</th>\r\n                                    ");
                    builder.AddMarkupContent(48, "<th class=\"text-end\" scope=\"col\">Hours</th>\r\n                                    ");
                    builder.AddMarkupContent(49, "<th class=\"text-end\" scope=\"col\">Ha</th>\r\n                                    ");
                    builder.AddMarkupContent(50, "<th class=\"text-end\" scope=\"col\">Ha Price</th>");
                    // Four item columns appear only while ShowItems is true. Every total,
                    // subtotal, task and record row emits exactly four cells under the same flag.
                    if (ShowItems)
                    {
                        builder.AddMarkupContent(51, "<th class=\"text-end\" scope=\"col\">Item Type</th>\r\n                                        ");
                        builder.AddMarkupContent(52, "<th class=\"text-end\" scope=\"col\">Item Count</th>\r\n                                        ");
                        builder.AddMarkupContent(53, "<th class=\"text-end\" scope=\"col\">Tree Bonus</th>\r\n                                        ");
                        builder.AddMarkupContent(54, "<th class=\"text-end\" scope=\"col\">Item Price</th>");
                    }
                    // Four ops columns appear under ShowOps. Only task rows fill them; the other
                    // row kinds pad them with empty cells.
                    if (ShowOps)
                    {
                        builder.AddMarkupContent(55, "<th class=\"text-end\" scope=\"col\">Product</th>\r\n                                        ");
                        builder.AddMarkupContent(56, "<th class=\"text-end\" scope=\"col\">Product Litres</th>\r\n                                        ");
                        builder.AddMarkupContent(57, "<th class=\"text-end\" scope=\"col\">Adjuvant</th>\r\n                                        ");
                        builder.AddMarkupContent(58, "<th class=\"text-end\" scope=\"col\">Adjuvant Litres</th>");
                    }
                    builder.AddMarkupContent(59, "<th class=\"text-end\" scope=\"col\">Truck Days</th>\r\n                                    ");
                    builder.AddMarkupContent(60, "<th class=\"text-end\" scope=\"col\">Day Rate</th>\r\n                                    ");
                    builder.AddMarkupContent(61, "<th class=\"text-end\" scope=\"col\">Truck Km's</th>\r\n                                    ");
                    builder.AddMarkupContent(62, "<th class=\"text-end\" scope=\"col\">Km Rate</th>");
                    // Complete and Map appear when any loaded row has positive Ha. The subtotal,
                    // task and record rows add two cells for this pair under their own Any checks
                    // on the distinct lists.
                    if (BlockReportList.Any(x => x.Ha > 0))
                    {
                        builder.AddMarkupContent(63, "<th class=\"text-end\" scope=\"col\">Complete</th>\r\n                                        ");
                        builder.AddMarkupContent(64, "<th class=\"text-end\" scope=\"col\">Map</th>");
                    }
                    builder.AddMarkupContent(65, "<th class=\"text-end\" scope=\"col\">Invoiced</th>");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(66, "\r\n                            ");
                    builder.OpenElement(67, "tbody");

                    // Totals for the whole worksite type
                    builder.OpenElement(68, "tr");
                    // The dark grand total row sums only the ticked rows.
                    builder.AddAttribute(69, "class", "table-dark");
                    builder.OpenElement(70, "td");
                    builder.OpenComponent<InputCheckbox>(71);
                    builder.AddAttribute(72, "id", worksiteType.WorkSiteType);
                    builder.AddAttribute(73, "class", "form-check-input fs-5");
                    builder.AddAttribute(74, "Value", selectAllWSType);
                    builder.AddAttribute(75, "ValueExpression", (Expression<Func<bool>>)(() => selectAllWSType));
                    // Ticking or unticking sets Selected on all loaded rows. The box's value is
                    // recomputed from those flags on the next render rather than stored.
                    builder.AddAttribute(76, "ValueChanged", EventCallback.Factory.Create<bool>(this, b => worksiteTypeList.ForEach(x => x.Selected = b)));
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.AddMarkupContent(77, "\r\n                                    ");
                    builder.OpenElement(78, "td");
                    builder.OpenElement(79, "label");
                    builder.AddAttribute(80, "class", "form-check-label");
                    builder.AddAttribute(81, "for", worksiteType.WorkSiteType);
                    builder.AddContent(82, "Select All");
                    builder.CloseElement();
                    builder.CloseElement();
                    // Three empty cells fill Task, Date Range and Role. The preceding label cell
                    // sits in the Worksite column.
                    builder.AddMarkupContent(83, "                                        \r\n                                    <td></td>\r\n                                    <td></td>\r\n                                    <td></td>\r\n                                    ");
                    builder.OpenElement(84, "td");
                    builder.AddAttribute(85, "class", "text-end");
                    // A cell stays blank unless the sum is positive. The true branch is cast to
                    // object so that both branches of the conditional share a type for AddContent.
                    builder.AddContent(86, selectedRows.Sum(x => x.TotalHours) > 0 ? (object)selectedRows.Sum(x => x.TotalHours) : "");
                    builder.CloseElement();
                    builder.AddMarkupContent(87, "\r\n                                    ");
                    builder.OpenElement(88, "td");
                    builder.AddAttribute(89, "class", "text-end");
                    // The positivity test sums all ticked Ha, but the displayed value adds only
                    // positive Ha and rounds to two places. decimal.Round rounds to even on
                    // midpoints, so 1.234 + 2.5 = 3.734 shows 3.73 and 2.345 would show 2.34.
                    builder.AddContent(90, selectedRows.Sum(x => x.Ha) > 0 ? (object)decimal.Round(selectedRows.Where(x => x.Ha > 0).Sum(x => x.Ha), 2) : "");
                    builder.CloseElement();
                    builder.AddMarkupContent(91, "\r\n                                    ");
                    builder.OpenElement(92, "td");
                    builder.AddAttribute(93, "class", "text-end");
                    // This shows an amount, not a unit price: HaPrice × Ha summed over ticked rows
                    // with a positive HaPrice, formatted with the current culture's currency
                    // symbol. For example, (2 ha at 150) and (1.5 ha at 200) give 300 + 300, shown
                    // as 600.00. The blank test looks at the sum of HaPrice, not the product.
                    builder.AddContent(94, selectedRows.Sum(x => x.HaPrice) > 0 ? string.Format("{0:C2}", selectedRows.Where(x => x.HaPrice > 0).Sum(x => x.HaPrice * x.Ha)) : "");
                    builder.CloseElement();
                    if (ShowItems)
                    {
                        // An empty Item Type cell, then ItemCount rounded to two places.
                        builder.AddMarkupContent(95, "<td></td>\r\n                                        ");
                        builder.OpenElement(96, "td");
                        builder.AddAttribute(97, "class", "text-end");
                        builder.AddContent(98, selectedRows.Sum(x => x.ItemCount) > 0 ? (object)decimal.Round(selectedRows.Sum(x => x.ItemCount), 2) : "");
                        builder.CloseElement();
                        builder.AddMarkupContent(99, "\r\n                                        ");
                        builder.OpenElement(100, "td");
                        builder.AddAttribute(101, "class", "text-end");
                        // The Tree Bonus column holds ItemHourRate × ItemHours over ticked rows
                        // with a positive rate. For example, two rows at rate 25 for 4 hours give
                        // 200.
                        builder.AddContent(102, selectedRows.Sum(x => x.ItemHourRate) > 0 ? string.Format("{0:C2}", selectedRows.Where(x => x.ItemHourRate > 0).Sum(x => x.ItemHourRate * x.ItemHours)) : "");
                        builder.CloseElement();
                        builder.AddMarkupContent(103, "\r\n                                        ");
                        builder.OpenElement(104, "td");
                        builder.AddAttribute(105, "class", "text-end");
                        // Item Price holds ItemPrice × ItemCount over ticked rows with a positive
                        // ItemPrice. For example, 300 items at 0.40 plus 100 at 0.50 give 170.
                        builder.AddContent(106, selectedRows.Sum(x => x.ItemPrice) > 0 ? string.Format("{0:C2}", selectedRows.Where(x => x.ItemPrice > 0).Sum(x => x.ItemPrice * x.ItemCount)) : "");
                        builder.CloseElement();
                    }
                    if (ShowOps)
                    {
                        // Product and adjuvant are not totalled at this level; four blanks keep
                        // the ops columns aligned.
                        builder.AddMarkupContent(107, "<td></td>\r\n                                        <td></td>\r\n                                        <td></td>\r\n                                        <td></td>");
                    }
                    builder.OpenElement(108, "td");
                    builder.AddAttribute(109, "class", "text-end");
                    builder.AddContent(110, selectedRows.Sum(x => x.VehicleDays) > 0 ? (object)selectedRows.Sum(x => x.VehicleDays) : "");
                    builder.CloseElement();
                    builder.AddMarkupContent(111, "\r\n                                    ");
                    builder.OpenElement(112, "td");
                    builder.AddAttribute(113, "class", "text-end");
                    // Day Rate and Km Rate are straight sums of the rates over ticked rows, not
                    // multiplied by days or kilometres. For example, two rows at a day rate of 120
                    // show 240.00.
                    builder.AddContent(114, selectedRows.Sum(x => x.DayRate) > 0 ? string.Format("{0:C2}", selectedRows.Sum(x => x.DayRate)) : "");
                    builder.CloseElement();
                    builder.AddMarkupContent(115, "\r\n                                    ");
                    builder.OpenElement(116, "td");
                    builder.AddAttribute(117, "class", "text-end");
                    builder.AddContent(118, selectedRows.Sum(x => x.VehicleKm) > 0 ? (object)selectedRows.Sum(x => x.VehicleKm) : "");
                    builder.CloseElement();
                    builder.AddMarkupContent(119, "\r\n                                    ");
                    builder.OpenElement(120, "td");
                    builder.AddAttribute(121, "class", "text-end");
                    builder.AddContent(122, selectedRows.Sum(x => x.KmRate) > 0 ? string.Format("{0:C2}", selectedRows.Sum(x => x.KmRate)) : "");
                    builder.CloseElement();
                    // Two blanks sit under Complete and Map when those headers exist, then one
                    // blank under Invoiced.
                    if (BlockReportList.Any(x => x.Ha > 0))
                    {
                        builder.AddMarkupContent(123, "<td></td>\r\n                                        <td></td>");
                    }
                    builder.AddMarkupContent(124, "<td></td>");
                    builder.CloseElement();

                    // Emits one subtotal row per worksite, in DistinctBlockList order, each
                    // followed by its task rows and record rows.
                    foreach (var blockSum in DistinctBlockList)
                    {
                        // blockSelectedRows is the ticked rows of this worksite within the current
                        // worksite type, re-evaluated lazily by each Sum. blockDetailList is
                        // materialised so the checkbox handler and the task loop below work on a
                        // fixed set of row objects.
                        IEnumerable<BlockReportModel> blockSelectedRows = BlockReportList?.Where(x => x.WorkSiteType == worksiteType.WorkSiteType && x.WorkSite == blockSum.WorkSite && x.Selected);
                        List<BlockReportModel> blockDetailList = BlockReportList.Where(x => x.WorkSite == blockSum.WorkSite && x.WorkSiteType == worksiteType.WorkSiteType).ToList();
                        // The shown range runs from the earliest to the latest StartDate in the
                        // worksite, formatted with the current culture's short date.
                        string blockStartDate = blockDetailList.Min(x => x.StartDate).ToShortDateString();
                        string blockEndDate = blockDetailList.Max(x => x.StartDate).ToShortDateString();
                        // These values are snapshots taken for this render. The link and checkbox
                        // handlers change the row objects, and the next render reads the new
                        // values.
                        bool showBlockDetails = blockSum.ShowBlockDetails;
                        bool selectAllDetails = BlockReportList.Where(x => x.WorkSite == blockSum.WorkSite && x.WorkSiteType == blockSum.WorkSiteType).All(x => x.Selected);

                        builder.OpenElement(125, "tr");
                        builder.AddAttribute(126, "class", "table-secondary");
                        builder.OpenElement(127, "td");
                        builder.OpenComponent<InputCheckbox>(128);
                        // The checkbox id is the worksite's position in DistinctBlockList, and the
                        // label's for attribute uses the same number to tie them together.
                        builder.AddAttribute(129, "id", DistinctBlockList.IndexOf(blockSum));
                        builder.AddAttribute(130, "class", "form-check-input fs-5");
                        builder.AddAttribute(131, "Value", selectAllDetails);
                        builder.AddAttribute(132, "ValueExpression", (Expression<Func<bool>>)(() => selectAllDetails));
                        // Ticking sets Selected on every row of this worksite and type, which
                        // moves them into or out of all three levels of totals.
                        builder.AddAttribute(133, "ValueChanged", EventCallback.Factory.Create<bool>(this, b => blockDetailList.ForEach(x => x.Selected = b)));
                        builder.CloseComponent();
                        builder.CloseElement();
                        builder.AddMarkupContent(134, "\r\n                                        ");
                        builder.OpenElement(135, "td");
                        builder.OpenElement(136, "label");
                        builder.AddAttribute(137, "class", "form-check-label");
                        builder.AddAttribute(138, "for", DistinctBlockList.IndexOf(blockSum));
                        builder.AddContent(139, blockSum.WorkSite);
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(140, " \r\n                                        ");
                        builder.OpenElement(141, "td");
                        builder.OpenElement(142, "a");
                        builder.AddAttribute(143, "href", "");
                        // Prevents the default click action, so the empty href does not navigate
                        // when the link is used as a toggle.
                        builder.AddEventPreventDefaultAttribute(144, "onclick", true);
                        builder.AddAttribute(145, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                        {
                            // Collapsing or expanding a worksite also clears ShowTaskDetails on
                            // the same row object. Because Distinct keeps the original instances,
                            // that row may also be the representative in DistinctTaskList, and in
                            // that case its task detail rows fold up too.
                            blockSum.ShowBlockDetails = !blockSum.ShowBlockDetails;
                            blockSum.ShowTaskDetails = false;
                        }));
                        builder.AddContent(146, !blockSum.ShowBlockDetails ? "Show Tasks" : "Hide Tasks");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(147, "\r\n                                        ");
                        builder.OpenElement(148, "td");
                        builder.AddAttribute(149, "colspan", "2");
                        builder.AddContent(150, blockStartDate);
                        builder.AddContent(151, " - ");
                        builder.AddContent(152, blockEndDate);
                        builder.CloseElement();
                        builder.AddMarkupContent(153, "\r\n                                        ");
                        builder.OpenElement(154, "td");
                        builder.AddAttribute(155, "class", "text-end");
                        // The subtotal cells repeat the grand total formulas, applied to
                        // blockSelectedRows.
                        builder.AddContent(156, blockSelectedRows.Sum(x => x.TotalHours) > 0 ? (object)blockSelectedRows.Sum(x => x.TotalHours) : "");
                        builder.CloseElement();
                        builder.AddMarkupContent(157, "\r\n                                        ");
                        builder.OpenElement(158, "td");
                        builder.AddAttribute(159, "class", "text-end");
                        builder.AddContent(160, blockSelectedRows.Sum(x => x.Ha) > 0 ? (object)decimal.Round(blockSelectedRows.Where(x => x.Ha > 0).Sum(x => x.Ha), 2) : "");
                        builder.CloseElement();
                        builder.AddMarkupContent(161, "\r\n                                        ");
                        builder.OpenElement(162, "td");
                        builder.AddAttribute(163, "class", "text-end");
                        builder.AddContent(164, blockSelectedRows.Sum(x => x.HaPrice) > 0 ? string.Format("{0:C2}", blockSelectedRows.Where(x => x.HaPrice > 0).Sum(x => x.HaPrice * x.Ha)) : "");
                        builder.CloseElement();
                        if (ShowItems)
                        {
                            builder.AddMarkupContent(165, "<td></td>\r\n                                            ");
                            builder.OpenElement(166, "td");
                            builder.AddAttribute(167, "class", "text-end");
                            builder.AddContent(168, blockSelectedRows.Sum(x => x.ItemCount) > 0 ? (object)decimal.Round(blockSelectedRows.Sum(x => x.ItemCount), 2) : "");
                            builder.CloseElement();
                            builder.AddMarkupContent(169, "\r\n                                            ");
                            builder.OpenElement(170, "td");
                            builder.AddAttribute(171, "class", "text-end");
                            builder.AddContent(172, blockSelectedRows.Sum(x => x.ItemHourRate) > 0 ? string.Format("{0:C2}", blockSelectedRows.Where(x => x.ItemHourRate > 0).Sum(x => x.ItemHourRate * x.ItemHours)) : "");
                            builder.CloseElement();
                            builder.AddMarkupContent(173, "\r\n                                            ");
                            builder.OpenElement(174, "td");
                            builder.AddAttribute(175, "class", "text-end");
                            builder.AddContent(176, blockSelectedRows.Sum(x => x.ItemPrice) > 0 ? string.Format("{0:C2}", blockSelectedRows.Where(x => x.ItemPrice > 0).Sum(x => x.ItemPrice * x.ItemCount)) : "");
                            builder.CloseElement();
                        }
                        if (ShowOps)
                        {
                            builder.AddMarkupContent(177, "<td></td>\r\n                                            <td></td>\r\n                                            <td></td>\r\n                                            <td></td>");
                        }
                        builder.OpenElement(178, "td");
                        builder.AddAttribute(179, "class", "text-end");
                        builder.AddContent(180, blockSelectedRows.Sum(x => x.VehicleDays) > 0 ? (object)blockSelectedRows.Sum(x => x.VehicleDays) : "");
                        builder.CloseElement();
                        builder.AddMarkupContent(181, "\r\n                                        ");
                        builder.OpenElement(182, "td");
                        builder.AddAttribute(183, "class", "text-end");
                        builder.AddContent(184, blockSelectedRows.Sum(x => x.DayRate) > 0 ? string.Format("{0:C2}", blockSelectedRows.Sum(x => x.DayRate)) : "");
                        builder.CloseElement();
                        builder.AddMarkupContent(185, "\r\n                                        ");
                        builder.OpenElement(186, "td");
                        builder.AddAttribute(187, "class", "text-end");
                        builder.AddContent(188, blockSelectedRows.Sum(x => x.VehicleKm) > 0 ? (object)blockSelectedRows.Sum(x => x.VehicleKm) : "");
                        builder.CloseElement();
                        builder.AddMarkupContent(189, "\r\n                                        ");
                        builder.OpenElement(190, "td");
                        builder.AddAttribute(191, "class", "text-end");
                        builder.AddContent(192, blockSelectedRows.Sum(x => x.KmRate) > 0 ? string.Format("{0:C2}", blockSelectedRows.Sum(x => x.KmRate)) : "");
                        builder.CloseElement();
                        // Complete shows the check from the representative row's BlockComplete.
                        // Map shows it when every loaded row with this worksite name has
                        // MapSubmitted set.
                        if (DistinctBlockList.Any(x => x.Ha > 0))
                        {
                            builder.OpenElement(193, "td");
                            builder.AddAttribute(194, "class", blockSum.BlockComplete ? CheckClass : "");
                            builder.CloseElement();
                            builder.AddMarkupContent(195, "\r\n                                            ");
                            builder.OpenElement(196, "td");
                            builder.AddAttribute(197, "class", BlockReportList.Where(x => x.WorkSite == blockSum.WorkSite).All(y => y.MapSubmitted) ? CheckClass : "");
                            builder.CloseElement();
                        }
                        builder.OpenElement(198, "td");
                        // All is true for an empty sequence, so the check also shows when no row
                        // in the worksite is ticked. That is the state the invoice handler leaves,
                        // because invoicing unticks the rows it marks.
                        builder.AddAttribute(199, "class", blockSelectedRows.All(x => x.Invoiced) ? CheckClass : "");
                        builder.CloseElement();
                        builder.CloseElement();

                        // The worksite's tasks are ordered with uninvoiced first, then incomplete,
                        // so open work sits at the top; the final ThenBy on WorkSite does not
                        // change order within one worksite.
                        var blockTasks = DistinctTaskList.Where(x => x.WorkSite == blockSum.WorkSite && x.WorkSiteType == worksiteType.WorkSiteType)
                                            .OrderBy(x => x.Invoiced).ThenBy(x => x.BlockComplete).ThenBy(x => x.WorkSite).ToList();
                        foreach (var taskSum in blockTasks)
                        {
                            // These are the rows of this task within the worksite and type. The
                            // task-level checkbox, map and invoice handlers all act on this fixed
                            // list.
                            List<BlockReportModel> blockTaskDetailList = blockDetailList.Where(x => x.WorkTask == taskSum.WorkTask).ToList();
                            string taskStartDate = blockTaskDetailList.Min(x => x.StartDate).ToShortDateString();
                            string taskEndDate = blockTaskDetailList.Max(x => x.StartDate).ToShortDateString();
                            bool showTaskDetails = taskSum.ShowTaskDetails;
                            // The three flags are true only when every row of the task has the
                            // flag. They drive the task checkboxes for this render.
                            bool selectTaskDetails = blockTaskDetailList.All(x => x.Selected);
                            bool selectTaskInvoiced = blockTaskDetailList.All(x => x.Invoiced);
                            bool selectTaskMapped = blockTaskDetailList.All(x => x.MapSubmitted);
                            // taskSelectedRows holds the ticked rows matching this worksite and
                            // task name; the task's Sum cells read it.
                            IEnumerable<BlockReportModel> taskSelectedRows = BlockReportList?.Where(x => x.WorkSite == blockSum.WorkSite && x.WorkTask == taskSum.WorkTask && x.Selected);

                            // Task rows are drawn only while the worksite is expanded. The record
                            // rows further down depend only on the task's own showTaskDetails
                            // flag.
                            if (showBlockDetails)
                            {
                                builder.OpenElement(200, "tr");
                                builder.AddAttribute(201, "class", "table-light");
                                builder.OpenElement(202, "td");
                                builder.OpenComponent<InputCheckbox>(203);
                                // The id is the task's position in DistinctTaskList.
                                builder.AddAttribute(204, "id", DistinctTaskList.IndexOf(taskSum));
                                builder.AddAttribute(205, "class", "form-check-input fs-5");
                                builder.AddAttribute(206, "Value", selectTaskDetails);
                                builder.AddAttribute(207, "ValueExpression", (Expression<Func<bool>>)(() => selectTaskDetails));
                                builder.AddAttribute(208, "ValueChanged", EventCallback.Factory.Create<bool>(this, b => blockTaskDetailList.ForEach(x => x.Selected = b)));
                                builder.CloseComponent();
                                builder.CloseElement();
                                builder.AddMarkupContent(209, "\r\n                                                <td></td>\r\n                                                ");
                                builder.OpenElement(210, "td");
                                builder.OpenElement(211, "label");
                                builder.AddAttribute(212, "class", "form-check-label");
                                builder.AddAttribute(213, "for", DistinctBlockList.IndexOf(taskSum));
                                builder.AddContent(214, taskSum.WorkTask);
                                builder.CloseElement();
                                builder.AddMarkupContent(215, "<br>");
                                builder.OpenElement(216, "a");
                                builder.AddAttribute(217, "href", "");
                                builder.AddEventPreventDefaultAttribute(218, "onclick", true);
                                // Flips ShowTaskDetails on the representative row, and the next
                                // render shows or hides the record rows.
                                builder.AddAttribute(219, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => taskSum.ShowTaskDetails = !taskSum.ShowTaskDetails));
                                builder.AddContent(220, !taskSum.ShowTaskDetails ? "Show Details" : "Hide Details");
                                builder.CloseElement();
                                builder.CloseElement();
                                builder.AddMarkupContent(221, "\r\n                                                ");
                                builder.OpenElement(222, "td");
                                builder.AddAttribute(223, "colspan", "2");
                                builder.AddContent(224, taskStartDate);
                                builder.AddContent(225, " - ");
                                builder.AddContent(226, taskEndDate);
                                builder.CloseElement();
                                builder.AddMarkupContent(227, "                                                    \r\n                                                ");
                                builder.OpenElement(228, "td");
                                builder.AddAttribute(229, "class", "text-end");
                                builder.AddContent(230, taskSelectedRows.Sum(x => x.TotalHours) > 0 ? (object)taskSelectedRows.Sum(x => x.TotalHours) : "");
                                builder.CloseElement();
                                builder.AddMarkupContent(231, "\r\n                                                ");
                                builder.OpenElement(232, "td");
                                builder.AddAttribute(233, "class", "text-end");
                                builder.AddContent(234, taskSelectedRows.Sum(x => x.Ha) > 0 ? (object)decimal.Round(taskSelectedRows.Where(x => x.Ha > 0).Sum(x => x.Ha), 2) : "");
                                builder.CloseElement();
                                builder.AddMarkupContent(235, "\r\n                                                ");
                                builder.OpenElement(236, "td");
                                builder.AddAttribute(237, "class", "text-end");
                                builder.AddContent(238, taskSelectedRows.Sum(x => x.HaPrice) > 0 ? string.Format("{0:C2}", taskSelectedRows.Where(x => x.HaPrice > 0).Sum(x => x.HaPrice * x.Ha)) : "");
                                builder.CloseElement();
                                if (ShowItems)
                                {
                                    builder.AddMarkupContent(239, "<td></td>\r\n                                                    ");
                                    builder.OpenElement(240, "td");
                                    builder.AddAttribute(241, "class", "text-end");
                                    builder.AddContent(242, taskSelectedRows.Sum(x => x.ItemCount) > 0 ? (object)decimal.Round(taskSelectedRows.Sum(x => x.ItemCount), 2) : "");
                                    builder.CloseElement();
                                    builder.AddMarkupContent(243, "\r\n                                                    ");
                                    builder.OpenElement(244, "td");
                                    builder.AddAttribute(245, "class", "text-end");
                                    builder.AddContent(246, taskSelectedRows.Sum(x => x.ItemHourRate) > 0 ? string.Format("{0:C2}", taskSelectedRows.Where(x => x.ItemHourRate > 0).Sum(x => x.ItemHourRate * x.ItemHours)) : "");
                                    builder.CloseElement();
                                    builder.AddMarkupContent(247, "\r\n                                                    ");
                                    builder.OpenElement(248, "td");
                                    builder.AddAttribute(249, "class", "text-end");
                                    builder.AddContent(250, taskSelectedRows.Sum(x => x.ItemPrice) > 0 ? string.Format("{0:C2}", taskSelectedRows.Where(x => x.ItemPrice > 0).Sum(x => x.ItemPrice * x.ItemCount)) : "");
                                    builder.CloseElement();
                                }
                                if (ShowOps)
                                {
                                    builder.OpenElement(251, "td");
                                    builder.AddAttribute(252, "class", "text-end");
                                    builder.AddContent(253, taskSum.ProductName);
                                    builder.CloseElement();
                                    builder.AddMarkupContent(254, "\r\n                                                    ");
                                    builder.OpenElement(255, "td");
                                    builder.AddAttribute(256, "class", "text-end");
                                    // Product and adjuvant names come from the representative row.
                                    // The litre cells appear only when that row has positive
                                    // litres, and they then sum over all of the task's rows
                                    // whether ticked or not.
                                    builder.AddContent(257, taskSum.ProductLitres > 0 ? (object)decimal.Round(blockTaskDetailList.Sum(x => x.ProductLitres), 2) : "");
                                    builder.CloseElement();
                                    builder.AddMarkupContent(258, "\r\n                                                    ");
                                    builder.OpenElement(259, "td");
                                    builder.AddAttribute(260, "class", "text-end");
                                    builder.AddContent(261, taskSum.AdjuvantName);
                                    builder.CloseElement();
                                    builder.AddMarkupContent(262, "\r\n                                                    ");
                                    builder.OpenElement(263, "td");
                                    builder.AddAttribute(264, "class", "text-end");
                                    builder.AddContent(265, taskSum.AdjuvantLitres > 0 ? (object)decimal.Round(blockTaskDetailList.Distinct().Sum(x => x.AdjuvantLitres), 2) : "");
                                    builder.CloseElement();
                                }
                                builder.OpenElement(266, "td");
                                builder.AddAttribute(267, "class", "text-end");
                                builder.AddContent(268, taskSelectedRows.Sum(x => x.VehicleDays) > 0 ? (object)taskSelectedRows.Sum(x => x.VehicleDays) : "");
                                builder.CloseElement();
                                builder.AddMarkupContent(269, "\r\n                                                ");
                                builder.OpenElement(270, "td");
                                builder.AddAttribute(271, "class", "text-end");
                                builder.AddContent(272, taskSelectedRows.Sum(x => x.DayRate) > 0 ? string.Format("{0:C2}", taskSelectedRows.Sum(x => x.DayRate)) : "");
                                builder.CloseElement();
                                builder.AddMarkupContent(273, "\r\n                                                ");
                                builder.OpenElement(274, "td");
                                builder.AddAttribute(275, "class", "text-end");
                                builder.AddContent(276, taskSelectedRows.Sum(x => x.VehicleKm) > 0 ? (object)taskSelectedRows.Sum(x => x.VehicleKm) : "");
                                builder.CloseElement();
                                builder.AddMarkupContent(277, "\r\n                                                ");
                                builder.OpenElement(278, "td");
                                builder.AddAttribute(279, "class", "text-end");
                                builder.AddContent(280, taskSelectedRows.Sum(x => x.KmRate) > 0 ? string.Format("{0:C2}", taskSelectedRows.Sum(x => x.KmRate)) : "");
                                builder.CloseElement();
                                // A blank under Complete, then a map checkbox that reflects
                                // whether all of the task's rows have a submitted map.
                                if (DistinctTaskList.Any(x => x.Ha > 0))
                                {
                                    builder.AddMarkupContent(281, "<td></td>\r\n                                                    ");
                                    builder.OpenElement(282, "td");
                                    builder.AddAttribute(283, "class", "text-end");
                                    builder.OpenComponent<InputCheckbox>(284);
                                    builder.AddAttribute(285, "id", $"{DistinctBlockList.IndexOf(taskSum)}map");
                                    builder.AddAttribute(286, "class", "form-check-input fs-5");
                                    builder.AddAttribute(287, "Value", selectTaskMapped);
                                    builder.AddAttribute(288, "ValueExpression", (Expression<Func<bool>>)(() => selectTaskMapped));
                                    // Sets MapSubmitted on the local rows first, so the view can
                                    // reflect the change without waiting for a reload. It then
                                    // sends the TimesheetDetailIds of all of the task's rows,
                                    // flattened, to UpdateBlockStatus with invoice false.
                                    builder.AddAttribute(289, "ValueChanged", EventCallback.Factory.Create<bool>(this, async b =>
                                    {
                                        blockTaskDetailList.ForEach(x => x.MapSubmitted = b);
                                        await UpdateBlockStatus(blockTaskDetailList.SelectMany(x => x.TimesheetDetailIds).ToList(), taskSum.WorkSiteId, b, false);
                                    }));
                                    builder.CloseComponent();
                                    builder.CloseElement();
                                }
                                builder.OpenElement(290, "td");
                                builder.AddAttribute(291, "class", "text-end");
                                builder.OpenComponent<InputCheckbox>(292);
                                builder.AddAttribute(293, "id", $"{DistinctBlockList.IndexOf(taskSum)}invoiced");
                                builder.AddAttribute(294, "class", "form-check-input fs-5");
                                builder.AddAttribute(295, "Value", selectTaskInvoiced);
                                builder.AddAttribute(296, "ValueExpression", (Expression<Func<bool>>)(() => selectTaskInvoiced));
                                // Marking invoiced also unticks the rows, which drops them from
                                // every total and mutes their record rows. Unmarking re-ticks
                                // them, mirroring the initial rule that uninvoiced rows start
                                // ticked.
                                builder.AddAttribute(297, "ValueChanged", EventCallback.Factory.Create<bool>(this, async b =>
                                {
                                    blockTaskDetailList.ForEach(x => x.Invoiced = b);
                                    blockTaskDetailList.ForEach(x => x.Selected = !b);
                                    // invoice true tells UpdateTimesheetDetailStatus to apply the
                                    // value as an invoice status rather than a map status.
                                    await UpdateBlockStatus(blockTaskDetailList.SelectMany(x => x.TimesheetDetailIds).ToList(), taskSum.WorkSiteId, b, true);
                                }));
                                builder.CloseComponent();
                                builder.CloseElement();
                                builder.CloseElement();
                            }

                            // Record rows are drawn for the task while its representative's
                            // ShowTaskDetails is set.
                            if (showTaskDetails)
                            {
                                // Both record layouts share the same column order and pad the
                                // columns they do not fill with empty cells.
                                foreach (var item in BlockReportList.Where(x => x.WorkSite == blockSum.WorkSite && x.WorkTask == taskSum.WorkTask).ToList())
                                {
                                    // Invoiced records render muted but stay tickable.
                                    string rowClass = item.Invoiced ? "text-muted" : "";
                                    // Rows with a positive ItemCount use the item layout, which
                                    // fills the item columns. All other rows use the hectare
                                    // layout, which fills Ha Price and leaves the item columns
                                    // blank.
                                    if (item != null && item.ItemCount > 0)
                                    {
                                        // A missing ItemName is shown as placeholder text, and the
                                        // task cell below turns red so the gap stands out.
                                        string itemName = item.ItemName ?? "- missing item name";
                                        builder.OpenElement(298, "tr");
                                        builder.AddAttribute(299, "class", rowClass);
                                        builder.OpenElement(300, "td");
                                        builder.OpenComponent<InputCheckbox>(301);
                                        builder.AddAttribute(302, "id", item.Id);
                                        builder.AddAttribute(303, "class", "form-check-input fs-5");
                                        builder.AddAttribute(304, "Value", item.Selected);
                                        // Each record checkbox writes Selected on its own row
                                        // object, and all totals pick it up on the next render.
                                        builder.AddAttribute(305, "ValueChanged", EventCallback.Factory.Create<bool>(this, b => item.Selected = b));
                                        builder.AddAttribute(306, "ValueExpression", (Expression<Func<bool>>)(() => item.Selected));
                                        builder.CloseComponent();
                                        builder.CloseElement();
                                        builder.AddMarkupContent(307, "\r\n                                                        <td></td>\r\n                                                        ");
                                        builder.OpenElement(308, "td");
                                        builder.AddAttribute(309, "class", item.ItemName == null ? "text-white table-danger ps-4" : "ps-4");
                                        builder.OpenElement(310, "label");
                                        builder.AddAttribute(311, "class", "form-check-label");
                                        builder.AddAttribute(312, "for", item.Id);
                                        // An item row is labelled Piece Rate when ItemPrice is
                                        // positive and Hourly otherwise.
                                        builder.AddContent(313, item.ItemPrice > 0 ? "Piece Rate" : "Hourly");
                                        builder.CloseElement();
                                        builder.CloseElement();
                                        builder.AddMarkupContent(314, "                                                       \r\n                                                        \r\n                                                        ");
                                        builder.OpenElement(315, "td");
                                        builder.AddContent(316, item.StartDate.ToShortDateString());
                                        builder.CloseElement();
                                        builder.AddMarkupContent(317, "\r\n                                                        ");
                                        builder.OpenElement(318, "td");
                                        builder.AddContent(319, item.Role);
                                        builder.CloseElement();
                                        builder.AddMarkupContent(320, "\r\n                                                        ");
                                        builder.OpenElement(321, "td");
                                        builder.AddAttribute(322, "class", "text-end");
                                        builder.AddContent(323, item.TotalHours);
                                        builder.CloseElement();
                                        builder.AddMarkupContent(324, "\r\n                                                        ");
                                        builder.OpenElement(325, "td");
                                        builder.AddAttribute(326, "class", "text-end");
                                        builder.AddContent(327, item.Ha > 0 ? (object)decimal.Round(item.Ha, 2) : "");
                                        builder.CloseElement();
                                        // The blank cell sits under Ha Price, since item rows are
                                        // priced in the item columns.
                                        builder.AddMarkupContent(328, "\r\n                                                        <td></td>");
                                        if (ShowItems)
                                        {
                                            builder.OpenElement(329, "td");
                                            builder.AddContent(330, itemName);
                                            builder.CloseElement();
                                            builder.AddMarkupContent(331, "\r\n                                                            ");
                                            builder.OpenElement(332, "td");
                                            builder.AddAttribute(333, "class", "text-end");
                                            builder.AddContent(334, item.ItemCount);
                                            builder.CloseElement();
                                            builder.AddMarkupContent(335, "\r\n                                                            ");
                                            builder.OpenElement(336, "td");
                                            builder.AddAttribute(337, "class", "text-end");
                                            // At record level the Tree Bonus column shows the unit
                                            // ItemHourRate. The higher levels show ItemHourRate ×
                                            // ItemHours.
                                            builder.AddContent(338, item.ItemHourRate > 0 ? string.Format("{0:C2}", item.ItemHourRate) : "");
                                            builder.CloseElement();
                                            builder.AddMarkupContent(339, "\r\n                                                            ");
                                            builder.OpenElement(340, "td");
                                            builder.AddAttribute(341, "class", "text-end");
                                            builder.AddContent(342, item.ItemPrice > 0 ? string.Format("{0:C2}", item.ItemPrice) : "");
                                            builder.CloseElement();
                                        }
                                        if (ShowOps)
                                        {
                                            builder.AddMarkupContent(343, "<td></td>\r\n                                                            <td></td>\r\n                                                            <td></td>\r\n                                                            <td></td>");
                                        }
                                        builder.OpenElement(344, "td");
                                        builder.AddAttribute(345, "class", "text-end");
                                        builder.AddContent(346, item.VehicleDays > 0 ? (object)item.VehicleDays : "");
                                        builder.CloseElement();
                                        builder.AddMarkupContent(347, "\r\n                                                        ");
                                        builder.OpenElement(348, "td");
                                        builder.AddAttribute(349, "class", "text-end");
                                        builder.AddContent(350, item.DayRate > 0 ? string.Format("{0:C2}", item.DayRate) : "");
                                        builder.CloseElement();
                                        builder.AddMarkupContent(351, "\r\n                                                        ");
                                        builder.OpenElement(352, "td");
                                        builder.AddAttribute(353, "class", "text-end");
                                        builder.AddContent(354, item.VehicleKm > 0 ? (object)item.VehicleKm : "");
                                        builder.CloseElement();
                                        builder.AddMarkupContent(355, "\r\n                                                        ");
                                        builder.OpenElement(356, "td");
                                        builder.AddAttribute(357, "class", "text-end");
                                        builder.AddContent(358, item.KmRate > 0 ? string.Format("{0:C2}", item.KmRate) : "");
                                        builder.CloseElement();
                                        // This pads the Complete and Map columns; record rows
                                        // carry only an Invoiced check.
                                        if (DistinctTaskList.Any(x => x.Ha > 0))
                                        {
                                            builder.AddMarkupContent(359, "<td></td>\r\n                                                            <td></td>");
                                        }
                                        builder.OpenElement(360, "td");
                                        builder.AddAttribute(361, "class", item.Invoiced ? CheckClass : "");
                                        builder.CloseElement();
                                        builder.CloseElement();
                                    }
                                    else
                                    {
                                        // The hectare layout, used when ItemCount is zero or
                                        // below.
                                        builder.OpenElement(362, "tr");
                                        builder.AddAttribute(363, "class", rowClass);
                                        builder.OpenElement(364, "td");
                                        builder.OpenComponent<InputCheckbox>(365);
                                        builder.AddAttribute(366, "id", item.Id);
                                        builder.AddAttribute(367, "class", "form-check-input fs-5");
                                        builder.AddAttribute(368, "Value", item.Selected);
                                        builder.AddAttribute(369, "ValueChanged", EventCallback.Factory.Create<bool>(this, b => item.Selected = b));
                                        builder.AddAttribute(370, "ValueExpression", (Expression<Func<bool>>)(() => item.Selected));
                                        builder.CloseComponent();
                                        builder.CloseElement();
                                        builder.AddMarkupContent(371, "\r\n                                                        <td></td>\r\n                                                        ");
                                        builder.OpenElement(372, "td");
                                        builder.OpenElement(373, "label");
                                        builder.AddAttribute(374, "class", "form-check-label ps-4");
                                        builder.AddAttribute(375, "for", item.Id);
                                        // A hectare row is labelled Piece Rate when HaPrice is
                                        // positive and Hourly otherwise.
                                        builder.AddContent(376, item.HaPrice > 0 ? "Piece Rate" : "Hourly");
                                        builder.CloseElement();
                                        builder.CloseElement();
                                        builder.AddMarkupContent(377, "\r\n                                                        ");
                                        builder.OpenElement(378, "td");
                                        builder.AddContent(379, item.StartDate.ToShortDateString());
                                        builder.CloseElement();
                                        builder.AddMarkupContent(380, "\r\n                                                        ");
                                        builder.OpenElement(381, "td");
                                        builder.AddContent(382, item.Role);
                                        builder.CloseElement();
                                        builder.AddMarkupContent(383, "\r\n                                                        ");
                                        builder.OpenElement(384, "td");
                                        builder.AddAttribute(385, "class", "text-end");
                                        builder.AddContent(386, item.TotalHours);
                                        builder.CloseElement();
                                        builder.AddMarkupContent(387, "\r\n                                                        ");
                                        builder.OpenElement(388, "td");
                                        builder.AddAttribute(389, "class", "text-end");
                                        builder.AddContent(390, item.Ha > 0 ? (object)decimal.Round(item.Ha, 2) : "");
                                        builder.CloseElement();
                                        builder.AddMarkupContent(391, "\r\n                                                        ");
                                        builder.OpenElement(392, "td");
                                        builder.AddAttribute(393, "class", "text-end");
                                        // Here Ha Price is the unit price. The totals above show
                                        // HaPrice × Ha.
                                        builder.AddContent(394, item.HaPrice > 0 ? string.Format("{0:C2}", item.HaPrice) : "");
                                        builder.CloseElement();
                                        if (ShowItems)
                                        {
                                            // Hectare rows leave all four item columns blank when
                                            // they are shown.
                                            builder.AddMarkupContent(395, "<td></td>\r\n                                                            <td></td>\r\n                                                            <td></td>\r\n                                                            <td></td>");
                                        }
                                        if (ShowOps)
                                        {
                                            builder.AddMarkupContent(396, "<td></td>\r\n                                                            <td></td>\r\n                                                            <td></td>\r\n                                                            <td></td>");
                                        }
                                        builder.OpenElement(397, "td");
                                        builder.AddAttribute(398, "class", "text-end");
                                        builder.AddContent(399, item.VehicleDays > 0 ? (object)item.VehicleDays : "");
                                        builder.CloseElement();
                                        builder.AddMarkupContent(400, "\r\n                                                        ");
                                        builder.OpenElement(401, "td");
                                        builder.AddAttribute(402, "class", "text-end");
                                        builder.AddContent(403, item.DayRate > 0 ? string.Format("{0:C2}", item.DayRate) : "");
                                        builder.CloseElement();
                                        builder.AddMarkupContent(404, "\r\n                                                        ");
                                        builder.OpenElement(405, "td");
                                        builder.AddAttribute(406, "class", "text-end");
                                        builder.AddContent(407, item.VehicleKm > 0 ? (object)item.VehicleKm : "");
                                        builder.CloseElement();
                                        builder.AddMarkupContent(408, "\r\n                                                        ");
                                        builder.OpenElement(409, "td");
                                        builder.AddAttribute(410, "class", "text-end");
                                        builder.AddContent(411, item.KmRate > 0 ? string.Format("{0:C2}", item.KmRate) : "");
                                        builder.CloseElement();
                                        if (DistinctTaskList.Any(x => x.Ha > 0))
                                        {
                                            builder.AddMarkupContent(412, "<td></td>\r\n                                                            <td></td>");
                                        }
                                        builder.OpenElement(413, "td");
                                        builder.AddAttribute(414, "class", item.Invoiced ? CheckClass : "");
                                        builder.CloseElement();
                                        builder.CloseElement();
                                    }
                                }
                            }
                        }
                    }

                    // Closes, in order, the tbody, the table, the column div, the row div and the
                    // outer div opened before the toggles.
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
                else
                {
                    // Shown when the fetch returned an empty list or null.
                    builder.AddMarkupContent(415, "<h5>There are no submitted Timesheets</h5>");
                }
            }
            else
            {
                // Shown until a parameter update with parametersChanged set has completed a load.
                builder.AddMarkupContent(416, "<h5>Loading Details...</h5>");
            }
        }

        /// <summary>
        /// Runs after each parameter update. Rows are refetched only when parametersChanged is
        /// true, and a refetch discards any ticks and expand states held on the old row objects.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (parametersChanged)
            {
                BlockReportList = await ReportEndpoint.GetSummaryByWorksiteType(clientId, clientName, blockTypeId, blockTypeName);
                // Preselects each uninvoiced row and unticks each invoiced one, so totals start
                // out covering only work not yet invoiced.
                BlockReportList?.ForEach(x => x.Selected = x.Invoiced ? false : true);
                
                if (BlockReportList != null )
                {
                    // Takes the first row of the requested type as the source of the WorkSiteType
                    // the renderer uses for ids and filtering.
                    worksiteType = BlockReportList.Where(x => x.WorkSiteType == blockTypeName).FirstOrDefault();
                    // OrderBy on a bool puts false before true. Uninvoiced worksites therefore
                    // come first, then incomplete ones, then unmapped ones, with the name as the
                    // final key: an uninvoiced incomplete block sorts above an invoiced one
                    // whatever their names.
                    DistinctBlockList = BlockReportList.Distinct(new ClientBlockComparer())
                                        .OrderBy(x => x.Invoiced).ThenBy(x => x.BlockComplete).ThenBy(x => x.MapSubmitted).ThenBy(x => x.WorkSite).ToList();
                    DistinctTaskList = BlockReportList.Distinct(new BlockTaskComparer())
                                        .OrderBy(x => x.Invoiced).ThenBy(x => x.BlockComplete).ThenBy(x => x.MapSubmitted).ThenBy(x => x.WorkTask).ToList();
                }
                // Set even when the fetch returned null, so the renderer moves from the loading
                // message to the no-timesheets message.
                isLoaded = true;
            }

        }

        /// <summary>
        /// Writes the map or invoice status (invoice picks which) for the given timesheet details,
        /// then refreshes the worksite's status, reloads the client summary and passes it to
        /// OnChange. The calling handler has already set the local flags.
        /// </summary>
        private async Task UpdateBlockStatus(List<int> timesheetDetailIds, int worksiteId, bool updated, bool invoice)
        {            
            // The returned details carry their stored flags, and the block status below is derived
            // from them.
            var updatedList = await TimesheetEndpoint.UpdateTimesheetDetailStatus(timesheetDetailIds, updated, invoice);
            // The block record is updated only for a positive worksite id; with zero or less only
            // the detail status and the reload happen.
            if(worksiteId > 0)
            {
                // A block counts as mapped or invoiced only when every returned detail is. All is
                // true for an empty list, so an empty result would mark both flags true.
                bool mapSubmitted = updatedList.All(x => x.MapSubmitted);
                bool invoiced = updatedList.All(x => x.Invoiced);
                await  BlockEndpoint.UpdateBlockStatus(worksiteId, mapSubmitted, invoiced);
            }

            // Reloads the summary for the whole client, not just this worksite type, and stores it
            // in the shared service before notifying the parent. This component's BlockReportList
            // is not refetched here.
            TimesheetDetailService.blockReportList = await ReportEndpoint.GetSummaryByClient(clientId, clientName);
            await OnChange.InvokeAsync(TimesheetDetailService.blockReportList);

        }

    }

}
