/*
 * Renders a Blazor form for creating a vehicle, building the render tree by hand instead of from
 * Razor markup. OnInitializedAsync loads all users into UserList, and the user dropdown reads that
 * list whenever the form renders. BuildRenderTree shows any status message, then wraps BuildForm
 * in an EditForm bound to model. Each form row comes from AddRow wrapped around a fragment from
 * ValidatedInput, which binds one model property both ways and shows its validation message. A
 * valid submit runs CreateVehicle, which sends model to the vehicle endpoint and either navigates
 * to the vehicle list or sets an error message.
 */
using System.Linq.Expressions;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace JalvoDor.Pages.Vehicles
{
    [Authorize(Roles = "Vehicles, Admin")]
    [Route("/newvehicle")]
    public class NewVehicle : ComponentBase
    {
        [Inject]
        private NavigationManager NavManager { get; set; }
        [Inject]
        private IUserEndpoint UserEndpoint { get; set; }
        [Inject]
        private IVehicleEndpoint VehicleEndpoint { get; set; }

        /// <summary>
        /// The one instance that every input writes into through its setter and that the EditForm
        /// validates, so CreateVehicle sends whatever the fields hold at submit time.
        /// </summary>
        private VehicleModel model = new();
        private List<UserModel> UserList = new();
        /// <summary>
        /// An empty or whitespace-only message renders no alert; CreateVehicle clears both messages
        /// before each attempt so an old one does not linger.
        /// </summary>
        private string errorMessage;
        private string successMessage;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h3>New Vehicle</h3>");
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

            // The lambda ignores the EditContext and turns BuildForm into the fragment, so the
            // fields are rebuilt from model on each render.
            RenderFragment<EditContext> formContent = context => BuildForm;
            builder.OpenComponent<EditForm>(9);
            builder.AddAttribute(10, "Model", model);
            // OnValidSubmit fires only after validation passes; passing this as the receiver makes
            // the component re-render after CreateVehicle finishes, which is what makes a new
            // message appear.
            builder.AddAttribute(11, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, CreateVehicle));
            builder.AddAttribute(12, "ChildContent", formContent);
            builder.CloseComponent();
        }

        private void BuildForm(RenderTreeBuilder builder)
        {
            // Attaches the data-annotation rules on VehicleModel to the form's EditContext;
            // without it those rules would not be checked before submit.
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            // Rows get distinct sequences 1 to 7, and AddRow opens a region with each one, so
            // every row's inner numbering can restart at 0 without clashing; the id given to
            // AddRow matches the input's id so the label's for attribute points at it.
            AddRow(builder, 1, "form-group row mt-3 mb-3", "unitnumber", "Unit Number",
                ValidatedInput<InputText, string>("unitnumber", "form-control", model.UnitNumber, value => model.UnitNumber = value, () => model.UnitNumber));
            AddRow(builder, 2, "form-group row mt-3 mb-3", "license", "License",
                ValidatedInput<InputText, string>("license", "form-control", model.License, value => model.License = value, () => model.License));
            AddRow(builder, 3, "form-group row mt-3 mb-3", "kmrate", "Kilometre Rate",
                ValidatedInput<InputNumber<decimal>, decimal>("kmrate", "form-control", model.KmRate, value => model.KmRate = value, () => model.KmRate));
            AddRow(builder, 4, "form-group row mt-3 mb-3", "dayrate", "Day Rate",
                ValidatedInput<InputNumber<decimal>, decimal>("dayrate", "form-control", model.DayRate, value => model.DayRate = value, () => model.DayRate));
            AddRow(builder, 5, "form-group row mt-3 mb-3", "startkm", "Starting Km",
                ValidatedInput<InputNumber<int>, int>("startkm", "form-control", model.StartKm, value => model.StartKm = value, () => model.StartKm));
            // The Personal row drops mb-3 and the User row drops mt-3, so the two sit close
            // together; the checkbox is bound by hand and gets no validation message.
            AddRow(builder, 6, "form-group row mt-3", "chk_personal", "Personal", BuildPersonalCheckbox);
            AddRow(builder, 7, "form-group row mb-3", "user", "User",
                ValidatedInput<InputSelect<string>, string>("user", "form-select", model.User, value => model.User = value, () => model.User, BuildUserOptions));

            builder.AddMarkupContent(8, "<div class=\"row\"><div class=\" col-md-12 text-right\"><button id=\"btn_vehicle\" type=\"submit\" class=\"btn btn-primary\">Save</button></div></div>");
        }

        /// <summary>
        /// Emits a label column and an input column inside one row div; the region scopes the inner
        /// sequence numbers so callers need only a unique outer one.
        /// </summary>
        private static void AddRow(RenderTreeBuilder builder, int sequence, string rowClass, string id, string label, RenderFragment input)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", rowClass);
            builder.AddMarkupContent(2, $"<label for=\"{id}\" class=\"col-md-2 col-form-label\">{label}</label>");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "col-md-5");
            builder.AddContent(5, input);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Value, ValueChanged and ValueExpression are the trio InputBase uses for two-way binding;
        /// value is captured when BuildForm runs, so each render picks up the current model value,
        /// and the same expression keys the ValidationMessage to that field.
        /// </summary>
        private RenderFragment ValidatedInput<TInput, TValue>(string id, string cssClass, TValue value, Action<TValue> setter,
            Expression<Func<TValue>> expression, RenderFragment childContent = null) where TInput : InputBase<TValue>
        {
            return builder =>
            {
                builder.OpenComponent<TInput>(0);
                builder.AddAttribute(1, "id", id);
                builder.AddAttribute(2, "class", cssClass);
                builder.AddAttribute(3, "Value", value);
                builder.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create(this, setter));
                builder.AddAttribute(5, "ValueExpression", expression);
                // Only the select input is given children here; the other inputs get no
                // ChildContent attribute.
                if (childContent != null)
                {
                    builder.AddAttribute(6, "ChildContent", childContent);
                }
                builder.CloseComponent();

                builder.OpenComponent<ValidationMessage<TValue>>(7);
                builder.AddAttribute(8, "For", expression);
                builder.CloseComponent();
            };
        }

        private void BuildPersonalCheckbox(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mb-3 mt-2 form-check");
            builder.OpenElement(2, "input");
            builder.AddAttribute(3, "type", "checkbox");
            builder.AddAttribute(4, "class", "form-check-input");
            builder.AddAttribute(5, "id", "chk_personal");
            // Together with the binder below and SetUpdatesAttributeName, this does by hand what
            // binding a checkbox's checked value does, keeping the DOM state and model.Personal in
            // step.
            builder.AddAttribute(6, "checked", BindConverter.FormatValue(model.Personal));
            // The binder converts the change event's value to bool and stores it in
            // model.Personal.
            builder.AddAttribute(7, "onchange", EventCallback.Factory.CreateBinder(this, (bool value) => model.Personal = value, model.Personal));
            builder.SetUpdatesAttributeName("checked");
            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildUserOptions(RenderTreeBuilder builder)
        {
            // The placeholder always comes first, with value "0", ahead of any loaded users.
            builder.AddMarkupContent(0, "<option value=\"0\">Select User</option>");
            foreach (UserModel user in UserList)
            {
                // Each user becomes one option whose value is the user's Id and whose text is
                // first name, a space, then last name.
                builder.OpenElement(1, "option");
                builder.AddAttribute(2, "value", user.Id);
                builder.AddContent(3, user.FirstName);
                builder.AddContent(4, " ");
                builder.AddContent(5, user.LastName);
                builder.CloseElement();
            }
        }

        protected override async Task OnInitializedAsync()
        {
            // Runs once when the component initializes; the returned list replaces the empty one,
            // and the form re-renders with the options.
            UserList = await UserEndpoint.GetAllUsers();
        }

        private async Task CreateVehicle()
        {
            // Cleared before the call so only the outcome of this attempt is shown.
            errorMessage = "";
            successMessage = "";
            try
            {
                bool result = await VehicleEndpoint.CreateVehicle(model);
                if (result)
                {
                    successMessage = "Your new vehicle was created.";
                    // On success the page leaves for the vehicle list; false means no forced full
                    // page reload.
                    NavManager.NavigateTo("/vehiclelist", false);
                }
                else
                {
                    // A false result means the endpoint did not create the vehicle; the text names
                    // duplicate VIN, license or unit number as possible causes.
                    errorMessage = "Your vehicle was not created. Please try again. You may already have a vehicle with that VIN, license plate or unit number.";
                }
            }
            catch (Exception ex)
            {
                // Any exception from the call is shown as the error alert's text instead of
                // escaping the handler.
                errorMessage = ex.Message;
            }
        }
    }
}
