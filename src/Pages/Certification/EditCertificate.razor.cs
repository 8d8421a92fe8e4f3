using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Authorization;
using System.Linq.Expressions;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

/**
 * This file contains the C# code that will be used by EditCertificate.
 * EditCertificate is a page designed for admin and lead users.  It allows you to
 * edit certificate information.
 * 
 * The page will grab the current certificate and query all available certificate types for
 * input into the dropdown box.
 */
namespace JalvoDor.Pages.Certification
{
    [Route("/editcertificate/{Id}")]
    /**
     * This will check for authorization.  Only users with roles listed here may access this page.
     */
    [Authorize(Roles = "Lead, Admin")]
    public class EditCertificate : ComponentBase

    {
        /**
         * key value which will be taken from the route.  This key is the key value from the database 
         * that represents the certificate.
         */
        [Parameter]
        public string Id { get; set; }
        //navigation manager will allow us to navigate between pages
        [Inject]
        private NavigationManager NavManager { get; set; }
        //certificatetype interface requires injection results from program.cs
        [Inject]
        private ICertificateTypeEndpoint CertificateTypeEndpoint { get; set; }
        //certificate interface requires injection results from program.cs
        [Inject]
        private ICertificateEndpoint CertificateEndpoint { get; set; }

        //initialize the certificate model
        private CertificateModel model = new CertificateModel();

        //class variables
        public List<CertificateTypeModel> CertificateTypes = new List<CertificateTypeModel>();

        private string errorMessage;
        private string infoMessage;
        private bool loaded;

        /**
         * Builds the page: a heading, the error and info alerts, and the edit form.
         */
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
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
            // The form fields come from BuildForm, which is handed in as child content of the
            // EditForm. That way the inputs sit inside the form's EditContext, and validation and
            // binding work for them.
            builder.AddAttribute(12, "ChildContent", (RenderFragment<EditContext>)(context => BuildForm));
            builder.AddAttribute(13, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SaveCertificate));
            builder.CloseComponent();
        }

        //the contents of the edit form
        private void BuildForm(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            //certificate type dropdown
            builder.OpenRegion(1);
            // Sequence numbers inside each region restart at 20 because OpenRegion gives every
            // region its own sequence space. The helpers use 0 to 14 and the inputs use 20 and up,
            // so they never collide.
            OpenFormRow(builder, "certtype", "Certificate");
            builder.OpenComponent<InputSelect<string>>(20);
            builder.AddAttribute(21, "id", "certtype");
            builder.AddAttribute(22, "class", "form-select");
            builder.AddAttribute(23, "Value", model.CertificateType);
            builder.AddAttribute(24, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.CertificateType = value));
            builder.AddAttribute(25, "ValueExpression", (Expression<Func<string>>)(() => model.CertificateType));
            builder.AddAttribute(26, "ChildContent", (RenderFragment)BuildCertificateTypeOptions);
            builder.CloseComponent();
            AddValidationMessage(builder, 27, () => model.CertificateType);
            CloseFormRow(builder);
            builder.CloseRegion();

            //certificate number
            builder.OpenRegion(2);
            // The number and date inputs both use the id "method". As a result, clicking either
            // label focuses the first element with that id.
            OpenFormRow(builder, "method", "Certificate Number");
            builder.OpenComponent<InputText>(20);
            builder.AddAttribute(21, "id", "method");
            builder.AddAttribute(22, "class", "form-control");
            builder.AddAttribute(23, "Value", model.CertificateNumber);
            builder.AddAttribute(24, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.CertificateNumber = value));
            builder.AddAttribute(25, "ValueExpression", (Expression<Func<string>>)(() => model.CertificateNumber));
            builder.CloseComponent();
            AddValidationMessage(builder, 26, () => model.CertificateNumber);
            CloseFormRow(builder);
            builder.CloseRegion();

            //expiry date
            builder.OpenRegion(3);
            OpenFormRow(builder, "method", "Expiry Date");
            builder.OpenComponent<InputDate<DateTime>>(20);
            builder.AddAttribute(21, "id", "method");
            builder.AddAttribute(22, "class", "form-control");
            builder.AddAttribute(23, "Value", model.ExpiryDate);
            builder.AddAttribute(24, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => model.ExpiryDate = value));
            builder.AddAttribute(25, "ValueExpression", (Expression<Func<DateTime>>)(() => model.ExpiryDate));
            builder.CloseComponent();
            AddValidationMessage(builder, 26, () => model.ExpiryDate);
            CloseFormRow(builder);
            builder.CloseRegion();

            //archived checkbox
            builder.OpenRegion(4);
            OpenFormGroup(builder, "archived", "Archived");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "mb-3 mt-2 form-check");
            builder.OpenElement(22, "input");
            builder.AddAttribute(23, "type", "checkbox");
            builder.AddAttribute(24, "class", "form-check-input");
            builder.AddAttribute(25, "id", "archived");
            builder.AddAttribute(26, "checked", BindConverter.FormatValue(model.Archived));
            // CreateBinder turns the checkbox's onchange value into a bool.
            // SetUpdatesAttributeName on the next line lets the renderer know the browser changed
            // "checked" itself, so the next diff stays consistent.
            builder.AddAttribute(27, "onchange", EventCallback.Factory.CreateBinder(this, value => model.Archived = value, model.Archived));
            builder.SetUpdatesAttributeName("checked");
            builder.CloseElement();
            builder.CloseElement();
            CloseFormGroup(builder);
            builder.CloseRegion();

            //save button
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row mt-5");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "col-md-12 text-right");
            builder.OpenElement(9, "button");
            builder.AddAttribute(10, "id", "btn_savecertificate");
            builder.AddAttribute(11, "type", "submit");
            builder.AddAttribute(12, "class", "btn btn-primary");
            // Saving runs from the form's OnValidSubmit, so SaveCertificate is only called when
            // the DataAnnotations validation passes.
            builder.AddContent(14, "Save");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        //the options of the certificate type dropdown
        private void BuildCertificateTypeOptions(RenderTreeBuilder builder)
        {
            // The placeholder's value is empty, so leaving it selected leaves CertificateType
            // empty and a Required check on that field catches it.
            builder.AddMarkupContent(0, "<option value=\"\">Select Certificate Type</option>");
            foreach (CertificateTypeModel type in CertificateTypes)
            {
                builder.OpenElement(1, "option");
                // Each option's value is the type name itself, so the certificate stores the type
                // name, not a type key.
                builder.AddAttribute(2, "value", type.CertType);
                builder.AddContent(3, type.CertType);
                builder.CloseElement();
            }
        }

        //opens the row and column that hold one labelled input
        private static void OpenFormRow(RenderTreeBuilder builder, string inputId, string label)
        {
            // OpenFormRow opens four elements, two here and two in OpenFormGroup. CloseFormRow
            // must close exactly four, and the two must always be used as a pair.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col");
            OpenFormGroup(builder, inputId, label);
        }

        private static void CloseFormRow(RenderTreeBuilder builder)
        {
            CloseFormGroup(builder);
            builder.CloseElement();
            builder.CloseElement();
        }

        //opens the form group with its label and the column for the input
        private static void OpenFormGroup(RenderTreeBuilder builder, string inputId, string label)
        {
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "form-group row mt-3 mb-3");
            // The label and input id are concatenated into raw markup without encoding, so they
            // must stay fixed literals.
            builder.AddMarkupContent(12, "<label for=\"" + inputId + "\" class=\"col-md-2 col-form-label\">" + label + "</label>");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "col-md-5");
        }

        private static void CloseFormGroup(RenderTreeBuilder builder)
        {
            builder.CloseElement();
            builder.CloseElement();
        }

        private static void AddValidationMessage<T>(RenderTreeBuilder builder, int sequence, Expression<Func<T>> field)
        {
            builder.OpenComponent<ValidationMessage<T>>(sequence);
            // The ValidationMessage takes sequence and sequence + 1, so callers must leave those
            // two numbers free within the current region.
            builder.AddAttribute(sequence + 1, "For", field);
            builder.CloseComponent();
        }

        /**
        * This will run after the page is fully initialized.  Here, we will grab the Id that is
        * passed along the route and use it to grab the Certificate by it's Id.
        * 
        * We will also grab a list of all certificatetypes to populate the dropdown select box.
        */
        protected override async Task OnInitializedAsync()
        {
            // This assignment is overwritten by the next call's result, so it only matters if
            // GetCertificateById throws. A non-numeric Id throws FormatException here, outside the
            // try, so the page fails to initialize.
            model.Id = int.Parse(Id);
            try
            {
                // If this call throws, the certificate types below are never loaded and the
                // dropdown shows only its placeholder option.
                model = await CertificateEndpoint.GetCertificateById(int.Parse(Id));
                CertificateTypes = await CertificateTypeEndpoint.GetAll();
                loaded = true;

            }
            catch (Exception ex)
            {
                // Load failures are written to the browser console and shown as an alert; saving
                // stays disabled because the certificate was not loaded.
                Console.WriteLine(ex.Message);
                errorMessage = "The certificate could not be loaded.";
            }

        }

        /**
         * This function will save the certificate by sending model to the API.
         * It will take the results of the return value and navigate 
         * back to the edit user page.
         */
        private async Task SaveCertificate()
        {
            if (!loaded)
            {
                return;
            }
            // The error is cleared first so that a successful save followed by navigation never
            // leaves a stale alert behind, and a second failure just shows the same message again.
            errorMessage = "";
            bool result = await CertificateEndpoint.EditCertificate(model);
            if (result)
            {
                // On success the user returns to the edit page of the user that owns this
                // certificate, taken from the loaded model's UserId.
                NavManager.NavigateTo("/editusers/" + model.UserId, false, false);
            }
            else
            {
                errorMessage = "Your certificate type was not updated. Please try again. You may already have a certificate type with that name";
            }

        }
    }
}
