/*
 * Shows an edit form for one certificate type, chosen by the numeric Id in the route, and only
 * users in the Lead or Admin role can open it. OnInitializedAsync fetches the record through the
 * certificate type endpoint and replaces the model with it. BuildRenderTree and BuildForm then
 * render that model into an EditForm whose fields write straight back into it. A valid submit
 * calls SaveCertType, which sends the model back and returns to the certificate type list on
 * success. The loadFailed flag links loading and saving: the fetch sets it only when it throws,
 * and while it is set the record cannot be saved.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Authorization;
using System.Linq.Expressions;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace JalvoDor.Pages.Certification
{
    
    /// <summary>
    /// The Id segment binds to the Id property as a string and is parsed to an int later, so a
    /// non-numeric segment still matches this route.
    /// </summary>
    [Route("/editcerttype/{Id}")]
    [Authorize(Roles = "Lead, Admin")]
    public class EditCertType : ComponentBase

    {
        //key value which will be taken from the route
        [Parameter]
        public string Id { get; set; }
        [Inject]
        private NavigationManager NavManager { get; set; }
        //certificate type endpoint requires injection results from program.cs
        [Inject]
        private ICertificateTypeEndpoint CertificateTypeEndpoint { get; set; }

        //initialize the CertificateTypeModel
        private CertificateTypeModel model = new CertificateTypeModel();

        private string errorMessage;
        private string infoMessage;
        /// <summary>
        /// True only when the fetch in OnInitializedAsync threw; SaveCertType checks it before it
        /// calls the endpoint.
        /// </summary>
        private bool loadFailed;

        //builds the page: a heading, the error and info alerts, and the edit form
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Each call site has a fixed sequence number so the diff can match frames between
            // renders, and the alerts keep their numbers whether or not they are emitted.
            builder.AddMarkupContent(0, "<h2>Edit Certificate Type</h2>");
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", "alert alert-danger");
                builder.AddAttribute(3, "role", "alert");
                builder.AddContent(4, errorMessage);
                builder.CloseElement();
            }
            if (!string.IsNullOrWhiteSpace(infoMessage))
            {
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "alert alert-info");
                builder.AddAttribute(7, "role", "alert");
                builder.AddContent(8, infoMessage);
                builder.AddMarkupContent(9, " - click save when you are done!");
                builder.CloseElement();
            }
            builder.OpenComponent<EditForm>(10);
            builder.AddAttribute(11, "Model", model);
            // The EditContext argument is ignored; the lambda returns BuildForm converted to a
            // RenderFragment, so the form body is rebuilt from the current model on each render.
            builder.AddAttribute(12, "ChildContent", (RenderFragment<EditContext>)(context => BuildForm));
            // Passing this as the receiver makes the component re-render after SaveCertType
            // completes, which is how a new errorMessage becomes visible.
            builder.AddAttribute(13, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SaveCertType));
            builder.CloseComponent();
        }

        //the contents of the edit form
        private void BuildForm(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            //certificate type name
            builder.OpenRegion(1);
            // Sequence numbers start again inside a region, so this block and OpenFormGroup's
            // fixed 10–14 do not clash with the save button's 3–12 outside the regions.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col");
            // OpenFormGroup leaves two divs open and CloseFormGroup closes them; the two
            // CloseElement calls after it close the row and col divs opened here.
            OpenFormGroup(builder, "certtype", "Certificate Type");
            builder.OpenComponent<InputText>(20);
            builder.AddAttribute(21, "id", "certtype");
            builder.AddAttribute(22, "class", "form-control");
            builder.AddAttribute(23, "Value", model.CertType);
            builder.AddAttribute(24, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.CertType = value));
            // InputText needs ValueExpression to know which model field it edits, so validation
            // messages and field state attach to CertType.
            builder.AddAttribute(25, "ValueExpression", (Expression<Func<string>>)(() => model.CertType));
            builder.CloseComponent();
            builder.OpenComponent<ValidationMessage<string>>(26);
            builder.AddAttribute(27, "For", (Expression<Func<string>>)(() => model.CertType));
            builder.CloseComponent();
            CloseFormGroup(builder);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();

            //archived checkbox
            builder.OpenRegion(2);
            OpenFormGroup(builder, "archived", "Archived");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "mb-3 mt-2 form-check");
            builder.OpenElement(22, "input");
            builder.AddAttribute(23, "type", "checkbox");
            builder.AddAttribute(24, "class", "form-check-input");
            builder.AddAttribute(25, "id", "archived");
            // The checkbox is a plain input bound by hand: the checked value is formatted from
            // Archived, the binder parses the change event back into a bool, and
            // SetUpdatesAttributeName tells the renderer that the event updates checked, so the
            // DOM and the render tree stay in step.
            builder.AddAttribute(26, "checked", BindConverter.FormatValue(model.Archived));
            builder.AddAttribute(27, "onchange", EventCallback.Factory.CreateBinder(this, value => model.Archived = value, model.Archived));
            builder.SetUpdatesAttributeName("checked");
            builder.CloseElement();
            builder.CloseElement();
            CloseFormGroup(builder);
            builder.CloseRegion();

            //save button
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row mt-5");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col-md-12 text-right");
            builder.OpenElement(7, "button");
            builder.AddAttribute(8, "id", "btn_savecerttype");
            builder.AddAttribute(9, "type", "submit");
            builder.AddAttribute(10, "class", "btn btn-primary");
            // Saving is wired to the form's OnValidSubmit, so SaveCertType runs only when the
            // DataAnnotations validation passes.
            builder.AddContent(12, "Save");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        //opens the form group with its label and the column for the input
        private static void OpenFormGroup(RenderTreeBuilder builder, string inputId, string label)
        {
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "form-group row mt-3 mb-3");
            builder.AddMarkupContent(12, "<label for=\"" + inputId + "\" class=\"col-md-2 col-form-label\">" + label + "</label>");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "col-md-5");
        }

        /// <summary>
        /// Must follow every OpenFormGroup call; it closes the inner column div and then the
        /// form-group div.
        /// </summary>
        private static void CloseFormGroup(RenderTreeBuilder builder)
        {
            builder.CloseElement();
            builder.CloseElement();
        }

        //when the page is initialized, we will grab the current info based on the Id we
        //sent along the route
        protected override async Task OnInitializedAsync()
        {
            // This value is replaced by the fetched model, so it survives only when the fetch
            // throws; then saving is blocked. A non-numeric Id throws
            // here before the try.
            model.Id = int.Parse(Id);
            try
            {
                // Parses Id a second time and replaces the whole model object, and EditForm builds
                // a fresh EditContext when it receives the new Model on the next render.
                model = await CertificateTypeEndpoint.GetCertificateTypeById(int.Parse(Id));

            }
            catch (Exception ex)
            {
                // Failures are logged to the browser console, an alert is shown and saving is
                // blocked.
                Console.WriteLine(ex.Message);
                loadFailed = true;
                errorMessage = "The certificate type could not be loaded. Please try again later.";
            }

        }

        private async Task SaveCertType()
        {
            // Returns without touching errorMessage, so the load failure alert stays on screen.
            if (loadFailed)
            {
                return;
            }
            errorMessage = "";
            bool result = await CertificateTypeEndpoint.EditCertificateType(model);
            if (result)
            {
                // forceLoad false keeps client-side navigation and replace false adds a history
                // entry, so Back returns to this page.
                NavManager.NavigateTo("/certtypelist", false, false);
            }
            else
            {
                // A false result shows this alert and leaves the user on the form with their edits
                // intact.
                errorMessage = "Your certificate type was not updated. Please try again. You may already have a certificate type with that name";
            }

        }
    }
}
