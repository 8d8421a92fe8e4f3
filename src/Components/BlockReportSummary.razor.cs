/*
 * Renders a client's block report summary as a Blazor component whose markup is built directly
 * with RenderTreeBuilder. Each time parameters are set it fetches the client's summary rows from
 * the report endpoint, stores them in the shared TimesheetDetailService, marks the rows that are
 * not invoiced as selected, and builds a sorted list of distinct worksite types. The render wraps
 * a three-row totals table and a worksite type dropdown in an EditForm. Once a type is picked,
 * BlockReportDetails is rendered for it, and its OnChange callback makes this component reread the
 * shared list from the service.
 */
using HelperLibrary.API;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using JalvoDor.Services;

namespace JalvoDor.Components;

[Route("/blockreportsummary")]
public class BlockReportSummary : ComponentBase
{

    private string selectedPayPeriodId = "0";
    [Parameter] public RenderFragment? ChildContent { get; set; }
    [Inject]
    private TimesheetDetailService TimesheetDetailService { get; set; }
    [Inject]
    private IReportEndpoint ReportEndpoint { get; set; }
    [Inject]
    private IBlockEndpoint BlockEndpoint { get; set; }
    [Inject]
    private ITimesheetEndpoint TimesheetEndpoint { get; set; }

    private BlockReportModel blockReport = new();
    private BlockReportModel clientSum = new();

    List<BlockReportModel> BlockReportList = new();
    List<BlockReportModel> DistinctWorkSiteTypeList = new();
    List<BlockTypeModel> BlockTypeList = new();

    DateTime startDateFilter = new();
    DateTime endDateFilter = new();
    DateTime minDate = new();
    DateTime maxDate = new();
    [Parameter] public int clientId { get; set; }
    [Parameter] public string? clientName { get; set; }

    bool isLoaded = false;
    /// <summary>
    /// -1 means no worksite type is chosen, which matches the placeholder option.
    /// OnParametersSetAsync resets it to -1, and the dropdown's input and change handlers both
    /// overwrite it.
    /// </summary>
    public int selectedWorksiteTypeId = 0;

    bool showOps = false;
    bool showItems = false;
    /// <summary>
    /// Passed to BlockReportDetails. It is set to true when parameters arrive or the dropdown
    /// changes, and back to false when that child reports an update through GetUpdatedSummary.
    /// </summary>
    public bool parametersChanged = false;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(0);
        builder.AddAttribute(1, "Model", blockReport);
        // The EditContext argument is ignored; every render of the form body goes through
        // RenderSummary.
        builder.AddAttribute(2, "ChildContent", (RenderFragment<EditContext>)(context => RenderSummary));
        builder.CloseComponent();
    }

    private void RenderSummary(RenderTreeBuilder builder)
    {
        // OnParametersSetAsync clears isLoaded before awaiting the endpoint, so any render during
        // the fetch lands here.
        if (!isLoaded)
        {
            builder.AddMarkupContent(182, "<h5>Loading Summary...</h5>");
            return;
        }

        if (BlockReportList is null || BlockReportList.Count == 0)
        {
            builder.AddMarkupContent(181, "<h5>There are currently no submitted timesheets.</h5>");
            return;
        }

        // These Where queries are lazy and are enumerated again by every Sum inside
        // RenderSummaryRow.
        var invoicedList = BlockReportList.Where(x => x.Invoiced);
        var remainingList = BlockReportList.Where(x => !x.Invoiced);
        // One flag drives both the header and every row, so the item columns stay aligned whenever
        // any row has ShowItems set.
        bool showItemColumns = BlockReportList.Any(x => x.ShowItems);

        builder.AddMarkupContent(3, "<h5>Summary</h5>\r\n<hr>\r\n");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "col");
        builder.OpenElement(6, "table");
        builder.AddAttribute(7, "class", "table align-middle table-striped");

        builder.OpenElement(8, "thead");
        builder.OpenElement(9, "tr");
        builder.AddMarkupContent(10, "<th></th>\r\n");
        builder.AddMarkupContent(11, "<th scope=\"col\">Date Range</th>\r\n");
        builder.AddMarkupContent(12, "<th class=\"text-end\" scope=\"col\">Hours</th>\r\n");
        builder.AddMarkupContent(13, "<th class=\"text-end\" scope=\"col\">Ha</th>\r\n");
        builder.AddMarkupContent(14, "<th class=\"text-end\" scope=\"col\">Ha Price</th>");
        if (showItemColumns)
        {
            builder.AddMarkupContent(15, "<th class=\"text-end\" scope=\"col\">Item Type</th>\r\n");
            builder.AddMarkupContent(16, "<th class=\"text-end\" scope=\"col\">Item Count</th>\r\n");
            builder.AddMarkupContent(17, "<th class=\"text-end\" scope=\"col\">Tree Bonus</th>\r\n");
            builder.AddMarkupContent(18, "<th class=\"text-end\" scope=\"col\">Item Price</th>");
        }
        builder.AddMarkupContent(19, "<th class=\"text-end\" scope=\"col\">Truck Days</th>\r\n");
        builder.AddMarkupContent(20, "<th class=\"text-end\" scope=\"col\">Day Rate</th>\r\n");
        builder.AddMarkupContent(21, "<th class=\"text-end\" scope=\"col\">Truck Km's</th>\r\n");
        builder.AddMarkupContent(22, "<th class=\"text-end\" scope=\"col\">Km Rate</th>");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(24, "tbody");
        // Each row is rendered inside its own region, so the three calls need only distinct outer
        // sequence numbers.
        RenderSummaryRow(builder, 25, "Total", BlockReportList, showItemColumns);
        RenderSummaryRow(builder, 26, "Previously Invoiced", invoicedList, showItemColumns);
        RenderSummaryRow(builder, 27, "Remaining to Invoice", remainingList, showItemColumns);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(156, "<hr>\r\n");
        builder.OpenElement(157, "div");
        builder.AddAttribute(158, "class", "form-group row mb-3");
        builder.OpenElement(159, "div");
        builder.AddAttribute(160, "class", "col-md-5 mb-3");
        builder.AddMarkupContent(161, "<label for=\"worksitetype\">Worksite Type</label>\r\n");
        builder.OpenElement(162, "select");
        builder.AddAttribute(163, "id", "worksitetype");
        builder.AddAttribute(164, "class", "form-select");
        builder.AddAttribute(165, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnWorksiteTypeInput));
        // The oninput handler parses the value and sets parametersChanged. The onchange binder
        // then stores the same id through the bind converter.
        builder.AddAttribute(166, "value", BindConverter.FormatValue(selectedWorksiteTypeId));
        builder.AddAttribute(167, "onchange", EventCallback.Factory.CreateBinder(this, value => selectedWorksiteTypeId = value, selectedWorksiteTypeId));
        builder.SetUpdatesAttributeName("value");
        builder.OpenElement(168, "option");
        builder.AddAttribute(169, "value", "-1");
        builder.AddContent(170, "Select Worksite Type");
        builder.CloseElement();
        foreach (var worksiteType in DistinctWorkSiteTypeList)
        {
            builder.OpenElement(171, "option");
            builder.AddAttribute(172, "value", worksiteType.WorkSiteTypeId);
            builder.AddContent(173, worksiteType.WorkSiteType);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        if (selectedWorksiteTypeId != -1)
        {
            // This is null when no distinct row has the selected id; it is passed to the child as
            // is.
            string? blockTypeName = DistinctWorkSiteTypeList.FirstOrDefault(x => x.WorkSiteTypeId == selectedWorksiteTypeId)?.WorkSiteType;
            builder.OpenComponent<BlockReportDetails>(174);
            builder.AddAttribute(175, "parametersChanged", parametersChanged);
            builder.AddAttribute(176, "clientId", clientId);
            builder.AddAttribute(177, "clientName", clientName);
            builder.AddAttribute(178, "blockTypeId", selectedWorksiteTypeId);
            builder.AddAttribute(179, "blockTypeName", blockTypeName);
            builder.AddAttribute(180, "OnChange", EventCallback.Factory.Create<List<BlockReportModel>>(this, GetUpdatedSummary));
            builder.CloseComponent();
        }
        builder.CloseElement();
    }

    private static void RenderSummaryRow(RenderTreeBuilder builder, int sequence, string label, IEnumerable<BlockReportModel> rows, bool showItemColumns)
    {
        // The region gives the row its own sequence numbering, which lets all three summary rows
        // reuse 0 to 35.
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "tr");

        builder.OpenElement(1, "td");
        builder.AddContent(2, label);
        builder.CloseElement();

        builder.OpenElement(3, "td");
        builder.AddContent(4, FormatDateRange(rows));
        builder.CloseElement();

        decimal hours = rows.Sum(x => x.TotalHours);
        // A total of zero or less renders an empty cell instead of a number.
        AddNumberCell(builder, 5, hours > 0 ? (object)hours : "");

        // Only positive Ha values are summed and rounded to two places. For example, 1.234 and 2.5
        // give 3.734, shown as 3.73.
        AddNumberCell(builder, 8, rows.Sum(x => x.Ha) > 0
            ? (object)decimal.Round(rows.Where(x => x.Ha > 0).Sum(x => x.Ha), 2)
            : "");

        // The cell is a total value, not a rate: HaPrice times Ha for rows with a positive
        // HaPrice, in the current culture's currency format. For example, 2 ha at 100 plus 1.5 ha
        // at 80 gives 320.
        AddNumberCell(builder, 11, rows.Sum(x => x.HaPrice) > 0
            ? string.Format("{0:C2}", rows.Where(x => x.HaPrice > 0).Sum(x => x.HaPrice * x.Ha))
            : "");

        if (showItemColumns)
        {
            // This is the blank cell under the Item Type header.
            builder.AddMarkupContent(14, "<td></td>\r\n");

            int itemCount = rows.Sum(x => x.ItemCount);
            // Rounding an integer count leaves it unchanged; it only turns the count into a
            // decimal.
            AddNumberCell(builder, 15, itemCount > 0 ? (object)decimal.Round(itemCount, 2) : "");

            // This fills the Tree Bonus column with ItemHourRate times ItemHours, summed over rows
            // with a positive hourly rate.
            AddNumberCell(builder, 18, rows.Sum(x => x.ItemHourRate) > 0
                ? string.Format("{0:C2}", rows.Where(x => x.ItemHourRate > 0).Sum(x => x.ItemHourRate * x.ItemHours))
                : "");

            // This fills the Item Price column with ItemPrice times ItemCount for rows with a
            // positive price.
            AddNumberCell(builder, 21, rows.Sum(x => x.ItemPrice) > 0
                ? string.Format("{0:C2}", rows.Where(x => x.ItemPrice > 0).Sum(x => x.ItemPrice * x.ItemCount))
                : "");
        }

        decimal? vehicleDays = rows.Sum(x => x.VehicleDays);
        AddNumberCell(builder, 24, vehicleDays > 0 ? (object)vehicleDays : "");

        // Unlike the hectare and item prices, the day and km rate cells are plain sums of the
        // rates and are not multiplied by days or kilometres.
        decimal? dayRate = rows.Sum(x => x.DayRate);
        AddNumberCell(builder, 27, dayRate > 0 ? string.Format("{0:C2}", dayRate) : "");

        int? vehicleKm = rows.Sum(x => x.VehicleKm);
        AddNumberCell(builder, 30, vehicleKm > 0 ? (object)vehicleKm : "");

        decimal? kmRate = rows.Sum(x => x.KmRate);
        AddNumberCell(builder, 33, kmRate > 0 ? string.Format("{0:C2}", kmRate) : "");

        builder.CloseElement();
        builder.CloseRegion();
    }

    private static void AddNumberCell(RenderTreeBuilder builder, int sequence, object content)
    {
        // Each cell uses three consecutive sequence numbers, which is why callers space their
        // sequence arguments by 3.
        builder.OpenElement(sequence, "td");
        builder.AddAttribute(sequence + 1, "class", "text-end");
        builder.AddContent(sequence + 2, content);
        builder.CloseElement();
    }

    private static string FormatDateRange(IEnumerable<BlockReportModel> rows)
    {
        // Min and Max throw on an empty sequence, so a group with no rows, such as Previously
        // Invoiced before any invoicing, shows an empty date range.
        if (!rows.Any())
        {
            return "";
        }
        return rows.Min(x => x.StartDate).ToShortDateString() + " - " + rows.Max(x => x.EndDate).ToShortDateString();
    }

    private void OnWorksiteTypeInput(ChangeEventArgs e)
    {
        // int.Parse throws if the option value is not an integer. Every option is written with an
        // integer value, including the -1 placeholder.
        selectedWorksiteTypeId = int.Parse(e.Value.ToString());
        parametersChanged = true;
    }

    protected override async Task OnParametersSetAsync()
    {
        // These flags are reset before the await, so the first render shows the loading message
        // and the selection starts empty.
        parametersChanged = true;
        isLoaded = false;
        selectedWorksiteTypeId = -1;
        // The list is kept in the service, and GetUpdatedSummary later reads it back from there.
        TimesheetDetailService.blockReportList = await ReportEndpoint.GetSummaryByClient(clientId, clientName);
        BlockReportList = TimesheetDetailService.blockReportList;

        // Rows that are not invoiced start selected; invoiced rows start unselected.
        BlockReportList?.ForEach(x => x.Selected = x.Invoiced ? false : true);

        if (BlockReportList is not null)
        {
            // One row is kept per worksite type as judged by WorksiteTypeComparer, then ordered by
            // name to fill the dropdown.
            DistinctWorkSiteTypeList = BlockReportList.Distinct(new WorksiteTypeComparer()).OrderBy(x => x.WorkSiteType).ToList();
        }

        isLoaded = true;
    }

    /// <summary>
    /// Updates the detail statuses first. For a positive worksiteId it then marks the block
    /// map-submitted or invoiced only if every returned detail is. An empty returned list makes
    /// both values true, because All is true on no elements.
    /// </summary>
    private async Task UpdateBlockStatus(List<int> timesheetDetailIds, int worksiteId, bool updated, bool invoice)
    {
        List<TimesheetDetailModel> updatedList = await TimesheetEndpoint.UpdateTimesheetDetailStatus(timesheetDetailIds, updated, invoice);
        if (worksiteId > 0)
        {
            var mapSubmitted = updatedList.All(x => x.MapSubmitted == true);
            var invoiced = updatedList.All(x => x.Invoiced == true);
            await BlockEndpoint.UpdateBlockStatus(worksiteId, mapSubmitted, invoiced);
        }
    }

    /// <summary>
    /// Invoked by BlockReportDetails through OnChange. Because the EventCallback was created with
    /// this component as receiver, the component re-renders with the list refreshed from the
    /// service.
    /// </summary>
    public void GetUpdatedSummary()
    {
        BlockReportList = TimesheetDetailService.blockReportList;
        parametersChanged = false;
    }




}
