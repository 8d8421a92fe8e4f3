/*
 * Shows a payroll report for one chosen pay period and can export it as a CSV file. On
 * initialization it loads the pay periods, preselects one and passes it through ChangePayPeriod.
 * ChangePayPeriod fetches the report rows into PayrollList and builds DistinctPayrollList, which
 * holds one entry per group that PayrollListComparer treats as equal. BuildRenderTree draws one
 * summary row per distinct entry by aggregating every PayrollList row with the same UserId, and it
 * adds detail rows when that entry's ShowDetails flag is on. ExportCsv turns each PayrollList row
 * into an export record, writes the records to a file with CsvHelper and passes the text to a
 * JavaScript FileSaveAs function, while payPeriodsLoaded, loadingCSV and showDetails decide what
 * the page shows between these steps.
 */
using CsvHelper;
using CsvHelper.Configuration;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using JalvoDor.Components;
using System.Data;
using System.Globalization;
using System.Text;

namespace JalvoDor.Pages.Reports;

/// <summary>
/// The render tree is built by hand in BuildRenderTree, so each sequence number there marks one
/// fixed call site and must stay the same across renders for Blazor's diffing to match elements.
/// </summary>
[Route("/detailedpayroll")]
public class DetailedPayroll : ComponentBase
{
    #region Injections

    /// <summary>
    /// Used by ExportCsv to call the browser-side FileSaveAs function.
    /// </summary>
    [Inject]
    private IJSRuntime JSRuntime { get; set; }

    [Inject]
    private NavigationManager NavManager { get; set; }

    /// <summary>
    /// Supplies the report rows for a selected pay period model.
    /// </summary>
    [Inject]
    private IReportEndpoint ReportEndpoint { get; set; }

    /// <summary>
    /// Supplies the list of pay periods offered in the dropdown.
    /// </summary>
    [Inject]
    private ITimesheetEndpoint TimesheetEndpoint { get; set; }

    #endregion Injections

    #region Pay Period Fields

    /// <summary>
    /// Starts empty, so the dropdown is not rendered until OnInitializedAsync fills this list.
    /// </summary>
    private List<PayPeriodModel> payPeriods = new List<PayPeriodModel>();
    /// <summary>
    /// Kept as a string because it is bound to the select element's value; "0" is the placeholder
    /// option, and ChangePayPeriod does not load a report for it.
    /// </summary>
    private string selectedPayPeriodId = "0";

    #endregion Pay Period Fields

    #region Private Fields

    /// <summary>
    /// Stays null until the first report loads; a null or empty list makes the render show the "no
    /// submitted timesheets" message. Several rows can share a UserId, and the summary rows add
    /// them up.
    /// </summary>
    private List<DetailedPayrollReportModel> PayrollList;
    /// <summary>
    /// Each entry drives one summary row, and its ShowDetails property keeps the expand state
    /// between renders, because the list is only rebuilt when a pay period loads.
    /// </summary>
    private List<DetailedPayrollReportModel> DistinctPayrollList = new List<DetailedPayrollReportModel>();
    /// <summary>
    /// Holds the reimbursement whose link was clicked last; it is passed to RentalDetails while
    /// showDetails is true.
    /// </summary>
    private RentalReimbursementModel rentalReimbursement = new RentalReimbursementModel();
    /// <summary>
    /// Set by a reimbursement link and cleared by CloseDetails; it controls whether the
    /// RentalDetails component is rendered.
    /// </summary>
    private bool showDetails = false;
    /// <summary>
    /// While true, a spinner is drawn inside the export button.
    /// </summary>
    private bool loadingCSV = false;
    /// <summary>
    /// False while a report request is pending; this hides the export button and swaps the table
    /// for a loading message.
    /// </summary>
    private bool payPeriodsLoaded = false;

    #endregion Private Fields

    #region Render

    /// <summary>
    /// Draws the pay period dropdown and the export button, then either the report table or a
    /// status message. The table has 13 fixed columns, plus a Reimbursements column when any row
    /// carries reimbursements.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h3>Payroll</h3>\r\n\r\n");
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "row mb-3");
        builder.AddMarkupContent(3, "<label>Select Pay Period:</label>\r\n        ");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "col-lg-4 mb-3");
        // The dropdown only appears once pay periods have arrived.
        if (payPeriods.Count != 0)
        {
            builder.OpenElement(6, "select");
            builder.AddAttribute(7, "class", "form-select");
            builder.AddAttribute(8, "aria-label", "Pay Period");
            // oninput triggers a report reload through ChangePayPeriod, and the onchange binder
            // below writes the same value into selectedPayPeriodId, so both handlers agree on the
            // selection.
            builder.AddAttribute(9, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, ChangePayPeriod));
            builder.AddAttribute(10, "value", BindConverter.FormatValue(selectedPayPeriodId));
            builder.AddAttribute(11, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => selectedPayPeriodId = value, selectedPayPeriodId));
            // Tells the renderer that the value attribute is changed by the onchange binding, so
            // it can keep the DOM value in step.
            builder.SetUpdatesAttributeName("value");
            // The placeholder option carries "0", which ChangePayPeriod treats as "no pay period".
            builder.OpenElement(12, "option");
            builder.AddAttribute(13, "value", "0");
            builder.AddAttribute(14, "selected");
            builder.AddContent(15, " Select a Pay Period");
            builder.CloseElement();
            // Each option's value is the pay period Id, and its text shows both dates in
            // dd-MMM-yyyy form joined by " to ".
            foreach (var payPeriod in payPeriods)
            {
                builder.OpenElement(16, "option");
                builder.AddAttribute(17, "value", payPeriod.Id);
                builder.AddContent(18, payPeriod.StartDate.ToString("dd-MMM-yyyy"));
                builder.AddContent(19, " to ");
                builder.AddContent(20, payPeriod.EndDate.ToString("dd-MMM-yyyy"));
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();
        // The export button only appears after a load attempt has finished, so it never uses a
        // list that is still being replaced.
        if (payPeriodsLoaded)
        {
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "col-lg-3 col-sm-3 mb-3");
            builder.OpenElement(23, "button");
            builder.AddAttribute(24, "class", "btn btn-primary");
            builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ExportCsv));
            builder.AddMarkupContent(26, "\r\n                    Export to CSV\r\n");
            if (loadingCSV)
            {
                builder.AddMarkupContent(27, "<span class=\"spinner-grow spinner-grow-sm\" role=\"status\" aria-hidden=\"true\"></span>\r\n                        <span class=\"sr-only\"></span>");
            }
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();

        // The null-conditional makes a null list compare as false, so both null and empty fall
        // through to the message at the end.
        if (PayrollList?.Count > 0)
        {
            // While a new period is loading, rows from the previous load are still in PayrollList,
            // so the loading text is shown instead of the stale table.
            if (payPeriodsLoaded)
            {
                // Decides once per render whether both the header and every summary row get the
                // extra Reimbursements cell, so their column counts match.
                var hasReimbursements = PayrollList.Any(x => x.RentalReimbursements.Count > 0);

                builder.OpenElement(28, "div");
                builder.AddAttribute(29, "class", "row");
                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "col");
                builder.OpenElement(32, "table");
                builder.AddAttribute(33, "class", "table align-middle table-bordered");
                builder.OpenElement(34, "thead");
                builder.OpenElement(35, "tr");
                builder.AddMarkupContent(36, "<th scope=\"col\">Name</th>\r\n                            ");
                builder.AddMarkupContent(37, "<th class=\"text-center\" scope=\"col\">Total Hours</th>\r\n                            ");
                builder.AddMarkupContent(38, "<th class=\"text-center\" scope=\"col\">Regular Hours</th>\r\n                            ");
                builder.AddMarkupContent(39, "<th class=\"text-center\" scope=\"col\">Ha</th>\r\n                            ");
                builder.AddMarkupContent(40, "<th class=\"text-center\" scope=\"col\">Ha Price</th>\r\n                            ");
                builder.AddMarkupContent(41, "<th class=\"text-center\" scope=\"col\">Hourly Items</th>\r\n                            ");
                builder.AddMarkupContent(42, "<th class=\"text-center\" scope=\"col\">Tree Bonus</th>\r\n                            ");
                builder.AddMarkupContent(43, "<th class=\"text-center\" scope=\"col\">Piece Rate Items</th>\r\n                            ");
                builder.AddMarkupContent(44, "<th class=\"text-center\" scope=\"col\">Item Price</th>\r\n                            ");
                builder.AddMarkupContent(45, "<th class=\"text-center\" scope=\"col\">KM's</th>\r\n                            ");
                builder.AddMarkupContent(46, "<th class=\"text-center\" scope=\"col\">Total Rental</th>\r\n                            ");
                builder.AddMarkupContent(47, "<th class=\"text-center\" scope=\"col\">GST</th>\r\n                            ");
                builder.AddMarkupContent(48, "<th class=\"text-center\" scope=\"col\">Total</th>");
                if (hasReimbursements)
                {
                    builder.AddMarkupContent(49, "<th class=\"text-center\" scope=\"col\">Reimbursements</th>");
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(50, "\r\n                    ");
                builder.OpenElement(51, "tbody");

                // Each distinct entry stands for one person, and its figures are gathered from all
                // PayrollList rows with the same UserId.
                foreach (var itemSum in DistinctPayrollList)
                {
                    // This is a deferred query, so each Sum or FirstOrDefault below scans
                    // PayrollList again.
                    var user = PayrollList.Where(x => x.UserId == itemSum.UserId);

                    // Hours count as regular only on rows with neither a hectare price nor an item
                    // price. Example: rows with 4 h unpriced and 3 h at HaPrice 250 give 4 regular
                    // hours out of 7 total.
                    var regularHours = user.Where(x => x.HaPrice == 0 && x.ItemPrice == 0).Sum(x => x.TotalHours);
                    // Ha is summed only over rows that have a hectare price, so Ha on unpriced
                    // rows is left out.
                    var totalHa = user.Sum(x => x.HaPrice) > 0 ? user.Where(x => x.HaPrice > 0).Sum(x => x.Ha) : 0m;
                    // Hourly items are the item counts on rows without an item price; the result
                    // is 0 when the person counted no items at all.
                    var hourlyItems = user.Sum(x => x.ItemCount) > 0 ? user.Where(x => x.ItemPrice == 0).Sum(x => x.ItemCount) : 0;
                    // Piece-rate items are the item counts on rows with a positive item price.
                    var pieceRateItems = user.Sum(x => x.ItemPrice) > 0 ? user.Where(x => x.ItemPrice > 0).Sum(x => x.ItemCount) : 0;
                    // The same reimbursement can sit in several of a person's rows, so DistinctBy
                    // on its Id counts it once. Example: two rows that both hold reimbursement Id
                    // 7 of 50 add up to 50, not 100.
                    var reimbursementTotal = user.SelectMany(x => x.RentalReimbursements).DistinctBy(x => x.Value.Id).Sum(y => y.Value.Amount);
                    var reimbursements = reimbursementTotal > 0 ? string.Format("{0:C2}", reimbursementTotal) : "";

                    // These four values come from the person's first row and are not summed; the
                    // same fields on the other rows are ignored.
                    var totalKMs = user.Select(x => x.TotalKMs).FirstOrDefault();
                    var totalRental = user.Select(x => x.TotalRental).FirstOrDefault();
                    var totalGST = user.Select(x => x.TotalGST).FirstOrDefault();
                    var total = user.Select(x => x.Total).FirstOrDefault();

                    builder.OpenElement(52, "tr");
                    builder.AddAttribute(53, "class", "table-secondary");
                    builder.OpenElement(54, "td");
                    builder.AddAttribute(55, "class", "fw-bold");
                    builder.OpenElement(56, "a");
                    builder.AddAttribute(57, "href", "");
                    builder.AddEventPreventDefaultAttribute(58, "onclick", true);
                    // preventDefault stops the empty href from navigating, and the click flips
                    // ShowDetails on the shared list entry, so the state survives re-renders.
                    builder.AddAttribute(59, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { itemSum.ShowDetails = !itemSum.ShowDetails; }));
                    builder.AddContent(60, itemSum.FirstName);
                    builder.AddContent(61, " ");
                    builder.AddContent(62, itemSum.LastName);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(63, "\r\n                                ");
                    builder.OpenElement(64, "td");
                    builder.AddAttribute(65, "class", "text-end");
                    builder.AddContent(66, user.Sum(x => x.TotalHours));
                    builder.CloseElement();
                    builder.AddMarkupContent(67, "\r\n                                ");
                    builder.OpenElement(68, "td");
                    builder.AddAttribute(69, "class", "text-end");
                    builder.AddContent(70, regularHours > 0 ? regularHours.ToString() : "");
                    builder.CloseElement();
                    builder.AddMarkupContent(71, "\r\n                                ");
                    builder.OpenElement(72, "td");
                    builder.AddAttribute(73, "class", "text-end");
                    // Rounded to four decimals, and left blank when no row has a hectare price.
                    builder.AddContent(74, user.Sum(x => x.HaPrice) > 0 ? decimal.Round(totalHa, 4) : "");
                    builder.CloseElement();
                    builder.AddMarkupContent(75, "\r\n                                ");
                    builder.OpenElement(76, "td");
                    builder.AddAttribute(77, "class", "text-end");
                    // A weighted average price per hectare. Example: 2 ha at 100 and 1 ha at 130
                    // give 330 / 3 = 110.00. The totalHa check avoids dividing by zero.
                    builder.AddContent(78, user.Sum(x => x.HaPrice) > 0 && totalHa != 0
                        ? string.Format("{0:C2}", user.Where(x => x.HaPrice > 0).Sum(x => x.HaPrice * x.Ha) / totalHa)
                        : "");
                    builder.CloseElement();
                    builder.AddMarkupContent(79, "\r\n                                ");
                    builder.OpenElement(80, "td");
                    builder.AddAttribute(81, "class", "text-end");
                    builder.AddContent(82, hourlyItems > 0 ? hourlyItems : "");
                    builder.CloseElement();
                    builder.AddMarkupContent(83, "\r\n                                ");
                    builder.OpenElement(84, "td");
                    builder.AddAttribute(85, "class", "text-end");
                    // The Tree Bonus cell is the sum of ItemHourRate × ItemHours over rows with a
                    // rate. Example: 3 h at 5 gives 15.00.
                    builder.AddContent(86, user.Sum(x => x.ItemHourRate) > 0
                        ? string.Format("{0:C2}", user.Where(x => x.ItemHourRate > 0).Sum(x => x.ItemHourRate * x.ItemHours))
                        : "");
                    builder.CloseElement();
                    builder.AddMarkupContent(87, "\r\n                                ");
                    builder.OpenElement(88, "td");
                    builder.AddAttribute(89, "class", "text-end");
                    builder.AddContent(90, pieceRateItems > 0 ? pieceRateItems : "");
                    builder.CloseElement();
                    builder.AddMarkupContent(91, "\r\n                                ");
                    builder.OpenElement(92, "td");
                    builder.AddAttribute(93, "class", "text-end");
                    // A weighted average item price shown with four decimals. Example: 100 items
                    // at 0.20 and 300 at 0.30 give (20 + 90) / 400 = 0.2750. The pieceRateItems
                    // check prevents division by zero.
                    builder.AddContent(94, user.Sum(x => x.ItemPrice) > 0 && pieceRateItems != 0
                        ? string.Format("{0:C4}", user.Where(x => x.ItemPrice > 0).Sum(x => x.ItemPrice * x.ItemCount) / pieceRateItems)
                        : "");
                    builder.CloseElement();
                    builder.AddMarkupContent(95, "\r\n                                ");
                    builder.OpenElement(96, "td");
                    builder.AddAttribute(97, "class", "text-end");
                    // Zero or negative values show as blank cells here and in the next three
                    // columns.
                    builder.AddContent(98, totalKMs > 0 ? totalKMs : "");
                    builder.CloseElement();
                    builder.AddMarkupContent(99, "\r\n                                ");
                    builder.OpenElement(100, "td");
                    builder.AddAttribute(101, "class", "text-end");
                    builder.AddContent(102, totalRental > 0 ? string.Format("{0:C2}", totalRental) : "");
                    builder.CloseElement();
                    builder.AddMarkupContent(103, "\r\n                                ");
                    builder.OpenElement(104, "td");
                    builder.AddAttribute(105, "class", "text-end");
                    builder.AddContent(106, totalGST > 0 ? string.Format("{0:C2}", totalGST) : "");
                    builder.CloseElement();
                    builder.AddMarkupContent(107, "\r\n                                ");
                    builder.OpenElement(108, "td");
                    builder.AddAttribute(109, "class", "text-end");
                    builder.AddContent(110, total > 0 ? string.Format("{0:C2}", total) : "");
                    builder.CloseElement();
                    // This cell is added only when the header has a Reimbursements column.
                    if (hasReimbursements)
                    {
                        builder.OpenElement(111, "td");
                        builder.AddAttribute(112, "class", "text-end");
                        builder.AddContent(113, reimbursements);
                        builder.CloseElement();
                    }
                    builder.CloseElement();

                    // Detail rows for this person follow right after the summary row and use the
                    // same column layout.
                    if (itemSum.ShowDetails)
                    {
                        // Sorting by task, then hectare price, then item price keeps each task's
                        // rows together, with unpriced rows first inside a task.
                        var details = PayrollList.Where(x => x.UserId == itemSum.UserId)
                            .OrderBy(x => x.TaskName)
                            .ThenBy(x => x.HaPrice)
                            .ThenBy(x => x.ItemPrice)
                            .ToList();

                        foreach (var item in details)
                        {
                            // Rows with items use the item layout; rows with no items, including
                            // ItemCount 0, use the hectare/hourly layout below.
                            if (item != null && item.ItemCount > 0)
                            {
                                // ItemHours count as regular hours only on hourly item rows, that
                                // is, rows where ItemPrice is 0.
                                var itemRegularHours = item.ItemPrice == 0 ? item.ItemHours : 0m;
                                // Adds up item counts across all of this person's rows that share
                                // this row's positive price, so rows at the same price show the
                                // same combined count. Example: two rows at 0.25 with 100 and 50
                                // items both show 150.
                                var pieceRateCount = user.Where(x => x.ItemPrice > 0 && x.ItemPrice == item.ItemPrice).Sum(x => x.ItemCount);
                                // Adds up item counts over this person's unpriced rows whose
                                // ItemCount equals this row's. Example: two hourly rows with 40
                                // items each both show 80.
                                var hourlyCount = user.Where(x => x.ItemPrice == 0 && x.ItemCount == item.ItemCount).Sum(x => x.ItemCount);

                                builder.OpenElement(114, "tr");
                                builder.OpenElement(115, "td");
                                // A row with no ItemType is highlighted with the danger style.
                                builder.AddAttribute(116, "class", item.ItemType == null ? "ps-5 text-white table-danger" : "ps-5");
                                // The label suffix follows the item price: a positive price means
                                // piece rate, otherwise hourly.
                                builder.AddContent(117, item.ItemPrice > 0 ? item.TaskName + " - Piece Rate" : item.TaskName + " - Hourly");
                                builder.CloseElement();
                                builder.AddMarkupContent(118, "\r\n                                            ");
                                builder.OpenElement(119, "td");
                                builder.AddAttribute(120, "class", "text-end");
                                builder.AddContent(121, item.ItemHours);
                                builder.CloseElement();
                                builder.AddMarkupContent(122, "\r\n                                            ");
                                builder.OpenElement(123, "td");
                                builder.AddAttribute(124, "class", "text-end");
                                builder.AddContent(125, itemRegularHours > 0 ? itemRegularHours : "");
                                builder.CloseElement();
                                // Two empty cells fill the Ha and Ha Price columns.
                                builder.AddMarkupContent(126, "\r\n                                            <td></td>\r\n                                            <td></td>\r\n                                            ");
                                builder.OpenElement(127, "td");
                                builder.AddAttribute(128, "class", "text-end");
                                builder.AddContent(129, hourlyCount > 0 ? hourlyCount : "");
                                builder.CloseElement();
                                builder.AddMarkupContent(130, "\r\n                                            ");
                                builder.OpenElement(131, "td");
                                builder.AddAttribute(132, "class", "text-end");
                                builder.AddContent(133, item.ItemHourRate > 0 ? string.Format("{0:C2}", item.ItemHourRate) : "");
                                builder.CloseElement();
                                builder.AddMarkupContent(134, "\r\n                                            ");
                                builder.OpenElement(135, "td");
                                builder.AddAttribute(136, "class", "text-end");
                                builder.AddContent(137, pieceRateCount > 0 ? pieceRateCount : "");
                                builder.CloseElement();
                                builder.AddMarkupContent(138, "\r\n                                            ");
                                builder.OpenElement(139, "td");
                                builder.AddAttribute(140, "class", "text-end");
                                builder.AddContent(141, item.ItemPrice > 0 ? string.Format("{0:C2}", item.ItemPrice) : "");
                                builder.CloseElement();
                                // Four empty cells fill the KM, rental, GST and total columns.
                                builder.AddMarkupContent(142, "\r\n                                            <td></td>\r\n                                            <td></td>\r\n                                            <td></td>\r\n                                            <td></td>");
                                // Only entries for this row's task whose timesheet detail id is
                                // among this row's DetailIds are listed, so a reimbursement shows
                                // only beside the row it belongs to. A row without reimbursements
                                // still emits one empty cell.
                                if (item.RentalReimbursements != null && item.RentalReimbursements.Count > 0)
                                {
                                    builder.OpenElement(143, "td");
                                    foreach (var reimbursement in item.RentalReimbursements
                                        .Where(x => x.Value.TaskId == item.TaskId && item.DetailIds.Contains(x.Value.TimesheetDetailId)))
                                    {
                                        builder.OpenElement(144, "div");
                                        builder.AddAttribute(145, "class", "row");
                                        builder.OpenElement(146, "div");
                                        builder.AddAttribute(147, "class", "col");
                                        builder.OpenElement(148, "a");
                                        builder.AddAttribute(149, "href", "");
                                        builder.AddEventPreventDefaultAttribute(150, "onclick", true);
                                        // Each iteration of foreach has its own loop variable, so
                                        // each link captures its own reimbursement. A click
                                        // selects it and opens RentalDetails.
                                        builder.AddAttribute(151, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                                        {
                                            showDetails = true;
                                            rentalReimbursement = reimbursement.Value;
                                        }));
                                        // The dictionary key is the link text, and the amount goes
                                        // in the next column.
                                        builder.AddContent(152, reimbursement.Key);
                                        builder.CloseElement();
                                        builder.CloseElement();
                                        builder.AddMarkupContent(153, "\r\n                                                            ");
                                        builder.OpenElement(154, "div");
                                        builder.AddAttribute(155, "class", "col text-end");
                                        builder.AddContent(156, string.Format("{0:C2}", reimbursement.Value.Amount));
                                        builder.CloseElement();
                                        builder.CloseElement();
                                    }
                                    builder.CloseElement();
                                }
                                else
                                {
                                    builder.AddMarkupContent(157, "<td></td>");
                                }
                                builder.CloseElement();
                            }
                            else
                            {
                                // TotalHours count as regular hours only when the row has no
                                // hectare price.
                                var haRegularHours = item.HaPrice == 0 ? item.TotalHours : 0m;

                                builder.OpenElement(158, "tr");
                                builder.OpenElement(159, "td");
                                builder.AddAttribute(160, "class", "ps-5");
                                // The label suffix follows the hectare price: a positive price
                                // means piece rate by hectare, otherwise hourly.
                                builder.AddContent(161, item.HaPrice > 0 ? item.TaskName + " - Piece Rate Ha" : item.TaskName + " - Hourly");
                                builder.CloseElement();
                                builder.AddMarkupContent(162, "\r\n                                            ");
                                builder.OpenElement(163, "td");
                                builder.AddAttribute(164, "class", "text-end");
                                builder.AddContent(165, item.TotalHours);
                                builder.CloseElement();
                                builder.AddMarkupContent(166, "\r\n                                            ");
                                builder.OpenElement(167, "td");
                                builder.AddAttribute(168, "class", "text-end");
                                builder.AddContent(169, haRegularHours > 0 ? haRegularHours : "");
                                builder.CloseElement();
                                builder.AddMarkupContent(170, "\r\n                                            ");
                                builder.OpenElement(171, "td");
                                builder.AddAttribute(172, "class", "text-end");
                                builder.AddContent(173, item.HaPrice > 0 ? decimal.Round(item.Ha, 4) : "");
                                builder.CloseElement();
                                builder.AddMarkupContent(174, "\r\n                                            ");
                                builder.OpenElement(175, "td");
                                builder.AddAttribute(176, "class", "text-end");
                                builder.AddContent(177, item.HaPrice > 0 ? string.Format("{0:C2}", item.HaPrice) : "");
                                builder.CloseElement();
                                // Eight empty cells cover the columns from Hourly Items through
                                // Total.
                                builder.AddMarkupContent(178, "\r\n                                            <td></td>\r\n                                            <td></td>\r\n                                            <td></td>\r\n                                            <td></td>\r\n                                            <td></td>\r\n                                            <td></td>\r\n                                            <td></td>\r\n                                            <td></td>");
                                // Uses the same task and detail id filter as the item layout
                                // above, and also emits an empty cell when there is nothing to
                                // list.
                                if (item.RentalReimbursements != null && item.RentalReimbursements.Count > 0)
                                {
                                    builder.OpenElement(179, "td");
                                    foreach (var reimbursement in item.RentalReimbursements
                                        .Where(x => x.Value.TaskId == item.TaskId && item.DetailIds.Contains(x.Value.TimesheetDetailId)))
                                    {
                                        builder.OpenElement(180, "div");
                                        builder.AddAttribute(181, "class", "row");
                                        builder.OpenElement(182, "div");
                                        builder.AddAttribute(183, "class", "col");
                                        builder.OpenElement(184, "a");
                                        builder.AddAttribute(185, "href", "");
                                        builder.AddEventPreventDefaultAttribute(186, "onclick", true);
                                        builder.AddAttribute(187, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                                        {
                                            showDetails = true;
                                            rentalReimbursement = reimbursement.Value;
                                        }));
                                        builder.AddContent(188, reimbursement.Key);
                                        builder.CloseElement();
                                        builder.CloseElement();
                                        builder.AddMarkupContent(189, "\r\n                                                            ");
                                        builder.OpenElement(190, "div");
                                        builder.AddAttribute(191, "class", "col text-end");
                                        builder.AddContent(192, string.Format("{0:C2}", reimbursement.Value.Amount));
                                        builder.CloseElement();
                                        builder.CloseElement();
                                    }
                                    builder.CloseElement();
                                }
                                else
                                {
                                    builder.AddMarkupContent(193, "<td></td>");
                                }
                                builder.CloseElement();
                            }
                        }
                    }
                }

                // These close the tbody, the table and the two wrapping divs, in that order.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                // The details component is drawn after the table while a reimbursement is
                // selected, and its CloseDetails callback hides it again.
                if (showDetails)
                {
                    builder.OpenComponent<RentalDetails>(194);
                    builder.AddAttribute(195, "CloseDetails", EventCallback.Factory.Create<bool>(this, CloseDetails));
                    builder.AddAttribute(196, "RentalReimbursement", rentalReimbursement);
                    builder.CloseComponent();
                }
            }
            else
            {
                // This is reached only when PayrollList still holds rows from an earlier load
                // while a new request is pending.
                builder.AddMarkupContent(197, "<h5>Loading details...</h5>");
            }
        }
        else
        {
            // This message is also shown during a load whenever the previous list was null or
            // empty.
            builder.AddMarkupContent(198, "<h5>There are currently no submitted timesheets for the selected Pay Period.</h5>");
        }
    }

    #endregion Render

    #region Initialized Async

    /// <summary>
    /// Fetches the pay periods first, because the dropdown and the preselection both depend on
    /// them.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        payPeriods = await TimesheetEndpoint.GetAllPayPeriods();
        // The third pay period in the returned list is preselected; with fewer than three entries
        // the placeholder stays selected and no report loads.
        if (payPeriods.Count < 3)
        {
            return;
        }
        selectedPayPeriodId = payPeriods[2].Id.ToString();
        // Goes through the same handler as a user selection, so the first load follows the same
        // path and sets the same flags.
        await ChangePayPeriod(new ChangeEventArgs { Value = selectedPayPeriodId });
    }

    #endregion Initialized Async

    #region Change Pay Period - Load report for specific Pay Period

    /// <summary>
    /// Stores the new selection and fetches its report, then rebuilds the distinct list. Choosing
    /// the placeholder leaves the existing PayrollList and DistinctPayrollList as they were.
    /// </summary>
    private async Task ChangePayPeriod(ChangeEventArgs e)
    {
        // Cleared before the await, so any render during the fetch hides the export button and the
        // old table.
        this.payPeriodsLoaded = false;
        this.selectedPayPeriodId = e.Value.ToString();
        if (selectedPayPeriodId != "0")
        {
            // The pay period is looked up by its parsed Id, and the matching model, or null when
            // none matches, is passed to the endpoint.
            PayrollList = await ReportEndpoint.GetDetailedPayrollReport(payPeriods.Where(x => x.Id == int.Parse(selectedPayPeriodId)).FirstOrDefault());
            // When the endpoint returns null, DistinctPayrollList keeps its old entries, but the
            // render shows the empty message because PayrollList is null.
            if (PayrollList != null)
            {
                // Distinct keeps the first row of each group that the comparer treats as equal,
                // and those row objects hold the ShowDetails flags.
                DistinctPayrollList = PayrollList.Distinct(new PayrollListComparer()).ToList();
            }
        }
        // Set on every path, including the placeholder and a null result, so the export button
        // comes back.
        this.payPeriodsLoaded = true;
    }

    #endregion Change Pay Period - Load report for specific Pay Period

    #region Export to CSV

    /// <summary>
    /// Writes one CSV record per PayrollList row, not per person, then offers the file to the
    /// browser.
    /// </summary>
    public async Task ExportCsv()
    {
        // Nothing can be exported before a report has loaded.
        if (PayrollList == null)
        {
            return;
        }

        loadingCSV = true;

        List<DetailedPayrollCSVExportModel> DetailedPayrollExport = new List<DetailedPayrollCSVExportModel>();

        foreach (var payroll in PayrollList)
        {
            // Matches on both user and task, so every row of one person's task gets the same
            // combined regular hours. Example: two hourly rows of 4 h and 2 h on one task both
            // export RegularHours 6.
            var userTask = PayrollList.Where(x => x.UserId == payroll.UserId && x.TaskId == payroll.TaskId);

            var regularHours = userTask.Where(x => x.HaPrice == 0 && x.ItemPrice == 0).Select(x => x.TotalHours).Sum();

            // TotalReimbursement adds up the entries whose timesheet detail id is among this row's
            // DetailIds; unlike the on-screen cell, it applies no TaskId filter and no DistinctBy.
            DetailedPayrollExport.Add(new DetailedPayrollCSVExportModel
            {
                FirstName    = payroll.FirstName,
                LastName     = payroll.LastName,
                TaskName     = payroll.TaskName,
                TotalHours   = payroll.TotalHours,
                RegularHours = regularHours,
                Ha           = payroll.Ha,
                HaPrice      = payroll.HaPrice,
                ItemType     = payroll.ItemType,
                ItemPrice    = payroll.ItemPrice,
                ItemHours    = payroll.ItemHours,
                ItemHourRate = payroll.ItemHourRate,
                TotalRental  = payroll.TotalRental,
                TotalGST     = payroll.TotalGST,
                Total        = payroll.Total,
                TotalKMs     = payroll.TotalKMs,
                TotalReimbursement = payroll.RentalReimbursements
                .Where(x => payroll.DetailIds.Contains(x.Value.TimesheetDetailId)).Sum(y => y.Value.Amount),
                Notes        = payroll.Notes
            });
        }

        // The short date format depends on the current culture; the result is null when no pay
        // period has the selected Id.
        var dateRange = payPeriods.Where(x => x.Id == int.Parse(selectedPayPeriodId))
            .Select(x => x.StartDate.ToShortDateString() + "_" + x.EndDate.ToShortDateString()).FirstOrDefault();

        // Clears the spinner flag before leaving, since no file is written.
        if (dateRange == null)
        {
            loadingCSV = false;
            return;
        }

        // Slashes from the short date format are replaced with dashes so they cannot act as path
        // separators in the file name.
        var fileName = "Detailed_Payroll_" + dateRange.Replace("/", "-") + ".csv";

        // Declared outside the try so the finally block can dispose the stream if a writer
        // constructor throws before it takes ownership.
        FileStream? stream = null;
        
        try
        {
            // The relative name resolves against the process working directory, and
            // FileMode.Create overwrites any existing file with that name.
            stream = new FileStream(fileName, FileMode.Create);
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            using (var csv = new CsvWriter(writer, CultureInfo.InvariantCulture, false))
            {
                // The registered class map sets which properties become columns and what the
                // headers say.
                csv.Context.RegisterClassMap<DetailedPayrollCSVMap>();

                csv.WriteRecords(DetailedPayrollExport);
            }
        }
        finally
        {
            // Disposing a FileStream that the writers already closed has no further effect.
            if (stream != null)
            { 
                stream.Dispose();
            }
        }

        // The finished file is read back as text, because the browser-side FileSaveAs receives the
        // content as a string along with the file name.
        var readText = System.IO.File.ReadAllText(fileName);
        Console.WriteLine(readText);
        // The return value is discarded, and the component waits for the browser call to finish
        // before clearing the spinner flag.
        await JSRuntime.InvokeAsync<object>(
            "FileSaveAs",
            fileName, readText);

        loadingCSV = false;
    }

    #endregion Export to CSV

    #region Close Details

    /// <summary>
    /// Passed to RentalDetails as its CloseDetails callback; it hides the details component and
    /// asks for a re-render.
    /// </summary>
    private async Task CloseDetails()
    {
        showDetails = false;
        StateHasChanged();
    }

    #endregion Close Details

}
