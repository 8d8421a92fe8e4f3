/*
 * Creates a certificate for the user whose identifier arrives in the route, and only users in the
 * Lead or Admin role can open it. OnInitializedAsync puts that identifier and the current date
 * into a fresh model and loads every certificate type to fill the dropdown. BuildRenderTree and
 * BuildForm render the model into an EditForm whose inputs write back into it. A valid submit runs
 * CreateCertificate, which posts the model. On success it returns to that user's edit page; on
 * failure it shows an alert.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Authorization;
using System.Linq.Expressions;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace JalvoDor.Pages.Certification
{

    
    /// <summary>
    /// Id is copied into model.UserId as a string and never parsed, so any segment matches this
    /// route.
    /// </summary>
    [Route("/newcertificate/{Id}")]
    [Authorize(Roles = "Lead, Admin")]
    public class NewCertificate : ComponentBase

    {
        //key value which will be taken from the route
        [Parameter]
        public string Id { get; set; }
        [Inject]
        private NavigationManager NavManager { get; set; }
        //certificate type endpoint requires injection results from program.cs
        [Inject]
        private ICertificateTypeEndpoint CertificateTypeEndpoint { get; set; }
        [Inject]
        private ICertificateEndpoint CertificateEndpoint { get; set; }

        //initialize the CertificateModel
        private CertificateModel model = new CertificateModel();
        /// <summary>
        /// Stays empty until GetAll returns, and stays empty if that call throws; each entry
        /// becomes one dropdown option.
        /// </summary>
        public List<CertificateTypeModel> CertificateTypes = new List<CertificateTypeModel>();

        private string errorMessage;
        private string successMessage;

        //builds the page: a heading, the error and success alerts, and the new certificate form
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h3>New Certificate</h3>");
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
            builder.AddMarkupContent(9, "<div class=\"form-group row\"></div>");
            builder.OpenComponent<EditForm>(10);
            builder.AddAttribute(11, "Model", model);
            // Passing this as the receiver re-renders the page after CreateCertificate finishes,
            // so a new errorMessage appears.
            builder.AddAttribute(12, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, CreateCertificate));
            builder.AddAttribute(13, "ChildContent", (RenderFragment<EditContext>)(context => BuildForm));
            builder.CloseComponent();
        }

        //the contents of the new certificate form
        private void BuildForm(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            //certificate type dropdown
            builder.OpenRegion(1);
            // OpenFormRow leaves four divs open (row, col, form-group, input column) and
            // CloseFormRow closes all four, so the two calls must stay paired.
            OpenFormRow(builder, "certtype", "Certificate");
            builder.OpenComponent<InputSelect<string>>(20);
            builder.AddAttribute(21, "id", "certtype");
            builder.AddAttribute(22, "class", "form-select");
            builder.AddAttribute(23, "Value", model.CertificateType);
            builder.AddAttribute(24, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.CertificateType = value));
            builder.AddAttribute(25, "ValueExpression", (Expression<Func<string>>)(() => model.CertificateType));
            builder.AddAttribute(26, "ChildContent", (RenderFragment)BuildCertificateTypeOptions);
            builder.CloseComponent();
            // Takes sequences 27 and 28 in this region, just after the select's 20–26.
            AddValidationMessage(builder, 27, () => model.CertificateType);
            CloseFormRow(builder);
            builder.CloseRegion();

            //certificate number
            builder.OpenRegion(2);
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
            // The bound field is a non-nullable DateTime, so the input always shows some date;
            // OnInitializedAsync presets it to the current date.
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

            //save button, which submits the form
            builder.AddMarkupContent(4, "<div class=\"row\"><div class=\" col-md-12 text-right\"><button id=\"btn_method\" type=\"submit\" class=\"btn btn-primary\">Save</button></div></div>");
        }

        //the options of the certificate type dropdown
        private void BuildCertificateTypeOptions(RenderTreeBuilder builder)
        {
            // The placeholder's value is empty, so leaving it selected leaves CertificateType
            // empty and a Required check on that field catches it.
            builder.AddMarkupContent(0, "<option value=\"\">Select Certificate Type</option>");
            // Each type's CertType text is both the option value and its label, so
            // model.CertificateType stores the name and not a numeric key.
            foreach (CertificateTypeModel type in CertificateTypes)
            {
                builder.OpenElement(1, "option");
                builder.AddAttribute(2, "value", type.CertType);
                builder.AddContent(3, type.CertType);
                builder.CloseElement();
            }
        }

        //opens the row, column and form group that hold one labelled input
        private static void OpenFormRow(RenderTreeBuilder builder, string inputId, string label)
        {
            // Sequences 0–8 are the same for every caller; they stay apart from the caller's
            // numbers only because each call sits in its own region.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "form-group row mt-3 mb-3");
            builder.AddMarkupContent(6, "<label for=\"" + inputId + "\" class=\"col-md-2 col-form-label\">" + label + "</label>");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "col-md-5");
        }

        private static void CloseFormRow(RenderTreeBuilder builder)
        {
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Uses sequence and sequence + 1, so callers must leave the next number free; for example,
        /// 26 in the number and date regions takes 26 and 27.
        /// </summary>
        private static void AddValidationMessage<T>(RenderTreeBuilder builder, int sequence, Expression<Func<T>> field)
        {
            builder.OpenComponent<ValidationMessage<T>>(sequence);
            builder.AddAttribute(sequence + 1, "For", field);
            builder.CloseComponent();
        }

        /// <summary>
        /// The page renders once while GetAll is still pending, and at that point the dropdown
        /// holds only the placeholder option.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            model.UserId = Id;
            // DateTime.Now includes the time of day; the date input shows only the date, but
            // unless the user picks a new date the time part stays in the model that is sent.
            model.ExpiryDate = DateTime.Now;
            try
            {
                //grab list of cert types to populate dropdown select box
               CertificateTypes = await CertificateTypeEndpoint.GetAll();

            }
            catch (Exception ex)
            {
                // A failed load is only written to the browser console; the form still renders
                // with just the placeholder option, so no type can be chosen.
                Console.WriteLine(ex.Message);
            }

        }

        private async Task CreateCertificate()
        {
            // Both alerts are cleared so that only the outcome of this attempt is shown.
            errorMessage = "";
            successMessage = "";
            try
            {
                bool result = await CertificateEndpoint.CreateCertificate(model);
                if (result)
                {
                    successMessage = "Your new certificate was created.";
                    // Returns to the edit page of the user the certificate was created for;
                    // forceLoad and replace are both false, so this is client-side navigation with
                    // a new history entry.
                    NavManager.NavigateTo("/editusers/" + model.UserId, false, false);
                    
                }
                else
                {
                    // A false result keeps the user on the form with their entries intact.
                    errorMessage = "Your certificate was not created. Please try again. You may already have a certificate with that number.";
                }
            }
            catch (Exception ex)
            {
                // Any exception from the endpoint call is caught here and its message text is
                // shown in the red alert.
                errorMessage = ex.Message;
            }

        }
    }
}
