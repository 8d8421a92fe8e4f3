/*
 * Blazor page, built directly as a render tree, that lists one vehicle's inspections with counts
 * of open and completed corrective actions. OnInitializedAsync fetches the vehicle's checklists
 * and all users, sets the date range to the earliest and latest inspection, and decides which
 * status options to offer. The framework then calls OnParametersSetAsync, which narrows list into
 * filteredList according to Status. Editing a date only stores it; pressing View runs Load, which
 * fetches by date range, keeps this vehicle's rows and reapplies the status filter. Clicking a
 * status radio sets Status and reruns that filter, and BuildRenderTree draws filteredList grouped
 * under vehicle header rows.
 */
#pragma warning disable BL0006 // Do not use RenderTree types
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JalvoDor.Pages.VehicleCheckList;


/// <summary>
/// Id must parse as an int or loading fails. The catch-all status segment is optional, so Status is
/// null when the URL stops after the id, and OnParametersSetAsync treats that like "all".
/// </summary>
[Route("/listvehicleinspectionsbyvehicle/{id}/{*status}")]
public class ListVehicleInspectionsByVehicle : ComponentBase
{
    [CascadingParameter]
    public Task<AuthenticationState> AuthState { get; set; }


    [Parameter]
    public string Id { get; set; }


    [Parameter]
    public string Status { get; set; }


    [Inject]
    private IUserEndpoint UserEndpoint { get; set; }


    [Inject]
    private IVehicleCheckListEndpoint VehicleChecklistEndpoint { get; set; }

    
    /// <summary>
    /// Starts true, but OnInitializedAsync clears it before its first await, so the first render
    /// already shows the spinner.
    /// </summary>
    private bool loaded = true;
    /// <summary>
    /// Holds default(DateTime), shown as 0001-01-01, until OnInitializedAsync sets it to the
    /// earliest inspection date; endDate takes the latest.
    /// </summary>
    private DateTime startDate = new DateTime();
    private DateTime endDate = new DateTime();
    /// <summary>
    /// The vehicle's full result set. filteredList is either a filtered copy of it or the same
    /// instance.
    /// </summary>
    private List<VehicleCheckListModel> list = new List<VehicleCheckListModel>();
    private List<VehicleCheckListModel> filteredList = new List<VehicleCheckListModel>();
    private List<UserModel> operators = new List<UserModel>();
    private string errorMessage;
    private string successMessage;
    /// <summary>
    /// These flags decide whether the "Show Complete" and "Show Incomplete" radios are offered.
    /// Each is true only while some inspection in list has a corrective action in that state.
    /// </summary>
    private bool showComplete = true;
    private bool showIncomplete = true;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h3 class=\"mb-5 mt-2\"><a href=\"vehiclelist\"><i class=\"bi bi-arrow-left-circle-fill\"></i></a>\r\n    Vehicle Inspections\r\n</h3>");

        if (!string.IsNullOrWhiteSpace(errorMessage))
        {
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "alert alert-danger");
            builder.AddAttribute(3, "role", "alert");
            builder.AddContent(4, errorMessage);
            builder.CloseElement();
        }

        if (!string.IsNullOrWhiteSpace(successMessage))
        {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "alert alert-success");
            builder.AddAttribute(7, "role", "alert");
            builder.AddContent(8, successMessage);
            builder.CloseElement();
        }

        builder.AddMarkupContent(9, "<br>\r\n\r\n");

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "row  hide-on-print");

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "col-md-3");
        builder.OpenElement(14, "input");
        builder.AddAttribute(15, "class", "form-control");
        builder.AddAttribute(16, "type", "date");
        builder.AddAttribute(17, "value", startDate.ToString("yyyy-MM-dd"));
        // The date input sends "yyyy-MM-dd", or an empty value when cleared, which leaves the date
        // as it was; the new value is only stored and takes effect when View is pressed.
        builder.AddAttribute(18, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, (ChangeEventArgs e) => { if (DateTime.TryParse(e.Value?.ToString(), out DateTime date)) SetStartDate(date); }));
        builder.CloseElement();
        builder.AddMarkupContent(19, "<small id=\"from\" class=\"form-text text-muted\">Start</small>");
        builder.CloseElement();

        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "col-md-3");
        builder.OpenElement(22, "input");
        builder.AddAttribute(23, "class", "form-control");
        builder.AddAttribute(24, "type", "date");
        builder.AddAttribute(25, "value", endDate.ToString("yyyy-MM-dd"));
        builder.AddAttribute(26, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, (ChangeEventArgs e) => { if (DateTime.TryParse(e.Value?.ToString(), out DateTime date)) SetEndDate(date); }));
        builder.CloseElement();
        builder.AddMarkupContent(27, "<small id=\"to\" class=\"form-text text-muted\">End</small>");
        builder.CloseElement();

        builder.CloseElement();

        builder.OpenElement(28, "div");
        builder.AddAttribute(29, "class", "row  hide-on-print");
        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "class", " col-md-12 text-right mb-5");
        builder.OpenElement(32, "button");
        builder.AddAttribute(33, "id", "btn_save");
        builder.AddAttribute(34, "type", "submit");
        builder.AddAttribute(35, "class", "btn btn-success");
        builder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Load));
        builder.AddContent(37, "View");
        builder.CloseElement();
        builder.AddMarkupContent(38, "<a href=\"newvehiclechecklist\" id=\"btn_new\" class=\"btn btn-primary\">New Vehicle Inspection</a>");
        builder.CloseElement();
        builder.CloseElement();

        // The table depends on list, not filteredList. Every branch of OnParametersSetAsync leaves
        // filteredList non-empty whenever list is non-empty, so the table never renders without
        // rows.
        if (!loaded)
        {
            builder.AddMarkupContent(39, "<div class=\"spinner-grow text-dark\" role=\"status\"><span class=\"sr-only\"></span></div>");
        }
        else if (list.Count > 0)
        {
            // Rows are grouped by License: a header row is written whenever an item's License
            // differs from the previous item's. The first item gets one unless its License is
            // empty.
            string lastLicense = "";

            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "row");
            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "col-12");
            builder.OpenElement(44, "table");
            builder.AddAttribute(45, "class", "table");
            builder.AddMarkupContent(46, "<thead><tr><th scope=\"col\">Inspection Date</th><th scope=\"col\">Operator</th><th scope=\"col\">Corrective Actions</th></tr></thead>");
            builder.OpenElement(47, "tbody");

            foreach (var item in filteredList)
            {
                if (lastLicense != item.Vehicle.License)
                {
                    builder.OpenElement(48, "tr");
                    builder.AddAttribute(49, "class", "table-info");
                    builder.OpenElement(50, "td");
                    builder.AddAttribute(51, "class", "fw-bold");
                    builder.OpenElement(52, "a");
                    // The header cell links to the vehicle's edit page and shows "UnitNumber
                    // (License)".
                    builder.AddAttribute(53, "href", "editvehicle/" + item.Vehicle.Id.ToString());
                    builder.AddContent(54, item.Vehicle.UnitNumber);
                    builder.AddContent(55, " (");
                    builder.AddContent(56, item.Vehicle.License);
                    builder.AddContent(57, ")");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(58, "<td></td>");
                    builder.OpenElement(59, "td");

                    // The radios sit in the header row's third cell. Each is wrapped in its own
                    // region because RenderStatusOption numbers its frames from 0, and regions
                    // keep those numbers from clashing with the caller's. The distinct region
                    // numbers also let the diff tell which options are present when one is hidden.
                    if (showIncomplete)
                    {
                        builder.OpenRegion(60);
                        RenderStatusOption(builder, "incomplete", "Show Incomplete");
                        builder.CloseRegion();
                    }

                    if (showComplete)
                    {
                        builder.OpenRegion(61);
                        RenderStatusOption(builder, "complete", "Show Complete");
                        builder.CloseRegion();
                    }

                    builder.OpenRegion(62);
                    RenderStatusOption(builder, "all", "Show All");
                    builder.CloseRegion();

                    builder.CloseElement();
                    builder.CloseElement();
                }

                // Only checklist items with a CorrectiveAction are counted. For example, three
                // actions, one with DateCompleted, give incompleteCount 2 and completeCount 1, so
                // both badges appear; items without an action add nothing.
                int incompleteCount = 0;
                int completeCount = 0;
                foreach (var checklistItem in item.ChecklistItems)
                {
                    if (checklistItem.CorrectiveAction != null)
                    {
                        if (checklistItem.CorrectiveAction.DateCompleted.HasValue)
                        {
                            completeCount++;
                        }
                        else
                        {
                            incompleteCount++;
                        }
                    }
                }

                // The current Status is carried into the link. For example, item Id 42 with Status
                // "complete" gives
                // "viewvehiclechecklist/42/listvehicleinspectionsbyvehicle/complete"; a null
                // Status leaves the link ending in a slash.
                string viewLink = "viewvehiclechecklist/" + item.Id.ToString() + "/listvehicleinspectionsbyvehicle/" + Status;

                builder.OpenElement(63, "tr");

                builder.OpenElement(64, "td");
                builder.OpenElement(65, "a");
                builder.AddAttribute(66, "href", viewLink);
                builder.AddContent(67, item.InspectionDate.ToString("yyyy-MM-dd"));
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(68, "td");
                // The operator's name is looked up in the users loaded alongside the inspections,
                // matched on OperatorId; when no user matches, the cell renders just a space.
                builder.AddContent(69, operators.Where(x => x.Id == item.OperatorId).FirstOrDefault()?.FirstName);
                builder.AddContent(70, " ");
                builder.AddContent(71, operators.Where(x => x.Id == item.OperatorId).FirstOrDefault()?.LastName);
                builder.CloseElement();

                builder.OpenElement(72, "td");
                if (incompleteCount > 0)
                {
                    builder.OpenElement(73, "a");
                    builder.AddAttribute(74, "href", viewLink);
                    builder.OpenElement(75, "span");
                    builder.AddAttribute(76, "class", "badge bg-danger rounded-pill");
                    builder.AddContent(77, incompleteCount);
                    builder.AddContent(78, " Incomplete");
                    builder.CloseElement();
                    builder.CloseElement();
                }
                if (completeCount > 0)
                {
                    builder.OpenElement(79, "a");
                    builder.AddAttribute(80, "href", viewLink);
                    builder.OpenElement(81, "span");
                    builder.AddAttribute(82, "class", "badge bg-success rounded-pill");
                    builder.AddContent(83, completeCount);
                    builder.AddContent(84, " Complete");
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();

                builder.CloseElement();

                // Recorded after the row so the next item can be compared against it for grouping.
                lastLicense = item.Vehicle.License;
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Renders one radio of the shared "status" group. It is checked when Status equals value, so
    /// after a fallback to "all" only "Show All" appears selected.
    /// </summary>
    private void RenderStatusOption(RenderTreeBuilder builder, string value, string label)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "form-check");
        builder.OpenElement(2, "input");
        builder.AddAttribute(3, "checked", Status == value);
        builder.AddAttribute(4, "class", "form-check-input");
        builder.AddAttribute(5, "type", "radio");
        builder.AddAttribute(6, "name", "status");
        builder.AddAttribute(7, "id", value);
        builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
        {
            Status = value;
            // OnParametersSetAsync contains no await, so it finishes synchronously inside this
            // handler, and the re-render that the EventCallback triggers afterwards already sees
            // the new filteredList.
            OnParametersSetAsync();
        }));
        builder.AddAttribute(9, "value", BindConverter.FormatValue(value));
        // The binder writes the radio's value into Status as well; it is the same string the click
        // handler stored, so either event leaves Status consistent.
        builder.AddAttribute(10, "onchange", EventCallback.Factory.CreateBinder(this, (string newValue) => Status = newValue, Status));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
        // The label's for attribute matches the radio id set from value, so clicking the label
        // selects the radio.
        builder.AddMarkupContent(11, "<label class=\"form-check-label\" for=\"" + value + "\">" + label + "</label>");
        builder.CloseElement();
    }

    protected override async Task OnInitializedAsync()
    {
        loaded = false;
        try
        {
            errorMessage = "";
            // int.Parse throws on a non-numeric Id; that exception, like any endpoint failure,
            // ends up in errorMessage.
            list = await VehicleChecklistEndpoint.GetVehicleCorrectiveActionsById(int.Parse(Id));
            showIncomplete = list.Where(x => x.ChecklistItems.Any(a => a.CorrectiveAction != null && !a.CorrectiveAction.DateCompleted.HasValue)).Count() > 0 ? true : false;
            showComplete = list.Where(x => x.ChecklistItems.Any(a => a.CorrectiveAction != null && a.CorrectiveAction.DateCompleted.HasValue)).Count() > 0 ? true : false;
            // Min and Max throw InvalidOperationException on an empty sequence. A vehicle with no
            // results therefore goes to the catch with that message, and operators stays unloaded.
            startDate = list.Select(x => x.InspectionDate).Min();
            endDate = list.Select(x => x.InspectionDate).Max();

            operators = await UserEndpoint.GetAllUsers();

        }
        catch (Exception ex)
        {
            // Whatever was assigned before the throw is kept; for example, list may already hold
            // data while the dates keep their earlier values.
            errorMessage = ex.Message;

        }

        loaded = true;



    }

    protected override async Task OnParametersSetAsync()
    {
        // The comparison is case-sensitive; any value other than "incomplete" or "complete", null
        // included, shows every inspection.
        if (Status == "incomplete")
        {
            filteredList = list.Where(x => x.ChecklistItems.Any(a => a.CorrectiveAction != null && !a.CorrectiveAction.DateCompleted.HasValue)).ToList();

            // Fallback example: Status "incomplete" while every corrective action has a
            // DateCompleted. filteredList becomes list, the incomplete option is hidden and Status
            // becomes "all", so later view links carry "all".
            if(filteredList.Count() == 0)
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
            filteredList = list;
        }
    }

    /// <summary>
    /// Replaces list with this vehicle's checklists between startDate and endDate, then reloads the
    /// users used to name each operator.
    /// </summary>
    private async Task Load()
    {
        loaded = false;
        try
        {
            errorMessage = "";
            // The endpoint returns checklists for every vehicle in the range; the rows for this
            // page's vehicle are selected here by Vehicle.Id.
            list = (await VehicleChecklistEndpoint.GetAllVehicleCheckLists(startDate, endDate)).Where(x => x.Vehicle.Id == int.Parse(Id)).ToList();
            showIncomplete = list.Where(x => x.ChecklistItems.Any(a => a.CorrectiveAction != null && !a.CorrectiveAction.DateCompleted.HasValue)).Count() > 0 ? true : false;
            showComplete = list.Where(x => x.ChecklistItems.Any(a => a.CorrectiveAction != null && a.CorrectiveAction.DateCompleted.HasValue)).Count() > 0 ? true : false;

            operators = await UserEndpoint.GetAllUsers();
            // The current Status is reapplied to the new list, and it may fall back to "all" if
            // the new range has no rows of that kind.
            await OnParametersSetAsync();
        }
        catch (Exception ex)
        {
            errorMessage = ex.Message;

        }

        loaded = true;
    }

    /// <summary>
    /// Both bounds are passed unchanged to GetAllVehicleCheckLists by Load; nothing here orders or
    /// clamps them.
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
