/*
 * Shows a payroll table for one pay period chosen from a drop-down. OnInitializedAsync fetches the
 * pay periods from the injected timesheet endpoint, preselects one and loads its report through
 * ChangePayPeriod. The drop-down's oninput handler calls that same method, so both paths store the
 * chosen id and replace PayrollList. BuildRenderTree shows the select once periods exist and the
 * table once PayrollList holds rows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using HelperLibrary.API.Interfaces;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JalvoDor.Pages.Reports {
    [Route("/payroll")]
    public class Payroll : ComponentBase {
        [Inject]
        private ITimesheetEndpoint TimesheetEndpoint { get; set; }

        /// <summary>
        /// Starts empty rather than null, so the Count check in BuildRenderTree is safe during the
        /// render that happens while GetAllPayPeriods is still being awaited.
        /// </summary>
        private List<HelperLibrary.Models.PayPeriodModel> payPeriods = new List<HelperLibrary.Models.PayPeriodModel>();
        /// <summary>
        /// Kept as a string because it is compared with option values; '0' is the placeholder
        /// option's value and means no period is chosen.
        /// </summary>
        private string selectedPayPeriodId = "0";
        /// <summary>
        /// Null until a report loads, so the first render shows the no-timesheets message instead
        /// of a table.
        /// </summary>
        private List<HelperLibrary.Models.PayrollReportModel> PayrollList;

        /// <summary>
        /// Six headed columns; each body row fills six cells and then adds two empty ones.
        /// </summary>
        private const string PayrollTableHeader =
            "<thead><tr><th scope=\"col\">Name</th>" +
            "<th scope=\"col\">Hours</th>" +
            "<th scope=\"col\">KM's</th>" +
            "<th scope=\"col\">Total Rental</th>" +
            "<th scope=\"col\">GST</th>" +
            "<th scope=\"col\">Total</th></tr></thead>";

        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            builder.AddMarkupContent(0, "<h3>Payroll</h3>\r\n\r\n");

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "row mb-3");
            builder.AddMarkupContent(3, "<label>Select Pay Period:</label>");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col-lg-4 mb-3");
            if (payPeriods.Count != 0) {
                builder.OpenElement(6, "select");
                builder.AddAttribute(7, "class", "form-select");
                builder.AddAttribute(8, "aria-label", "Pay Period");
                // Both oninput and the onchange binder write selectedPayPeriodId, but only oninput
                // goes through ChangePayPeriod and fetches a report. The EventCallback re-renders
                // the component after that awaited fetch completes.
                builder.AddAttribute(9, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, ChangePayPeriod));
                builder.AddAttribute(10, "value", BindConverter.FormatValue(selectedPayPeriodId));
                builder.AddAttribute(11, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => selectedPayPeriodId = value, selectedPayPeriodId));
                builder.SetUpdatesAttributeName("value");

                builder.OpenElement(12, "option");
                builder.AddAttribute(13, "value", "0");
                builder.AddAttribute(14, "selected");
                builder.AddContent(15, " Select a Pay Period");
                builder.CloseElement();

                foreach (var payperiod in payPeriods) {
                    builder.OpenElement(16, "option");
                    builder.AddAttribute(17, "value", payperiod.Id);
                    builder.AddContent(18, payperiod.StartDate.ToString("dd-MMM-yyyy"));
                    builder.AddContent(19, " to ");
                    builder.AddContent(20, payperiod.EndDate.ToString("dd-MMM-yyyy"));
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            // The null-conditional makes a null list compare as false, so a null list and an empty
            // list both fall through to the message.
            if (PayrollList?.Count > 0) {
                builder.OpenElement(21, "div");
                builder.AddAttribute(22, "class", "row");
                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "class", "col");
                builder.OpenElement(25, "table");
                builder.AddAttribute(26, "class", "table");
                builder.AddMarkupContent(27, PayrollTableHeader);
                builder.OpenElement(28, "tbody");
                foreach (var item in PayrollList) {
                    builder.OpenElement(29, "tr");

                    builder.OpenElement(30, "td");
                    builder.AddContent(31, item.FirstName);
                    builder.AddContent(32, " ");
                    builder.AddContent(33, item.LastName);
                    builder.CloseElement();

                    builder.OpenElement(34, "td");
                    builder.AddContent(35, item.TotalHours);
                    builder.CloseElement();

                    builder.OpenElement(36, "td");
                    // The cast lets the number and the empty string share one conditional type;
                    // zero or negative kilometres render as a blank cell, as do the money columns
                    // below.
                    builder.AddContent(37, item.TotalKMs > 0 ? (object)item.TotalKMs : "");
                    builder.CloseElement();

                    builder.OpenElement(38, "td");
                    // C2 formats a value as the current culture's currency with two decimals;
                    // under en-CA, 1234.5 becomes $1,234.50.
                    builder.AddContent(39, item.TotalRental > 0 ? string.Format("{0:C2}", item.TotalRental) : "");
                    builder.CloseElement();

                    builder.OpenElement(40, "td");
                    builder.AddContent(41, item.TotalGST > 0 ? string.Format("{0:C2}", item.TotalGST) : "");
                    builder.CloseElement();

                    builder.OpenElement(42, "td");
                    builder.AddContent(43, item.Total > 0 ? string.Format("{0:C2}", item.Total) : "");
                    builder.CloseElement();

                    builder.AddMarkupContent(44, "<td></td>\r\n<td></td>");
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            } else {
                builder.AddMarkupContent(45, "<h5>There are currently no submitted timesheets for the selected Pay Period.</h5>");
            }
        }

        protected override async Task OnInitializedAsync() {
            payPeriods = await TimesheetEndpoint.GetAllPayPeriods();
            // The third pay period in the returned list is preselected; with fewer than three
            // entries the placeholder stays selected and no report loads.
            if (payPeriods.Count < 3) {
                return;
            }
            selectedPayPeriodId = payPeriods[2].Id.ToString();
            // A synthetic event routes the preselected id through ChangePayPeriod, so the initial
            // load and a user's selection share one code path.
            ChangeEventArgs e = new ChangeEventArgs();
            e.Value = selectedPayPeriodId;
            await ChangePayPeriod(e);
        }

        private async Task ChangePayPeriod(ChangeEventArgs e) {
            // Choosing the placeholder only stores '0' and leaves PayrollList unchanged, so the
            // last report stays on screen.
            selectedPayPeriodId = e.Value.ToString();

            if (selectedPayPeriodId != "0") {
                // int.Parse expects a numeric id, which the options built from payperiod.Id
                // supply; FirstOrDefault hands GetPayrollReport null when no period matches.
                PayrollList = await TimesheetEndpoint.GetPayrollReport(payPeriods.Where(x => x.Id == int.Parse(selectedPayPeriodId)).FirstOrDefault());
            }
        }
    }
}
