/*
 * Renders a page where users in the Admin or Safety role pick employees who are not archived and a
 * date range, then view the completed job safety breakdowns for them. OnInitializedAsync loads the
 * employee list only for those roles; otherwise users stays null and the page stops after a "no
 * employees" message. The checkbox handlers keep assignList, a list of user ids, and the date
 * inputs set startDate and endDate. The View button sends all three to the sign-off endpoint, and
 * each returned record is drawn by AddBreakdown. Sequence numbers are set by hand: each helper
 * takes a base number and uses fixed offsets from it.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JalvoDor.Pages.Safety;

[Route("/viewJobSafetyBreakdowns")]
public class ViewJobSafetyBreakdowns : ComponentBase
{
    [Inject] private IJobEmployeeSafetySignOff JobSafetySignoffEndpoint { get; set; }
    [Inject] private IUserEndpoint UserEndpoint { get; set; }
    [CascadingParameter] public Task<AuthenticationState> AuthState { get; set; }

    /// <summary>
    /// Null until OnInitializedAsync fills it, and stays null for users outside the Admin and
    /// Safety roles.
    /// </summary>
    private List<UserModel> users;
    /// <summary>
    /// Set false only while OnInitializedAsync awaits, so the spinner shows during loading.
    /// </summary>
    private bool loaded = true;
    /// <summary>
    /// Ids of the ticked employees; the Contains checks in the handlers keep out duplicates.
    /// </summary>
    List<string> assignList = new();
    /// <summary>
    /// Cleared whenever a single employee is unticked, so the All box unticks too.
    /// </summary>
    private bool checkAll = false;
    private string errorMessage;
    private string successMessage;
    /// <summary>
    /// Builds the string year-month-1 and parses it, giving midnight on the first day of the
    /// current month.
    /// </summary>
    private DateTime startDate = DateTime.Parse(DateTime.Today.Year.ToString() + "-" + DateTime.Today.Month.ToString() + "-" + "1");
    /// <summary>
    /// Same string built with DaysInMonth as the day, so a 30-day month ends on day 30 at midnight.
    /// </summary>
    private DateTime endDate = DateTime.Parse(DateTime.Today.Year.ToString() + "-" + DateTime.Today.Month.ToString() + "-" + DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month).ToString());
    /// <summary>
    /// Empty until View is pressed, so no breakdowns render at first.
    /// </summary>
    List<JobEmployeeSafetySignOffModel> list = new();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h3>Job Safety Breakdowns</h3>");
        // Each alert uses four sequence slots, 1 to 4 and 5 to 8, and renders nothing when its
        // message is blank.
        AddAlert(builder, 1, "alert alert-danger", errorMessage);
        AddAlert(builder, 5, "alert alert-success", successMessage);
        builder.AddMarkupContent(9, "<br>");
        if (!loaded)
        {
            builder.AddMarkupContent(10, "<div class=\"spinner-grow text-dark\" role=\"status\"><span class=\"sr-only\"></span></div>");
        }

        // Without users, the date inputs, checkboxes and View button are not rendered at all.
        if (users == null)
        {
            builder.AddMarkupContent(11, "<div class=\"row\"><p>No employees have been loaded.</p></div>");
            return;
        }

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "row  hide-on-print");
        AddDateInput(builder, 14, "from", "Start", startDate, SetStartDate);
        AddDateInput(builder, 24, "to", "End", endDate, SetEndDate);
        builder.CloseElement();

        builder.OpenElement(33, "div");
        builder.AddAttribute(34, "class", "row  mt-4  hide-on-print");
        builder.OpenElement(35, "div");
        builder.AddAttribute(36, "class", "col-12");
        builder.OpenElement(37, "ul");
        builder.AddAttribute(38, "class", "list-group mb-5");
        builder.OpenElement(39, "li");
        builder.AddAttribute(40, "class", "list-group-item");
        // A checkbox takes six slots. Checked and unchecked boxes get separate ranges (41 or 47),
        // so the diff swaps in a new input element instead of patching it, and the box matches the
        // checked attribute.
        AddCheckbox(builder, checkAll ? 41 : 47, "all", checkAll, e => CheckAll(e.Value));
        builder.AddMarkupContent(53, "<label class=\"form-check-label\" for=\"all\">All</label>");
        builder.CloseElement();
        foreach (var u in users)
        {
            // Archived employees are neither listed nor added by CheckAll.
            if (u.Archived)
            {
                continue;
            }

            bool selected = assignList.Contains(u.Id);
            builder.OpenElement(54, "li");
            builder.AddAttribute(55, "class", "list-group-item");
            // The same checked and unchecked split as the All box (56 or 62), repeated for every
            // employee in the loop.
            AddCheckbox(builder, selected ? 56 : 62, u.Id, selected, e => CheckboxClicked(u.Id, e.Value));
            builder.OpenElement(68, "label");
            builder.AddAttribute(69, "class", "form-check-label");
            builder.AddAttribute(70, "for", u.Id);
            builder.AddContent(71, u.FirstName);
            builder.AddContent(72, " ");
            builder.AddContent(73, u.LastName);
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(74, "div");
        builder.AddAttribute(75, "class", "row  hide-on-print");
        builder.OpenElement(76, "div");
        builder.AddAttribute(77, "class", " col-md-12 text-right mb-5");
        builder.OpenElement(78, "button");
        builder.AddAttribute(79, "id", "btn_save");
        builder.AddAttribute(80, "type", "submit");
        builder.AddAttribute(81, "class", "btn btn-primary");
        // After LoadJSBs completes, the EventCallback rerenders the component, which draws the new
        // list below.
        builder.AddAttribute(82, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, LoadJSBs));
        builder.AddContent(83, "View");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        if (list.Count > 0)
        {
            foreach (var x in list)
            {
                AddBreakdown(builder, x);
            }
        }
    }

    private static void AddAlert(RenderTreeBuilder builder, int sequence, string cssClass, string message)
    {
        if (string.IsNullOrWhiteSpace(message))
        {
            return;
        }

        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "class", cssClass);
        builder.AddAttribute(sequence + 2, "role", "alert");
        builder.AddContent(sequence + 3, message);
        builder.CloseElement();
    }

    /// <summary>
    /// Uses slots sequence to sequence+7. The input's value is written as yyyy-MM-dd, the format a
    /// date input expects.
    /// </summary>
    private void AddDateInput(RenderTreeBuilder builder, int sequence, string id, string caption, DateTime value, Action<DateTime> setter)
    {
        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "class", "col-md-3");
        builder.OpenElement(sequence + 2, "input");
        builder.AddAttribute(sequence + 3, "class", "form-control");
        builder.AddAttribute(sequence + 4, "type", "date");
        builder.AddAttribute(sequence + 5, "value", value.ToString("yyyy-MM-dd"));
        builder.AddAttribute(sequence + 6, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e =>
        {
            // An empty or unparseable value, for example from a cleared input, leaves the stored
            // date unchanged.
            if (DateTime.TryParse(e.Value?.ToString(), out var date))
            {
                setter(date);
            }
        }));
        builder.CloseElement();
        builder.AddMarkupContent(sequence + 7, $"<small id=\"{id}\" class=\"form-text text-muted\">{caption}</small>");
        builder.CloseElement();
    }

    /// <summary>
    /// Uses slots sequence to sequence+5, adding the checked attribute only when isChecked is true.
    /// </summary>
    private void AddCheckbox(RenderTreeBuilder builder, int sequence, string id, bool isChecked, Action<ChangeEventArgs> onChange)
    {
        builder.OpenElement(sequence, "input");
        builder.AddAttribute(sequence + 1, "type", "checkbox");
        builder.AddAttribute(sequence + 2, "class", "form-check-input me-1");
        builder.AddAttribute(sequence + 3, "id", id);
        builder.AddAttribute(sequence + 4, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, onChange));
        if (isChecked)
        {
            builder.AddAttribute(sequence + 5, "checked", true);
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Uses fixed sequences 90 to 144, reused for every record in the list. It shows ticks for the
    /// job flags that are set, an optional Other line, and one signature row.
    /// </summary>
    private static void AddBreakdown(RenderTreeBuilder builder, JobEmployeeSafetySignOffModel x)
    {
        builder.OpenElement(90, "div");
        builder.AddAttribute(91, "class", "row mt-4");
        // Each flag has one slot from 92 to 106 and emits nothing when false.
        AddJobType(builder, 92, x.CampsiteHost, "CampsiteHost", "Campsite Host");
        AddJobType(builder, 93, x.CampsiteMaintenance, "CampsiteMaintenance", "Campsite Maintenance");
        AddJobType(builder, 94, x.ChemicalBrushing, "ChemicalBrushing", "Chemical Brushing");
        AddJobType(builder, 95, x.FireResponse, "FireResponse", "Fire Response");
        AddJobType(builder, 96, x.FoliarTruck, "FoliarTruck", "Foliar Truck");
        AddJobType(builder, 97, x.GeneralFieldDuties, "GeneralFieldDuties", "General Field Duties");
        AddJobType(builder, 98, x.GeneralShedDuties, "GeneralShedDuties", "General Shed Duties");
        AddJobType(builder, 99, x.GrassSeeding, "GrassSeeding", "Grass Seeding");
        AddJobType(builder, 100, x.HazzardAbatement, "HazzardAbatement", "Hazard Abatement");
        AddJobType(builder, 101, x.ManualBrushing, "ManualBrushing", "Manual Brushing");
        AddJobType(builder, 102, x.PileBurning, "PileBurning", "Pile Burning");
        AddJobType(builder, 103, x.SummerStudent, "SummerStudent", "Summer Student");
        AddJobType(builder, 104, x.Technician, "Technician", "Technician");
        AddJobType(builder, 105, x.TreePlanting, "TreePlanting", "Tree Planting");
        AddJobType(builder, 106, x.TruckWash, "TruckWash", "Truck Wash");
        builder.CloseElement();

        // Only null hides this line; an empty string still prints "Other: ".
        if (x.OtherText != null)
        {
            builder.OpenElement(107, "div");
            builder.AddAttribute(108, "class", "form-group row ");
            builder.OpenElement(109, "label");
            builder.AddAttribute(110, "for", "other-text");
            builder.AddAttribute(111, "class", "col-md-12 col-form-label");
            builder.AddContent(112, "Other: ");
            builder.AddContent(113, x.OtherText);
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(114, "div");
        builder.AddAttribute(115, "class", "row");
        builder.OpenElement(116, "div");
        builder.AddAttribute(117, "class", "col");
        builder.OpenElement(118, "table");
        builder.AddAttribute(119, "class", "table table-sm");
        builder.AddMarkupContent(120, "<thead><tr><th scope=\"col\">Employee Signature</th><th scope=\"col\">Date</th><th scope=\"col\">Supervisor Signature</th><th scope=\"col\">Date</th></tr></thead>");
        builder.OpenElement(121, "tbody");
        builder.OpenElement(122, "tr");
        // Employee cells take slots 123 to 133, and supervisor cells start at 134 so the ranges
        // don't overlap.
        AddSignatureCells(builder, 123, x.EmployeeSignature, x.EmployeeSignatureDate);
        AddSignatureCells(builder, 134, x.SupervisorSignature, x.SupervisorSignatureDate);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    private static void AddJobType(RenderTreeBuilder builder, int sequence, bool selected, string id, string caption)
    {
        if (selected)
        {
            builder.AddMarkupContent(sequence, $"<i class=\"bi bi-check-lg\"><label class=\"form-check-label\" for=\"{id}\">{caption}</label></i>");
        }
    }

    /// <summary>
    /// Writes the signature text twice, under two different CSS classes, then a second cell with
    /// the date.
    /// </summary>
    private static void AddSignatureCells(RenderTreeBuilder builder, int sequence, string signature, DateTime signedOn)
    {
        builder.OpenElement(sequence, "td");
        builder.OpenElement(sequence + 1, "label");
        builder.AddAttribute(sequence + 2, "class", "signature fs-4");
        builder.AddContent(sequence + 3, signature);
        builder.CloseElement();
        builder.AddMarkupContent(sequence + 4, "<br>");
        builder.OpenElement(sequence + 5, "label");
        builder.AddAttribute(sequence + 6, "class", "signature-name ms-1");
        builder.AddContent(sequence + 7, signature);
        builder.CloseElement();
        builder.CloseElement();
        builder.OpenElement(sequence + 8, "td");
        builder.AddAttribute(sequence + 9, "class");
        // Only the date part is shown; the time of day is dropped.
        builder.AddContent(sequence + 10, signedOn.ToString("yyyy-MM-dd"));
        builder.CloseElement();
    }

    /// <summary>
    /// Setting loaded false before the first await lets the first render show the spinner.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        loaded = false;
        var authState = await AuthState;
        // Users in neither role never get the list, so users stays null and BuildRenderTree stops
        // early.
        if (authState.User.IsInRole("Admin") || authState.User.IsInRole("Safety"))
        {
            users = await UserEndpoint.GetAllUsers();
        }

        loaded = true;
    }

    /// <summary>
    /// aChecked is cast straight to bool from the change event value.
    /// </summary>
    public void CheckboxClicked(string aSelectedId, object aChecked)
    {
        if ((bool)aChecked)
        {
            if (!assignList.Contains(aSelectedId))
            {
                assignList.Add(aSelectedId);
            }
        }
        else
        {
            if (assignList.Contains(aSelectedId))
            {
                assignList.Remove(aSelectedId);
                // Ticking every employee one by one does not set checkAll back to true; only
                // CheckAll does.
                checkAll = false;
            }
        }
    }

    /// <summary>
    /// Sends the current selection and range; an empty assignList still calls the endpoint. The
    /// result replaces list entirely.
    /// </summary>
    public async Task LoadJSBs()
    {
        list = await JobSafetySignoffEndpoint.GetCompletedJSBs(assignList, startDate, endDate);
    }

    public void CheckAll(object aChecked)
    {
        // The All box is rendered only when users is non-null, so the loop below has a list to
        // walk.
        if ((bool)aChecked)
        {
            checkAll = true;
            foreach (var u in users)
            {
                // Adds every employee that is not archived and not yet present, and keeps ids that
                // were already ticked.
                if (!assignList.Contains(u.Id) && u.Archived == false)
                {
                    assignList.Add(u.Id);
                }
            }
        }
        else
        {
            checkAll = false;
            // Unticking All empties the whole selection, including boxes ticked one by one.
            assignList.Clear();
        }
    }

    /// <summary>
    /// Takes any parsed date, with no check against endDate.
    /// </summary>
    private void SetStartDate(DateTime date)
    {
        startDate = date;
    }

    /// <summary>
    /// Likewise, there is no check that this date falls after startDate.
    /// </summary>
    private void SetEndDate(DateTime date)
    {
        endDate = date;
    }

}
