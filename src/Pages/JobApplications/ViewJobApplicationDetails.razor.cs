/*
 * Shows one camp-site job application read-only and lets staff download the applicant's attached
 * files. The record is fetched once by the numeric route Id in OnInitializedAsync. BuildRenderTree
 * then draws it by hand with RenderTreeBuilder, passing BuildForm as the EditForm body, and
 * BuildForm lays out each field through the row helpers. Each download button runs GetResume,
 * GetAbstract or GetCriminalcheck. These fetch bytes for the same Id, hand them to JavaScript as a
 * stream, and flip a per-file loaded flag so a spinner shows while the call is in flight. Any
 * failure is written to the shared errorMessage, which is shown at the bottom of the form.
 */
using System.Linq.Expressions;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace JalvoDor.Pages.JobApplications;

/// <summary>
/// The {Id} route segment binds to the Id parameter as a string, and int.Parse turns it into a
/// number each time it is used.
/// </summary>
[Route("/viewJobApplicationDetails/{Id}")]
public class ViewJobApplicationDetails : ComponentBase
{
    /// <summary>
    /// Each flag is true while no download of that file is running. While it is false,
    /// AddDownloadRow draws a spinner beside the matching button.
    /// </summary>
    private bool loadedResume = true;
    private bool loadedCriminalCheck = true;
    private bool loadedDriversAbsract = true;

    [Parameter]
    public string Id { get; set; }

    [Inject]
    private IJSRuntime JS { get; set; }

    [Inject]
    private IJobApplicationsEndpoint JobsEndpoint { get; set; }

    /// <summary>
    /// Starts as an empty application so the first render, which happens before GetById finishes,
    /// draws the form with default values instead of the "no applications" message.
    /// </summary>
    CampSiteJobApplication model = new CampSiteJobApplication();

    /// <summary>
    /// Shared by all three downloads. Whichever failure happened last is the message shown.
    /// </summary>
    private string errorMessage;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h3>View Job Application Details</h3>");
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "container-fluid");
        // The field initializer means model can be null here only after GetById has assigned null
        // to it.
        if (model == null)
        {
            builder.AddMarkupContent(3, "<div class=\"row\"><p>No applications have been loaded.</p></div>");
        }
        else
        {
            builder.OpenComponent<EditForm>(4);
            builder.AddAttribute(5, "Model", model);
            builder.AddAttribute(6, "class", "mb-5");
            // The cast lets the lambda become a RenderFragment<EditContext>. The lambda ignores
            // the EditContext and returns BuildForm as the fragment, so BuildForm reads the
            // component's own model field directly.
            builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => BuildForm));
            builder.CloseComponent();
        }
        builder.CloseElement();
    }

    private void BuildForm(RenderTreeBuilder builder)
    {
        // Connects the data annotations on CampSiteJobApplication to the EditForm's EditContext,
        // which is where the ValidationMessage in each text row gets its messages.
        builder.OpenComponent<DataAnnotationsValidator>(0);
        builder.CloseComponent();

        // The yyyy-MM-dd format shows only the calendar date, with a four-digit year and two-digit
        // month and day, and drops any time part.
        AddLabelRow(builder, 1, "date-created", "Created Date", model.DateCreated.ToString("yyyy-MM-dd"));
        AddParagraphRow(builder, 2, "cover-letter", "Cover Letter", model.CoverLetter);
        AddParagraphRow(builder, 3, "questions", "Questions", model.Questions);
        // The setter lambda and the expression both point at the same model property. AddTextRow
        // needs both to wire up InputText and ValidationMessage.
        AddTextRow(builder, 4, "first-name", "first-name", "First Name", model.FirstName, value => model.FirstName = value, () => model.FirstName);
        AddTextRow(builder, 5, "last-name", "last-name", "Last Name", model.LastName, value => model.LastName = value, () => model.LastName);
        AddTextRow(builder, 6, "phone", "email", "Phone", model.PhoneNumber, value => model.PhoneNumber = value, () => model.PhoneNumber);
        AddTextRow(builder, 7, "email", "email", "Email", model.Email, value => model.Email = value, () => model.Email);

        // Each location flag that is true adds its own label. If none are true, the value column
        // is left empty.
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "form-group row mb-3");
        builder.AddMarkupContent(10, "<label for=\"email\" class=\"col-md-2 col-form-label\">Locations</label>");
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "col-md-5 mt-2");
        if (model.SouthIsland)
        {
            builder.AddMarkupContent(13, "<label class=\"me-2\">South Island</label>");
        }
        if (model.CentralIsland)
        {
            builder.AddMarkupContent(14, "<label class=\"me-2\">Central Island</label>");
        }
        if (model.NorthIsland)
        {
            builder.AddMarkupContent(15, "<label class=\"me-2\">North Island</label>");
        }
        builder.CloseElement();
        builder.CloseElement();

        AddLabelRow(builder, 16, "start", "Start Date", model.StartDate.ToString("yyyy-MM-dd"));
        AddLabelRow(builder, 17, "end", "End Date", model.EndDate.ToString("yyyy-MM-dd"));

        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "form-group row mb-3");
        builder.AddMarkupContent(20, "<label for=\"offseason\" class=\"col-md-2 col-form-label\">Offseason</label>");
        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", "col-md-5 mt-2");
        // The three offseason flags are checked independently, so a record with several set shows
        // each matching label.
        if (model.OffseasonMaybe)
        {
            builder.AddMarkupContent(23, "<label>Maybe</label>");
        }
        if (model.OffseasonYes)
        {
            builder.AddMarkupContent(24, "<label>Yes</label>");
        }
        if (model.OffseasonNo)
        {
            builder.AddMarkupContent(25, "<label>No</label>");
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(26, "div");
        builder.AddAttribute(27, "class", "form-group row mb-3");
        builder.AddMarkupContent(28, "<label for=\"unittype\" class=\"col-md-2 col-form-label\">Unit Type</label>");
        builder.OpenElement(29, "div");
        builder.AddAttribute(30, "class", "col-md-5 mt-2");
        if (model.Camper)
        {
            builder.AddMarkupContent(31, "<label class=\"me-2\">Camper</label>");
        }
        if (model.FifthWheel)
        {
            builder.AddMarkupContent(32, "<label class=\"me-2\">Fifth Wheel</label>");
        }
        if (model.MotorHome)
        {
            builder.AddMarkupContent(33, "<label class=\"me-2\">Motor Home</label>");
        }
        if (model.Trailer)
        {
            builder.AddMarkupContent(34, "<label class=\"me-2\">Trailer</label>");
        }
        // Only the exact empty string hides this label. Whitespace or any other value is rendered
        // as text, and AddContent encodes it rather than treating it as markup.
        if (model.Other != "")
        {
            builder.OpenElement(35, "label");
            builder.AddAttribute(36, "class", "me-2");
            builder.AddContent(37, model.Other);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(38, "div");
        builder.AddAttribute(39, "class", "form-group row mb-3");
        builder.AddMarkupContent(40, "<label for=\"otherequipment\" class=\"col-md-2 col-form-label\">Other Equipment</label>");
        builder.OpenElement(41, "div");
        builder.AddAttribute(42, "class", "col-md-5 mt-2");
        if (model.Generator)
        {
            builder.AddMarkupContent(43, "<label class=\"me-2\">Generator</label>");
        }
        if (model.WaterPump)
        {
            builder.AddMarkupContent(44, "<label class=\"me-2\"> Water Pump</label>");
        }
        if (model.CellPhone)
        {
            builder.AddMarkupContent(45, "<label class=\"me-2\"> Cell Phone</label>");
        }
        if (model.Laptop)
        {
            builder.AddMarkupContent(46, "<label class=\"me-2\"> Laptop or Tablet</label>");
        }
        if (model.Printer)
        {
            builder.AddMarkupContent(47, "<label class=\"me-2\">Printer</label>");
        }
        builder.CloseElement();
        builder.CloseElement();

        // A download row appears only when the stored path has non-whitespace text. The sequence
        // numbers 48 to 50 stay fixed whether or not a row is present, so diffing stays stable.
        if (!string.IsNullOrWhiteSpace(model.ResumePath))
        {
            AddDownloadRow(builder, 48, "Download Resume", GetResume, loadedResume);
        }
        if (!string.IsNullOrWhiteSpace(model.DriversAbstractPath))
        {
            AddDownloadRow(builder, 49, "Download Drivers Abstract", GetAbstract, loadedDriversAbsract);
        }
        if (!string.IsNullOrWhiteSpace(model.CriminalCheckPath))
        {
            AddDownloadRow(builder, 50, "Download Criminal Check", GetCriminalcheck, loadedCriminalCheck);
        }

        if (!string.IsNullOrWhiteSpace(errorMessage))
        {
            builder.OpenElement(51, "div");
            builder.AddAttribute(52, "class", "alert alert-danger");
            builder.AddAttribute(53, "role", "alert");
            builder.AddContent(54, errorMessage);
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Draws one form row whose value is a read-only label. OpenRegion gives the helper its own
    /// sequence space, so it can restart at 0 without clashing with the caller's numbers. The label
    /// name goes into raw markup, while text is added as encoded content.
    /// </summary>
    private static void AddLabelRow(RenderTreeBuilder builder, int sequence, string id, string label, string text)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "form-group row mb-3");
        builder.AddMarkupContent(2, $"<label for=\"{id}\" class=\"col-md-2 col-form-label\">{label}</label>");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "col-md-5");
        builder.OpenElement(5, "label");
        builder.AddAttribute(6, "id", id);
        builder.AddAttribute(7, "class", "form-control");
        builder.AddContent(8, text);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Same layout as AddLabelRow, but the value goes into a paragraph with the preserve-whitespace
    /// class, which suits multi-line fields such as the cover letter.
    /// </summary>
    private static void AddParagraphRow(RenderTreeBuilder builder, int sequence, string id, string label, string text)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row form-group");
        builder.AddMarkupContent(2, $"<label for=\"{id}\" class=\"col-md-2 col-form-label\">{label}</label>");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "col-md-5 mt-2");
        builder.OpenElement(5, "p");
        builder.AddAttribute(6, "id", id);
        builder.AddAttribute(7, "class", "preserve-whitespace");
        builder.AddContent(8, text);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Draws a read-only InputText bound to a model property. InputText needs a ValueExpression.
    /// The same expression is passed as For, so ValidationMessage can look up messages for that
    /// field in the EditContext.
    /// </summary>
    private void AddTextRow(RenderTreeBuilder builder, int sequence, string id, string labelFor, string label,
        string value, Action<string> setValue, Expression<Func<string>> valueExpression)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "form-group row mb-3");
        builder.AddMarkupContent(2, $"<label for=\"{labelFor}\" class=\"col-md-2 col-form-label\">{label}</label>");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "col-md-5");
        builder.OpenComponent<InputText>(5);
        builder.AddAttribute(6, "id", id);
        builder.AddAttribute(7, "class", "form-control");
        builder.AddAttribute(8, "readonly", true);
        builder.AddAttribute(9, "Value", value);
        // Creating the callback with this as receiver means the component re-renders after any
        // value change is written back through setValue.
        builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
        builder.AddAttribute(11, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.OpenComponent<ValidationMessage<string>>(12);
        builder.AddAttribute(13, "For", valueExpression);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// The click handler is wrapped in an EventCallback tied to this component. Blazor then
    /// re-renders when the handler first yields and again when it finishes, and the second render
    /// is what shows or hides the spinner as loaded changes.
    /// </summary>
    private void AddDownloadRow(RenderTreeBuilder builder, int sequence, string text, Func<Task> onClick, bool loaded)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "form-group row mb-3");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col-md-5 offset-2");
        builder.OpenElement(4, "button");
        builder.AddAttribute(5, "class", "btn btn-link");
        builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddContent(7, text);
        builder.CloseElement();
        if (!loaded)
        {
            builder.AddMarkupContent(8, "<div class=\"spinner-grow text-dark\" role=\"status\"><span class=\"sr-only\"></span></div>");
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    protected override async Task OnInitializedAsync()
    {
        // A non-numeric Id makes int.Parse throw here, outside any try, so the initial load fails
        // instead of setting errorMessage.
        model = await JobsEndpoint.GetById(int.Parse(Id));
    }

    /// <summary>
    /// Sets the flag before the first await so the render Blazor makes at that point shows the
    /// spinner. The fixed file kind "resume" is passed to DownloadFiles.
    /// </summary>
    private async Task GetResume()
    { loadedResume = false;
        try
        {
            var randomBinaryData = await JobsEndpoint.DownloadFiles(int.Parse(Id), "resume");
            // Null data sets an error and skips the JavaScript call. The flag is also set back to
            // true at the end of the method.
            if (randomBinaryData == null)
            {
                errorMessage = $"Something went wrong.  No File was downloaded";
                loadedResume = true;
            }
            else
            {
                MemoryStream fileStream = new(randomBinaryData);
                // The download name is built from the applicant's name plus the extension of the
                // stored path. For example, FirstName Ann, LastName Lee and ResumePath files/x.pdf
                // give Ann_Lee_Resume.pdf.
                string fileName = Path.ChangeExtension($"{model.FirstName}_{model.LastName}_Resume", Path.GetExtension(model.ResumePath));

                // The stream reference lets JavaScript pull the bytes in chunks. The using
                // disposes it once the interop call returns.
                using var streamRef = new DotNetStreamReference(fileStream);
                await JS.InvokeVoidAsync("downloadFileFromStream", fileName, streamRef);
            }
        }
        catch
        {
            // Any exception, whether from int.Parse, DownloadFiles or the JavaScript call, ends up
            // as this one generic message.
            errorMessage = "Something went wrong, please try again";
        }
        // Runs on every path, so the spinner is removed whether the download worked, returned null
        // or threw.
        loadedResume = true;
    }
    /// <summary>
    /// Follows the same steps as GetResume, using file kind "driversabstract", its own loaded flag
    /// and the DriversAbstractPath extension.
    /// </summary>
    private async Task GetAbstract ()
    {loadedDriversAbsract = false;
        try
        {
            var randomBinaryData = await JobsEndpoint.DownloadFiles(int.Parse(Id), "driversabstract");
            if (randomBinaryData == null)
            {
                errorMessage = $"Something went wrong. No File was downloaded";
                loadedDriversAbsract = true;
            }
            else
            {
                MemoryStream fileStream = new(randomBinaryData);
                // For example, Ann Lee with a stored path ending in .png gives
                // Ann_Lee_DriversAbstract.png.
                string fileName = Path.ChangeExtension($"{model.FirstName}_{model.LastName}_DriversAbstract", Path.GetExtension(model.DriversAbstractPath));

                using var streamRef = new DotNetStreamReference(fileStream);
                await JS.InvokeVoidAsync("downloadFileFromStream", fileName, streamRef);
            }
        }
        catch
        {
            errorMessage = "Something went wrong, please try again";
        }
        loadedDriversAbsract = true;
    }
    /// <summary>
    /// Follows the same steps as GetResume, using file kind "criminalcheck", loadedCriminalCheck
    /// and the CriminalCheckPath extension.
    /// </summary>
    private async Task GetCriminalcheck ()
    {
        loadedCriminalCheck = false;
        try
        {
            var randomBinaryData = await JobsEndpoint.DownloadFiles(int.Parse(Id), "criminalcheck");
            if (randomBinaryData == null)
            {
                errorMessage = $"Something went wrong. No File was downloaded";
                loadedCriminalCheck = true;
            }
            else
            {
                MemoryStream fileStream = new(randomBinaryData);
                string fileName = Path.ChangeExtension($"{model.FirstName}_{model.LastName}_CriminalCheck", Path.GetExtension(model.CriminalCheckPath));

                using var streamRef = new DotNetStreamReference(fileStream);
                await JS.InvokeVoidAsync("downloadFileFromStream", fileName, streamRef);
            }
        }
        catch
        {
            errorMessage = "Something went wrong, please try again";
        }
        // Clears the spinner after success, a null result or an exception, as the other two
        // download methods do.
        loadedCriminalCheck = true;
    }
}
