/*
 * Renders a page that lists vehicle inspections in a chosen date range, grouped under vehicle
 * header rows, with a radio filter for checklists that have incomplete or completed corrective
 * actions. OnInitializedAsync and Load fetch the checklists and users and set the showIncomplete
 * and showComplete flags. OnParametersSetAsync turns the Status value into filteredList, which
 * BuildRenderTree draws. Clicking a radio option changes Status and reapplies the filter. Changing
 * a date input only stores the date; the data is fetched again only when View is clicked.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace JalvoDor.Pages.VehicleCheckList
{
    [Route("/listvehicleinspections")]

    public class ListVehicleInspections : ComponentBase
    {
        private string? errorMessage, successMessage;
        /// <summary>
        /// Starts true and is set false only while a fetch runs, so the markup shows a spinner
        /// instead of the table during loading.
        /// </summary>
        private bool loaded = true;
        /// <summary>
        /// Builds the first day of the current month as a year-month-1 string and parses it back
        /// into a DateTime.
        /// </summary>
        private DateTime startDate = DateTime.Parse(DateTime.Today.Year.ToString() + "-" + DateTime.Today.Month.ToString() + "-1");
        /// <summary>
        /// Uses DaysInMonth for the last day, so a 30-day month gives day 30 and a leap February
        /// gives day 29.
        /// </summary>
        private DateTime endDate = DateTime.Parse(DateTime.Today.Year.ToString() + "-" + DateTime.Today.Month.ToString() + "-" + DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month).ToString());
        /// <summary>
        /// list holds every fetched checklist, filteredList is the subset that is rendered, and
        /// operators is searched by id to show each inspector's name.
        /// </summary>
        List<VehicleCheckListModel> list = new List<VehicleCheckListModel>();
        List<VehicleCheckListModel> filteredList = new List<VehicleCheckListModel>();
        List<UserModel> operators = new List<UserModel>();

        /// <summary>
        /// Each flag decides whether its radio option is drawn. Both are recomputed after every
        /// fetch and are cleared when their filter matches nothing.
        /// </summary>
        private bool showComplete = true;
        private bool showIncomplete = true;

        [CascadingParameter]
        public Task<AuthenticationState>? AuthState { get; set; }

        [Parameter]
        public string? Status { get; set; }

        [Inject]
        IUserEndpoint UserEndpoint { get; set; } = default!;

        [Inject]
        IVehicleCheckListEndpoint VehicleChecklistEndpoint { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h3 class=\"mb-5 mt-2\"><a href=\"vehiclelist\"><i class=\"bi bi-arrow-left-circle-fill\"></i></a>\r\n    Vehicle Inspections\r\n</h3>");

            // Each region gives a helper its own sequence-number scope, so the helpers can restart
            // numbering at 0 without clashing with the numbers here.
            builder.OpenRegion(1);
            RenderAlert(builder, "alert alert-danger", errorMessage);
            builder.CloseRegion();

            builder.OpenRegion(2);
            RenderAlert(builder, "alert alert-success", successMessage);
            builder.CloseRegion();

            builder.AddMarkupContent(3, "<br>");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row  hide-on-print");
            builder.OpenRegion(6);
            RenderDateInput(builder, startDate, SetStartDate, "from", "Start");
            builder.CloseRegion();
            builder.OpenRegion(7);
            RenderDateInput(builder, endDate, SetEndDate, "to", "End");
            builder.CloseRegion();
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "row  hide-on-print");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", " col-md-12 text-right mb-5");
            builder.OpenElement(12, "button");
            builder.AddAttribute(13, "id", "btn_save");
            builder.AddAttribute(14, "type", "submit");
            builder.AddAttribute(15, "class", "btn btn-success");
            builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Load));
            builder.AddContent(17, "View");
            builder.CloseElement();
            builder.AddMarkupContent(18, "<a href=\"newvehiclechecklist\" id=\"btn_new\" class=\"btn btn-primary\">New Vehicle Inspection</a>");
            builder.CloseElement();
            builder.CloseElement();

            // The table appears only when the unfiltered list has rows, so an empty fetch renders
            // only the header, the date inputs and the buttons.
            if (!loaded)
            {
                builder.AddMarkupContent(19, "<div class=\"spinner-grow text-dark\" role=\"status\"><span class=\"sr-only\"></span></div>");
            }
            else if (list.Count > 0)
            {
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "row");
                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "class", "col-12");
                builder.OpenElement(24, "table");
                builder.AddAttribute(25, "class", "table");

                builder.OpenElement(26, "thead");
                builder.AddMarkupContent(27, "<tr><th scope=\"col\">Inspection Date</th>\r\n<th scope=\"col\">Operator</th>\r\n<th scope=\"col\">Corrective Actions</th></tr>");
                // The second header row leaves the first two columns empty and puts the status
                // radios under the Corrective Actions column.
                builder.OpenElement(28, "tr");
                builder.AddMarkupContent(29, "<td></td>\r\n<td></td>");
                builder.OpenElement(30, "td");
                if (showIncomplete)
                {
                    builder.OpenRegion(31);
                    RenderStatusOption(builder, "incomplete", "Show Incomplete");
                    builder.CloseRegion();
                }
                if (showComplete)
                {
                    builder.OpenRegion(32);
                    RenderStatusOption(builder, "complete", "Show Complete");
                    builder.CloseRegion();
                }
                // Show All is drawn even when both other options are hidden, so at least one
                // choice is always available.
                builder.OpenRegion(33);
                RenderStatusOption(builder, "all", "Show All");
                builder.CloseRegion();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(34, "tbody");
                // Tracks the previous row's license so a vehicle header row is written only when
                // the license changes; non-adjacent rows with the same license each get their own
                // header.
                string lastLicense = "";
                foreach (var item in filteredList)
                {
                    if (lastLicense != item.Vehicle.License)
                    {
                        builder.OpenElement(35, "tr");
                        builder.AddAttribute(36, "class", "table-info");
                        builder.OpenElement(37, "td");
                        builder.AddAttribute(38, "class", "fw-bold");
                        builder.OpenElement(39, "a");
                        builder.AddAttribute(40, "href", "editvehicle/" + item.Vehicle.Id.ToString());
                        builder.AddContent(41, item.Vehicle.UnitNumber);
                        builder.AddContent(42, " (");
                        builder.AddContent(43, item.Vehicle.License);
                        builder.AddContent(44, ")");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(45, "<td></td>\r\n<td></td>");
                        builder.CloseElement();
                    }

                    // Counts only checklist items that carry a corrective action. For example,
                    // items with an open action, a completed action and no action give one
                    // Incomplete and one Complete.
                    int incompleteCount = item.ChecklistItems.Count(a => a.CorrectiveAction != null && !a.CorrectiveAction.DateCompleted.HasValue);
                    int completeCount = item.ChecklistItems.Count(a => a.CorrectiveAction != null && a.CorrectiveAction.DateCompleted.HasValue);
                    // Appends the current Status to the view link, so the linked page receives the
                    // active filter.
                    string viewLink = "viewvehiclechecklist/" + item.Vehicle.Id.ToString() + "/listvehicleinspections/" + Status;
                    // Looks up the operator by id; if none matches, the null-conditional calls
                    // below render an empty name.
                    UserModel? itemOperator = operators.FirstOrDefault(x => x.Id == item.OperatorId);

                    builder.OpenElement(46, "tr");
                    builder.OpenElement(47, "td");
                    builder.OpenElement(48, "a");
                    builder.AddAttribute(49, "href", viewLink);
                    builder.AddContent(50, item.InspectionDate.ToString("yyyy-MM-dd"));
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.OpenElement(51, "td");
                    builder.AddContent(52, itemOperator?.FirstName);
                    builder.AddContent(53, " ");
                    builder.AddContent(54, itemOperator?.LastName);
                    builder.CloseElement();

                    builder.OpenElement(55, "td");
                    // A badge is drawn only for a nonzero count, so a row with no corrective
                    // actions has an empty third cell.
                    if (incompleteCount > 0)
                    {
                        builder.OpenRegion(56);
                        RenderBadge(builder, viewLink, "badge bg-danger rounded-pill", incompleteCount, " Incomplete");
                        builder.CloseRegion();
                    }
                    if (completeCount > 0)
                    {
                        builder.OpenRegion(57);
                        RenderBadge(builder, viewLink, "badge bg-success rounded-pill", completeCount, " Complete");
                        builder.CloseRegion();
                    }
                    builder.CloseElement();
                    builder.CloseElement();

                    // Updated after the row is written, so the comparison on the next iteration
                    // sees this item's license.
                    lastLicense = item.Vehicle.License;
                }
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Writes nothing for a null or whitespace message, so a cleared message leaves no empty
        /// alert box.
        /// </summary>
        private static void RenderAlert(RenderTreeBuilder builder, string cssClass, string? message)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                return;
            }
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            builder.AddAttribute(2, "role", "alert");
            builder.AddContent(3, message);
            builder.CloseElement();
        }

        /// <summary>
        /// Renders a date input with its caption. The change handler passes only parsable values to
        /// setDate, so a cleared or malformed entry keeps the previous date.
        /// </summary>
        private void RenderDateInput(RenderTreeBuilder builder, DateTime value, Action<DateTime> setDate, string captionId, string caption)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md-3");
            builder.OpenElement(2, "input");
            builder.AddAttribute(3, "class", "form-control");
            builder.AddAttribute(4, "type", "date");
            builder.AddAttribute(5, "value", value.ToString("yyyy-MM-dd"));
            builder.AddAttribute(6, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e =>
            {
                if (DateTime.TryParse(e.Value?.ToString(), out DateTime date))
                {
                    setDate(date);
                }
            }));
            builder.CloseElement();
            builder.AddMarkupContent(7, "<small id=\"" + captionId + "\" class=\"form-text text-muted\">" + caption + "</small>");
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one radio in the status group. The radio is checked only when Status equals this
        /// option's key.
        /// </summary>
        private void RenderStatusOption(RenderTreeBuilder builder, string status, string label)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-check");
            builder.OpenElement(2, "input");
            if (Status == status)
            {
                builder.AddAttribute(3, "checked");
            }
            builder.AddAttribute(4, "class", "form-check-input");
            builder.AddAttribute(5, "type", "radio");
            builder.AddAttribute(6, "name", "status");
            builder.AddAttribute(7, "id", status);
            // The click handler reapplies the filter right away through SelectStatus, instead of
            // waiting for a new parameter set.
            builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectStatus(status)));
            builder.AddAttribute(9, "value", BindConverter.FormatValue(status));
            // The binder also writes the radio's value into Status on change.
            // SetUpdatesAttributeName marks value as the attribute this binding updates.
            builder.AddAttribute(10, "onchange", EventCallback.Factory.CreateBinder(this, value => Status = value, Status));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.AddMarkupContent(11, "<label class=\"form-check-label\" for=\"" + status + "\">" + label + "</label>");
            builder.CloseElement();
        }

        /// <summary>
        /// Writes a linked pill whose text is the count followed by the label, for example 2
        /// Incomplete.
        /// </summary>
        private static void RenderBadge(RenderTreeBuilder builder, string href, string cssClass, int count, string text)
        {
            builder.OpenElement(0, "a");
            builder.AddAttribute(1, "href", href);
            builder.OpenElement(2, "span");
            builder.AddAttribute(3, "class", cssClass);
            builder.AddContent(4, count);
            builder.AddContent(5, text);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Sets the status first, because OnParametersSetAsync reads Status to choose which subset
        /// to show.
        /// </summary>
        private void SelectStatus(string status)
        {
            Status = status;
            OnParametersSetAsync();
        }

        /// <summary>
        /// Runs the first fetch for the default month. Any exception sets errorMessage, and loaded
        /// is still reset to true so the spinner stops.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            loaded = false;
            try
            {
                errorMessage = "";
                list = await VehicleChecklistEndpoint.GetAllVehicleCheckLists(startDate, endDate);
                // A flag is true when at least one checklist has a matching corrective action, so
                // its radio appears only when that filter can return rows.
                showIncomplete = list.Where(x => x.ChecklistItems.Any(a => a.CorrectiveAction != null && !a.CorrectiveAction.DateCompleted.HasValue)).Count() == 0 ? false : true;
                showComplete = list.Where(x => x.ChecklistItems.Any(a => a.CorrectiveAction != null && a.CorrectiveAction.DateCompleted.HasValue)).Count() == 0 ? false : true;
                operators = await UserEndpoint.GetAllUsers();
                // Forces the initial filter to all; Blazor then calls OnParametersSetAsync, which
                // copies list into filteredList.
                Status = "all";
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
            }
            loaded = true;
        }

        /// <summary>
        /// Maps Status to filteredList. If the incomplete or complete filter yields no rows, it
        /// falls back to the full list, hides that option and resets Status to all.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (Status == "incomplete")
            {
                filteredList = list.Where(x => x.ChecklistItems.Any(a => a.CorrectiveAction != null && !a.CorrectiveAction.DateCompleted.HasValue)).ToList();
                // For example, when every corrective action is completed, choosing Show Incomplete
                // leaves the whole list shown and removes that radio.
                if (filteredList.Count() == 0)
                {
                    filteredList = list;
                    showIncomplete = false;
                    Status = "all";
                }
            }
            else if (Status == "complete")
            {
                filteredList = list.Where(x => x.ChecklistItems.Any(a => a.CorrectiveAction != null && a.CorrectiveAction.DateCompleted.HasValue)).ToList();
                if (filteredList.Count() == 0)
                {
                    filteredList = list;
                    showComplete = false;
                    Status = "all";
                }
            }
            else
            {
                // Any other Status value, including null, shows the whole list.
                filteredList = list;
            }

        }

        /// <summary>
        /// Handles the View button by fetching again for the currently selected dates. Unlike the
        /// first load, it keeps the current Status.
        /// </summary>
        private async Task Load()
        {
            loaded = false;
            try
            {
                errorMessage = "";
                list = await VehicleChecklistEndpoint.GetAllVehicleCheckLists(startDate, endDate);
                showIncomplete = list.Where(x => x.ChecklistItems.Any(a => a.CorrectiveAction != null && !a.CorrectiveAction.DateCompleted.HasValue)).Count() == 0 ? false : true;
                showComplete = list.Where(x => x.ChecklistItems.Any(a => a.CorrectiveAction != null && a.CorrectiveAction.DateCompleted.HasValue)).Count() == 0 ? false : true;
                operators = await UserEndpoint.GetAllUsers();
                // Reapplies the current filter to the newly fetched list, so a filter that now
                // matches nothing falls back to all.
                await OnParametersSetAsync();
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
            }
            loaded = true;
        }

        /// <summary>
        /// Only stores the date; the list is not fetched again until Load runs.
        /// </summary>
        private void SetStartDate(DateTime date)
        {
            startDate = date;
        }

        private void SetEndDate(DateTime date)
        {
            endDate = date;
        }
    }
}
