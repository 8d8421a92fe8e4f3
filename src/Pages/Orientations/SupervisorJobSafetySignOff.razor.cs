/*
 * Renders a page where a supervisor countersigns an employee's job safety sign-off record, found
 * by the numeric route segment. OnInitializedAsync loads the record through the sign-off endpoint.
 * If the record already has a supervisor signature, the page is read-only. Otherwise it fills in
 * the supervisor's name from the signed-in user and the current date, and shows a form to submit.
 * BuildRenderTree draws the employee's checked duties, other text, date and signature, then adds
 * either BuildSignedSupervisorSection or an EditForm whose content comes from BuildSignOffForm. A
 * valid submit runs CreateSignoff, which sends the model and then either navigates home or sets an
 * error for the top alert.
 */
using System.Threading.Tasks;
using System;
using System.Globalization;
using System.Linq.Expressions;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace JalvoDor.Pages.Orientations
{
    /// <summary>
    /// Id is filled from the route segment and must parse as an int, because OnInitializedAsync
    /// passes int.Parse(Id) to the endpoint; a non-numeric segment throws FormatException during
    /// initialization.
    /// </summary>
    [Route("/supervisorjobsafetysignoff/{Id}")]
    public class SupervisorJobSafetySignOff : ComponentBase
    {
        /// <summary>
        /// The pattern HTML date inputs read and write; every date binder uses it for both
        /// formatting and parsing, so the value written out is the same string the onchange binder
        /// parses back.
        /// </summary>
        private const string DateFormat = "yyyy-MM-dd";

        /// <summary>
        /// Shown in red and green alert boxes at the top when not blank; CreateSignoff clears both
        /// before each submit so an old message does not outlive a new attempt.
        /// </summary>
        private string errorMessage;
        private string successMessage;
        /// <summary>
        /// Starts as an empty model so a render that runs while OnInitializedAsync is still
        /// awaiting has non-null values to read; replaced by the loaded record once the user is
        /// authenticated.
        /// </summary>
        private HelperLibrary.Models.JobEmployeeSafetySignOffModel model = new HelperLibrary.Models.JobEmployeeSafetySignOffModel();
        [CascadingParameter]
        public Task<AuthenticationState> AuthState { get; set; }
        [Inject] private IUserEndpoint UserEndpoint { get; set; }
        [Inject] private NavigationManager NavManager { get; set; }
        [Inject] private IJobEmployeeSafetySignOff SignOffEndpoint { get; set; }
        [Parameter] public string Id { get; set; }
        private bool isAuthenticated = false;
        /// <summary>
        /// True when the loaded record already has a supervisor signature; it switches
        /// BuildRenderTree from the submit form to the read-only supervisor section.
        /// </summary>
        private bool displayonly = false;
        private UserModel currentUser;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed per call site so Blazor's diff can match frames between
            // renders; the helpers below take a base number and use a block after it.
            builder.AddMarkupContent(0, "<h3>Employee Job Safety Sign Off</h3>");

            // AddAlert uses four numbers from its base: the error block takes 1 to 4 and the
            // success block 5 to 8, which is why the next frame starts at 9.
            AddAlert(builder, 1, "alert alert-danger", errorMessage);
            AddAlert(builder, 5, "alert alert-success", successMessage);

            builder.AddMarkupContent(9, "<br>\r\n");
            builder.AddMarkupContent(10, "<h5>Job Safety Breakdown (check all that apply):</h5>\r\n\r\n    ");

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "row mt-4");
            // Each duty takes one sequence number, 13 through 27, and appears only when its flag
            // is true, so an unchecked duty adds no markup.
            AddCheckedItem(builder, 13, model.CampsiteHost, "CampsiteHost", "Campsite Host");
            AddCheckedItem(builder, 14, model.CampsiteMaintenance, "CampsiteMaintenance", "Campsite Maintenance");
            AddCheckedItem(builder, 15, model.ChemicalBrushing, "ChemicalBrushing", "Chemical Brushing");
            AddCheckedItem(builder, 16, model.FireResponse, "FireResponse", "Fire Response");
            AddCheckedItem(builder, 17, model.FoliarTruck, "FoliarTruck", "Foliar Truck");
            AddCheckedItem(builder, 18, model.GeneralFieldDuties, "GeneralFieldDuties", "General Field Duties");
            AddCheckedItem(builder, 19, model.GeneralShedDuties, "GeneralShedDuties", "General Shed Duties");
            AddCheckedItem(builder, 20, model.GrassSeeding, "GrassSeeding", "Grass Seeding");
            AddCheckedItem(builder, 21, model.HazzardAbatement, "HazzardAbatement", "Hazard Abatement");
            AddCheckedItem(builder, 22, model.ManualBrushing, "ManualBrushing", "Manual Brushing");
            AddCheckedItem(builder, 23, model.PileBurning, "PileBurning", "Pile Burning");
            AddCheckedItem(builder, 24, model.SummerStudent, "SummerStudent", "Summer Student");
            AddCheckedItem(builder, 25, model.Technician, "Technician", "Technician");
            AddCheckedItem(builder, 26, model.TreePlanting, "TreePlanting", "Tree Planting");
            AddCheckedItem(builder, 27, model.TruckWash, "TruckWash", "Truck Wash");
            builder.CloseElement();

            builder.AddMarkupContent(28, "\r\n\r\n\r\n    ");

            // Other
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "form-group row mt-3");
            builder.AddMarkupContent(31, "<label for=\"other-text\" class=\"col-md-2 col-form-label\">Other</label>\r\n        ");
            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "col-md-5");
            builder.OpenElement(34, "input");
            builder.AddAttribute(35, "id", "other-text");
            builder.AddAttribute(36, "class", "form-control");
            builder.AddAttribute(37, "value", model.OtherText);
            builder.AddAttribute(38, "readonly");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(39, "\r\n    ");

            // Employee signed date
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "form-group row mt-3 ");
            builder.AddMarkupContent(42, "<label for=\"date\" class=\"col-md-2 col-form-label\">Employee Signed Date</label>\r\n        ");
            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "col-md-5");
            builder.OpenElement(45, "input");
            builder.AddAttribute(46, "type", "date");
            builder.AddAttribute(47, "id", "date");
            builder.AddAttribute(48, "class", "form-control");
            builder.AddAttribute(49, "readonly");
            // FormatValue turns the date into the DateFormat string the date input expects; the
            // binder parses changes back with the same format and the invariant culture, so the
            // result does not depend on the browser's locale.
            builder.AddAttribute(50, "value", BindConverter.FormatValue(model.EmployeeSignatureDate, DateFormat, CultureInfo.InvariantCulture));
            builder.AddAttribute(51, "onchange", EventCallback.Factory.CreateBinder(this, (DateTime value) => model.EmployeeSignatureDate = value, model.EmployeeSignatureDate, DateFormat, CultureInfo.InvariantCulture));
            // Tells the renderer that the onchange handler updates value, so the frame's value
            // stays in step with what the user picked.
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(52, "\r\n    ");
            builder.AddMarkupContent(53, "<div><div class=\"form-group row mt-3 \"><label for=\"description\" class=\"col-md-7 col-form-label\">\r\n                I have completed a full review of my\r\n                Job Safety breakdown and my Safe Work procedures. I understand it is my responsibilty to work safely and to maintain a safe work environment.\r\n            </label></div></div>\r\n\r\n    ");

            // Employee signature
            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "class", "row mt-3 mb-5");
            builder.OpenElement(56, "div");
            builder.AddAttribute(57, "class", "col-md-7");
            builder.AddMarkupContent(58, "<label for=\"signature-pad\">Employee Signature:</label><br>\r\n            ");
            builder.OpenElement(59, "input");
            builder.AddAttribute(60, "type", "text");
            builder.AddAttribute(61, "id", "employee-signature");
            builder.AddAttribute(62, "class", "form-control signature");
            builder.AddAttribute(63, "readonly");
            builder.AddAttribute(64, "value", model.EmployeeSignature);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // The two branches use separate sequence ranges (65 to 88 read-only, 89 onward for the
            // form), so the diff can replace one subtree with the other.
            if (displayonly)
            {
                BuildSignedSupervisorSection(builder);
            }
            else
            {
                builder.OpenComponent<EditForm>(89);
                builder.AddAttribute(90, "Model", model);
                // OnValidSubmit fires only after the DataAnnotationsValidator inside the form
                // passes, so CreateSignoff never runs on a model that fails its annotations.
                builder.AddAttribute(91, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, CreateSignoff));
                // The EditContext argument is ignored; the lambda returns BuildSignOffForm as a
                // RenderFragment, which builds into the form's child content with its own sequence
                // range starting at 93.
                builder.AddAttribute(92, "ChildContent", (RenderFragment<EditContext>)(context => BuildSignOffForm));
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Writes nothing for null, empty or whitespace messages; otherwise it writes a div at
        /// sequence and its class, role and text at sequence+1 to +3, so callers must leave four
        /// numbers free.
        /// </summary>
        private static void AddAlert(RenderTreeBuilder builder, int sequence, string cssClass, string message)
        {
            if (!string.IsNullOrWhiteSpace(message))
            {
                builder.OpenElement(sequence, "div");
                builder.AddAttribute(sequence + 1, "class", cssClass);
                builder.AddAttribute(sequence + 2, "role", "alert");
                builder.AddContent(sequence + 3, message);
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Builds a check icon around a label whose for attribute is id and whose text is label;
        /// both are joined straight into markup, and BuildRenderTree passes fixed literals for
        /// them.
        /// </summary>
        private static void AddCheckedItem(RenderTreeBuilder builder, int sequence, bool isChecked, string id, string label)
        {
            if (isChecked)
            {
                builder.AddMarkupContent(sequence, "<i class=\"bi bi-check-lg\"><label class=\"form-check-label\" for=\"" + id + "\">\r\n                    " + label + "\r\n                </label></i>");
            }
        }

        /// <summary>
        /// Used when the record is already countersigned: the supervisor date and name come
        /// read-only from the loaded model, with sequence numbers 65 to 88 between the employee
        /// section and the form.
        /// </summary>
        private void BuildSignedSupervisorSection(RenderTreeBuilder builder)
        {
            builder.OpenElement(65, "div");
            builder.AddAttribute(66, "class", "form-group row mt-3 ");
            builder.AddMarkupContent(67, "<label for=\"supervisordate\" class=\"col-md-2 col-form-label\">Supervisor Signed Date</label>\r\n            ");
            builder.OpenElement(68, "div");
            builder.AddAttribute(69, "class", "col-md-5");
            builder.OpenElement(70, "input");
            builder.AddAttribute(71, "type", "date");
            builder.AddAttribute(72, "id", "supervisor-date");
            builder.AddAttribute(73, "class", "form-control");
            builder.AddAttribute(74, "readonly");
            builder.AddAttribute(75, "value", BindConverter.FormatValue(model.SupervisorSignatureDate, DateFormat, CultureInfo.InvariantCulture));
            builder.AddAttribute(76, "onchange", EventCallback.Factory.CreateBinder(this, (DateTime value) => model.SupervisorSignatureDate = value, model.SupervisorSignatureDate, DateFormat, CultureInfo.InvariantCulture));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(77, "\r\n        ");

            builder.OpenElement(78, "div");
            builder.AddAttribute(79, "class", "row mt-3 mb-5");
            builder.OpenElement(80, "div");
            builder.AddAttribute(81, "class", "col-md-7");
            builder.AddMarkupContent(82, "<label for=\"signature-pad\">Supervisor Signature:</label><br>\r\n                ");
            builder.OpenElement(83, "input");
            builder.AddAttribute(84, "type", "text");
            builder.AddAttribute(85, "id", "supervisor-signature");
            builder.AddAttribute(86, "class", "form-control signature");
            builder.AddAttribute(87, "readonly");
            builder.AddAttribute(88, "value", model.SupervisorSignature);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Content of the EditForm: the validator, an editable supervisor date, the read-only
        /// signature bound through InputText, and the submit button that triggers OnValidSubmit.
        /// </summary>
        private void BuildSignOffForm(RenderTreeBuilder formBuilder)
        {
            formBuilder.OpenComponent<DataAnnotationsValidator>(93);
            formBuilder.CloseComponent();

            formBuilder.AddMarkupContent(94, "\r\n            ");

            formBuilder.OpenElement(95, "div");
            formBuilder.AddAttribute(96, "class", "form-group row mt-3 ");
            formBuilder.AddMarkupContent(97, "<label for=\"supervisor-date\" class=\"col-md-2 col-form-label\">Supervisor Sign Date</label>\r\n                ");
            formBuilder.OpenElement(98, "div");
            formBuilder.AddAttribute(99, "class", "col-md-5");
            formBuilder.OpenElement(100, "input");
            formBuilder.AddAttribute(101, "type", "date");
            formBuilder.AddAttribute(102, "id", "supervisor-date");
            formBuilder.AddAttribute(103, "class", "form-control");
            // Unlike the read-only section, this date input has no readonly attribute, so the
            // supervisor can change the filled-in date before submitting; the binder writes it
            // into model.SupervisorSignatureDate.
            formBuilder.AddAttribute(104, "value", BindConverter.FormatValue(model.SupervisorSignatureDate, DateFormat, CultureInfo.InvariantCulture));
            formBuilder.AddAttribute(105, "onchange", EventCallback.Factory.CreateBinder(this, (DateTime value) => model.SupervisorSignatureDate = value, model.SupervisorSignatureDate, DateFormat, CultureInfo.InvariantCulture));
            formBuilder.SetUpdatesAttributeName("value");
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.CloseElement();

            formBuilder.AddMarkupContent(106, "\r\n            ");

            formBuilder.OpenElement(107, "div");
            formBuilder.AddAttribute(108, "class", "row");
            formBuilder.OpenElement(109, "div");
            formBuilder.AddAttribute(110, "class", "col-md-7");
            formBuilder.AddMarkupContent(111, "<label for=\"supervisor-signature\">Supervisor Signature:</label><br>\r\n                    ");
            formBuilder.OpenComponent<InputText>(112);
            formBuilder.AddAttribute(113, "id", "supervisor-signature");
            formBuilder.AddAttribute(114, "class", "form-control signature");
            formBuilder.AddAttribute(115, "readonly", true);
            formBuilder.AddAttribute(116, "Value", model.SupervisorSignature);
            formBuilder.AddAttribute(117, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => model.SupervisorSignature = value));
            // InputText needs ValueExpression to identify the bound field for validation state;
            // without it the component throws when it initializes.
            formBuilder.AddAttribute(118, "ValueExpression", (Expression<Func<string>>)(() => model.SupervisorSignature));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.CloseElement();

            formBuilder.AddMarkupContent(119, "\r\n    \r\n            ");
            formBuilder.AddMarkupContent(120, "<div class=\"row\"><div class=\" col-md-12 text-right mt-5 mb-5\"><button id=\"btn_save\" type=\"submit\" class=\"btn btn-primary\">Sign and Submit</button></div></div>");
        }

        protected override async Task OnInitializedAsync()
        {
            // Awaiting the cascading authentication state first means visitors who are not
            // authenticated skip loading and keep the empty model.
            var authState = await AuthState;
            if (authState.User.Identity.IsAuthenticated)
            {
                isAuthenticated = true;
                model = await SignOffEndpoint.GetJSBById(int.Parse(Id));
                // This check must come before the fill-in below; if the fill-in ran first it would
                // set SupervisorSignature, and the page would always switch to display-only.
                if(model.SupervisorSignature != null)
                {
                    displayonly = true;
                }
                if (model.SupervisorSignature == null)
                {
                    // The user id comes from the standard name-identifier claim; FindFirst returns
                    // null when that claim is absent, and reading Value would then throw.
                    currentUser = await UserEndpoint.GetUserById(authState.User.FindFirst("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier").Value);
                    // The signature text is the user's first and last name joined with a single
                    // space, and the read-only input keeps it unchanged until submit.
                    model.SupervisorSignature = currentUser.FirstName + " " +currentUser.LastName;
                    // DateTime.Now includes the time of day, but the date input shows only the
                    // DateFormat part.
                    model.SupervisorSignatureDate = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Runs through an EventCallback bound to this component, so the component re-renders after
        /// it returns and any error message set here appears in the alert.
        /// </summary>
        private async Task CreateSignoff()
        {
            errorMessage = "";
            successMessage = "";
            try
            {
                var result = await SignOffEndpoint.CreateSignOff(model);
                if (result)
                {
                  // forceLoad false keeps this a client-side navigation to the root page instead
                  // of a full reload.
                  NavManager.NavigateTo("/", false); 
                }
                else
                {
                    errorMessage = "The employee signoff was not completed. Please try again.";
                }
            }
            catch (Exception ex)
            {
                // Any exception from the endpoint call is shown as its message instead of escaping
                // the event handler.
                errorMessage = ex.Message;
            }
        }
    }
}
