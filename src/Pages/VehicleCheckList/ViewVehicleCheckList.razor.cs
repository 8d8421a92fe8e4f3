/*
 * Loads one vehicle checklist, shows it as an editable Blazor form and saves its corrective
 * actions. OnInitializedAsync fetches the checklist, then the vehicle and user lists that fill the
 * dropdowns. BuildRenderTree draws the page through small helpers; each helper takes a starting
 * sequence number and adds fixed offsets. Choosing a "no" result on an item runs
 * ShowCorrectiveAction, which attaches a new corrective action whose fields are bound straight
 * into the model. Save checks every corrective action before it sends the model and goes back
 * through ReturnUrl, which keeps navigation inside the app's base address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JalvoDor.Pages.VehicleCheckList
{
    /// <summary>
    /// The last segment is a catch-all, so Status can hold several path segments, and they are
    /// passed on unchanged into the rebuilt return path.
    /// </summary>
    [Route("/viewvehiclechecklist/{Id}/{returnString}/{*status}")]
    public class ViewVehicleCheckList : ComponentBase
    {

        [Inject]
        private IVehicleEndpoint VehicleEndpoint { get; set; }
        [Inject]
        private IUserEndpoint UserEndpoint { get; set; }
        [Inject]
        private IVehicleCheckListEndpoint VehicleCheckListEndPoint { get; set; }
        /// <summary>
        /// Starts true but is set to false as soon as initialisation begins. While it is false,
        /// BuildRenderTree shows only the header and a spinner.
        /// </summary>
        public bool loaded = true;
        private CheckListModel CheckList = new CheckListModel();
        public List<ChecklistCorrectiveAction> CorrectiveActions = new List<ChecklistCorrectiveAction>();
        public VehicleCheckListModel model = new VehicleCheckListModel();
        public List<UserModel> operators = new List<UserModel>();
        private List<VehicleModel> Vehicles = new List<VehicleModel>();
        private string errorMessage = "";
        private string successMessage = "";
        /// <summary>
        /// Default priority for corrective actions created by ShowCorrectiveAction. It is read when
        /// each radio button renders; "1" matches the "Low" option value in RenderCorrectiveAction.
        /// </summary>
        public string priority = "1";
        [Inject]
        private NavigationManager NavManager { get; set; }
        [Parameter]
        public string Id { get; set; }
        [Parameter]
        public string ReturnString { get; set; }
        [Parameter]
        public string Status { get; set; }
        /// <summary>
        /// The meaning of Id depends on ReturnString. For "listvehicleinspectionsbyvehicle" it is a
        /// checklist id; for anything else it is passed to the by-vehicle lookup. A non-numeric Id
        /// makes int.Parse throw, which the catch below handles.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            loaded = false;
            try
            {
                if (ReturnString == "listvehicleinspectionsbyvehicle")
                {
                    model = await VehicleCheckListEndPoint.GetVehicleCheckListById(int.Parse(Id));
                    
                    // Rebuilds the back link from the loaded checklist's vehicle. For example,
                    // vehicle 12 with Status "open" gives
                    // "listvehicleinspectionsbyvehicle/12/open".
                    ReturnString = "listvehicleinspectionsbyvehicle/" + model.Vehicle.Id.ToString() + "/" + Status;
                }
                else
                {
                    model = await VehicleCheckListEndPoint.GetVehicleCheckListByVehicleId(int.Parse(Id));
                }


                // Vehicles and users are fetched one after another, after the checklist. They only
                // fill the vehicle, operator and assignee dropdowns.
                Vehicles = await VehicleEndpoint.GetAll();

                operators = await UserEndpoint.GetAllUsers();

                loaded = true;

            
            }
            catch (Exception ex)
            {
                // Failures are only written to the console. loaded is still set to true, so the
                // form renders with whatever had loaded before the exception.
                Console.WriteLine(ex.Message);
                loaded = true;
            }
        }

        /// <summary>
        /// Finds the first completed item whose CheckListItem.Id matches and stores the chosen
        /// result. A "no" always replaces any existing corrective action with a fresh one, so text
        /// typed earlier is lost. Any other value removes the action.
        /// </summary>
        private async Task ShowCorrectiveAction(ChangeEventArgs e, int checklistItemId, string priority, string value)
        {
            CompletedCheckListItemModel item = model.ChecklistItems.Where(x => x.CheckListItem.Id == checklistItemId).FirstOrDefault();
            if(item is not null)
            {
                item.Result = value;
            }
            if(value == "no")
            {
                
                // New actions start due today, uncompleted, with the priority captured when the
                // radio button rendered.
                item.CorrectiveAction = new ChecklistCorrectiveAction { CompletedChecklistItemId = checklistItemId, DateCompleted = null, DueDate = DateTime.Today, Priority = priority };
            }
            else
            {
                item.CorrectiveAction = null;
            }
        }

        /// <summary>
        /// Each rule is checked in turn, and the method returns at the first one that fails, so
        /// only one message shows at a time. Only a null field counts as missing; an empty string
        /// passes these checks.
        /// </summary>
        private async Task Save()
        {
            
            errorMessage = "";
           
            if(model.ChecklistItems.Any(x=>x.CorrectiveAction !=null && x.CorrectiveAction.ProblemDescription == null))          
            {

                errorMessage = "Please fill out a problem description.";
                return;
            }
            
            if (model.ChecklistItems.Any(x => x.CorrectiveAction != null && x.CorrectiveAction.ActionDescription == null))
            {

                errorMessage = "Please fill out an action description.";
                return;
            }
            if (model.ChecklistItems.Any(x => x.CorrectiveAction != null && x.CorrectiveAction.Priority == null))
            {

                errorMessage = "Please select a priority.";
                return;
            }
            if (model.ChecklistItems.Any(x => x.CorrectiveAction != null && x.CorrectiveAction.DueDate ==null))
            {

                errorMessage = "Please select a due date.";
                return;
            }
            if (model.ChecklistItems.Any(x => x.CorrectiveAction != null && x.CorrectiveAction.ActionTakenByUserId == null))
            {

                errorMessage = "Please assign the action to someone.";
                return;
            }
            
                // On a true result the page goes back to ReturnUrl. On false it stays and shows a
                // retry message.
                bool noChecklist = await VehicleCheckListEndPoint.EditCorrectiveActions(model);

                if (noChecklist)
                {
                    // forceLoad is false, so this is client-side navigation without reloading the
                    // app.
                    NavManager.NavigateTo(ReturnUrl(), false);

                }
                else
                {
                    errorMessage = "Your corrective actions were not updated. Please try again.";
                }
        }

        /// <summary>
        /// Sequence numbers are fixed literals. Helpers use a block starting at the number they are
        /// given: RenderAlert uses four slots, so the alerts at 8 and 12 cover 8–11 and 12–15 and
        /// do not overlap the EditForm at 16.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "h3");
            builder.AddAttribute(1, "class", "mb-5 mt-2");
            builder.OpenElement(2, "a");
            builder.AddAttribute(3, "href", ReturnUrl());
            builder.AddMarkupContent(4, "<i class=\"bi bi-arrow-left-circle-fill\"></i>");
            builder.CloseElement();
            builder.AddMarkupContent(5, "\r\n    Vehicle Check List\r\n");
            builder.CloseElement();
            builder.AddMarkupContent(6, "<hr>");

            if (!loaded)
            {
                builder.AddMarkupContent(7, "<div class=\"spinner-grow text-dark\" role=\"status\"><span class=\"sr-only\"></span></div>");
                return;
            }

            RenderAlert(builder, 8, "alert alert-danger", errorMessage);
            RenderAlert(builder, 12, "alert alert-success", successMessage);

            builder.OpenComponent<EditForm>(16);
            builder.AddAttribute(17, "Model", model);
            // The EditContext argument is ignored. RenderFormContent is returned as the form's
            // child content, and EditForm supplies the context for the validators and inputs.
            builder.AddAttribute(18, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders the header fields, the computed kms left, comments, each checklist item, a
        /// second error alert and the Save button. OpenFormRow leaves a row div and a column div
        /// open. Rows with a select close three elements (select, column, row), and rows with an
        /// input component close two.
        /// </summary>
        private void RenderFormContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(19);
            builder.CloseComponent();

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "row");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "col");

            OpenFormRow(builder, 24, "form-group row mb-3", "vehicle", "Vehicle", "col-md-3");
            // CreateBinder turns the selected option's text back into an int for model.Vehicle.Id.
            OpenBoundSelect(builder, 28, "vehicle", "Default select", BindConverter.FormatValue(model.Vehicle.Id),
                EventCallback.Factory.CreateBinder(this, (int value) => model.Vehicle.Id = value, model.Vehicle.Id));
            // Placeholder option with value 0 for a checklist whose vehicle id matches no listed
            // vehicle.
            builder.OpenElement(34, "option");
            builder.AddAttribute(35, "value", "0");
            builder.AddContent(36, "Please Select a Vehicle");
            builder.CloseElement();
            // Sorted by unit number on every render. Each option's text is the unit number, a
            // space, then the licence.
            foreach (VehicleModel vehicle in Vehicles.OrderBy(x => x.UnitNumber).ToList())
            {
                builder.OpenElement(37, "option");
                builder.AddAttribute(38, "value", vehicle.Id);
                builder.AddContent(39, vehicle.UnitNumber);
                builder.AddContent(40, " ");
                builder.AddContent(41, vehicle.License);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Operator options come from the same user list as the corrective-action assignee.
            OpenFormRow(builder, 44, "form-group row mb-3", "operator", "Operator", "col-md-4");
            OpenBoundSelect(builder, 48, "operator", "Default select", BindConverter.FormatValue(model.OperatorId),
                EventCallback.Factory.CreateBinder(this, (string value) => model.OperatorId = value, model.OperatorId));
            RenderUserOptions(builder, 54);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            OpenFormRow(builder, 60, "form-group row mb-3", "date", "Date", "col-md-2");
            RenderBoundInput<InputDate<DateTime>, DateTime>(builder, 64, "date", model.InspectionDate, value => model.InspectionDate = value, () => model.InspectionDate);
            RenderValidationMessage(builder, 70, () => model.InspectionDate);
            builder.CloseElement();
            builder.CloseElement();

            OpenFormRow(builder, 72, "form-group row mb-3", "kms", "Kms", "col-md-2");
            RenderBoundInput<InputNumber<int>, int>(builder, 76, "kms", model.Kms, value => model.Kms = value, () => model.Kms);
            RenderValidationMessage(builder, 82, () => model.Kms);
            builder.CloseElement();
            builder.CloseElement();

            OpenFormRow(builder, 84, "form-group row mb-3", "kmsservice", "Next Service Kms", "col-md-2");
            RenderBoundInput<InputNumber<int>, int>(builder, 88, "kmsservice", model.NextServiceKms, value => model.NextServiceKms = value, () => model.NextServiceKms);
            RenderValidationMessage(builder, 94, () => model.NextServiceKms);
            builder.CloseElement();
            builder.CloseElement();

            // This row has no mb-3 class and shows a read-only value instead of an input.
            OpenFormRow(builder, 96, "form-group row", "kmsleft", "Kms to next Service", "col-md-2");
            builder.OpenElement(100, "label");
            builder.AddAttribute(101, "class", "form-control-plaintext text-muted");
            // Recomputed on every render. For example, next service 15000 and kms 12000 show 3000;
            // the value goes negative once the service is overdue.
            builder.AddContent(102, model.NextServiceKms - model.Kms);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            OpenFormRow(builder, 104, "form-group row mb-3", "comments", "Comments", "col");
            RenderBoundInput<InputText, string>(builder, 108, "comments", model.Comments, value => model.Comments = value, () => model.Comments);
            RenderValidationMessage(builder, 114, () => model.Comments);
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(116, "<hr>");

            // Items are skipped when the list is null.
            if (model.ChecklistItems != null)
            {
                foreach (CompletedCheckListItemModel item in model.ChecklistItems)
                {
                    RenderChecklistItem(builder, item);
                }
            }

            // Closes the column and row divs opened at sequences 20 and 22.
            builder.CloseElement();
            builder.CloseElement();

            // The same error message also appears near the Save button, so it is visible without
            // scrolling back to the top.
            RenderAlert(builder, 292, "alert alert-danger", errorMessage);

            builder.OpenElement(296, "div");
            builder.AddAttribute(297, "class", "row");
            builder.OpenElement(298, "div");
            builder.AddAttribute(299, "class", " col-md-12 text-right mb-5");
            builder.OpenElement(300, "button");
            builder.AddAttribute(301, "id", "btn_savevehiclechecklist");
            // Save runs from the button's click handler, not from an EditForm submit callback.
            builder.AddAttribute(302, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
            builder.AddAttribute(303, "type", "submit");
            builder.AddAttribute(304, "class", "btn btn-primary");
            builder.AddContent(305, "Save");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders a label and up to three result buttons, chosen by the item's RequiresYes,
        /// RequiresNo and RequiresNA flags. Their base sequences 125, 140 and 155 each leave room
        /// for the twelve slots RenderResultOption uses. A corrective-action block follows when the
        /// item has one.
        /// </summary>
        private void RenderChecklistItem(RenderTreeBuilder builder, CompletedCheckListItemModel item)
        {
            int checkListItemId = item.CheckListItem.Id;

            builder.OpenElement(117, "div");
            builder.AddAttribute(118, "class", "form-group row mb-3");
            builder.OpenElement(119, "label");
            builder.AddAttribute(120, "for", item.Id);
            builder.AddAttribute(121, "class", "col-md-3 col-form-label");
            builder.AddContent(122, item.CheckListItem.Description);
            builder.CloseElement();
            builder.OpenElement(123, "div");
            builder.AddAttribute(124, "class", "col-md-9");
            // A button shows as checked when item.Result equals its value: "yes", "no" or "n/a".
            if (item.CheckListItem.RequiresYes)
            {
                RenderResultOption(builder, 125, item, checkListItemId, "option1", item.Result == "yes", "yes",
                    "btn btn-outline-success  me-2", "<i class=\"bi bi-check-lg me-1\"></i>Ok");
            }
            if (item.CheckListItem.RequiresNo)
            {
                RenderResultOption(builder, 140, item, checkListItemId, "option2", item.Result == "no", "no",
                    "btn btn-outline-danger  me-2", "<i class=\"bi bi-x-lg me-1\"></i>Fail");
            }
            if (item.CheckListItem.RequiresNA)
            {
                RenderResultOption(builder, 155, item, checkListItemId, "option3", item.Result == "n/a", "n/a",
                    "btn btn-outline-secondary  me-2", "N/A");
            }
            builder.CloseElement();
            builder.CloseElement();

            ChecklistCorrectiveAction action = item.CorrectiveAction;
            if (action != null)
            {
                RenderCorrectiveAction(builder, action);
            }
        }

        /// <summary>
        /// Renders a radio input styled as a button plus its label. All of an item's radios share
        /// the name "options+" and the item id, so only one can be selected per item. The id pairs
        /// optionName with the item id, for example "option2+7", and the label's for attribute
        /// points to it.
        /// </summary>
        private void RenderResultOption(RenderTreeBuilder builder, int sequence, CompletedCheckListItemModel item, int checkListItemId,
            string optionName, bool isChecked, string value, string labelClass, string labelMarkup)
        {
            string inputId = optionName + "+" + item.Id.ToString();

            builder.OpenElement(sequence, "input");
            builder.AddAttribute(sequence + 1, "type", "radio");
            builder.AddAttribute(sequence + 2, "class", "btn-check");
            builder.AddAttribute(sequence + 3, "name", "options+" + item.Id.ToString());
            builder.AddAttribute(sequence + 4, "id", inputId);
            builder.AddAttribute(sequence + 5, "autocomplete", "off");
            builder.AddAttribute(sequence + 6, "checked", isChecked);
            // The lambda captures the item id, the option value and the current priority field,
            // and passes them to ShowCorrectiveAction when the choice changes.
            builder.AddAttribute(sequence + 7, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, args => ShowCorrectiveAction(args, checkListItemId, priority, value)));
            builder.CloseElement();

            builder.OpenElement(sequence + 8, "label");
            builder.AddAttribute(sequence + 9, "class", labelClass);
            builder.AddAttribute(sequence + 10, "for", inputId);
            builder.AddMarkupContent(sequence + 11, labelMarkup);
            builder.CloseElement();
        }

        /// <summary>
        /// Every input here is bound directly to the action object held inside the model's item, so
        /// edits go into the model that Save validates and sends.
        /// </summary>
        private void RenderCorrectiveAction(RenderTreeBuilder builder, ChecklistCorrectiveAction action)
        {
            builder.OpenElement(170, "div");
            builder.AddAttribute(171, "class", "form-group row mb-5");

            builder.OpenElement(172, "div");
            builder.AddAttribute(173, "class", "col-md-5 form-floating");
            RenderBoundInput<InputText, string>(builder, 174, "problem", action.ProblemDescription, value => action.ProblemDescription = value, () => action.ProblemDescription);
            builder.AddMarkupContent(180, "<label for=\"problem\">Problem</label>");
            RenderValidationMessage(builder, 181, () => action.ProblemDescription);
            builder.CloseElement();

            builder.OpenElement(183, "div");
            builder.AddAttribute(184, "class", "col-md-5 form-floating");
            RenderBoundInput<InputText, string>(builder, 185, "action", action.ActionDescription, value => action.ActionDescription = value, () => action.ActionDescription);
            builder.AddMarkupContent(191, "<label for=\"action\">Action</label>");
            RenderValidationMessage(builder, 192, () => action.ActionDescription);
            builder.CloseElement();

            builder.OpenElement(194, "div");
            builder.AddAttribute(195, "class", "form-floating col-md-5");
            OpenBoundSelect(builder, 196, "priority", "Priority", BindConverter.FormatValue(action.Priority),
                EventCallback.Factory.CreateBinder(this, (string value) => action.Priority = value, action.Priority));
            // Option values "1" to "3" are the strings stored in Priority. The default "1" selects
            // Low.
            builder.OpenElement(202, "option");
            builder.AddAttribute(203, "value", "1");
            builder.AddContent(204, "Low");
            builder.CloseElement();
            builder.OpenElement(205, "option");
            builder.AddAttribute(206, "value", "2");
            builder.AddContent(207, "Medium");
            builder.CloseElement();
            builder.OpenElement(208, "option");
            builder.AddAttribute(209, "value", "3");
            builder.AddContent(210, "High");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(211, "<label for=\"priority\">Priority</label>");
            builder.CloseElement();

            builder.OpenElement(212, "div");
            builder.AddAttribute(213, "class", "form-floating col-md-5");
            OpenBoundSelect(builder, 214, "actiontakenby", "Action assigned to", BindConverter.FormatValue(action.ActionTakenByUserId),
                EventCallback.Factory.CreateBinder(this, (string value) => action.ActionTakenByUserId = value, action.ActionTakenByUserId));
            // Blank option marked selected, with value "0", shown ahead of the user list.
            builder.OpenElement(220, "option");
            builder.AddAttribute(221, "selected", true);
            builder.AddAttribute(222, "value", "0");
            builder.CloseElement();
            RenderUserOptions(builder, 223);
            builder.CloseElement();
            builder.AddMarkupContent(229, "<label for=\"actiontakenby\">Action taken by</label>");
            builder.CloseElement();

            builder.OpenElement(230, "div");
            builder.AddAttribute(231, "class", "col-md-5 form-floating");
            // Both dates are nullable so they can be left empty. Save requires DueDate but not
            // DateCompleted.
            RenderBoundInput<InputDate<DateTime?>, DateTime?>(builder, 232, "dueDate", action.DueDate, value => action.DueDate = value, () => action.DueDate);
            builder.AddMarkupContent(238, "<label for=\"dueDate\">Due Date</label>");
            RenderValidationMessage(builder, 239, () => action.DueDate);
            builder.CloseElement();

            builder.OpenElement(241, "div");
            builder.AddAttribute(242, "class", "col-md-5 form-floating");
            RenderBoundInput<InputDate<DateTime?>, DateTime?>(builder, 243, "dateCompleted", action.DateCompleted, value => action.DateCompleted = value, () => action.DateCompleted);
            builder.AddMarkupContent(249, "<label for=\"dateCompleted\">Date Completed</label>");
            RenderValidationMessage(builder, 250, () => action.DateCompleted);
            builder.CloseElement();

            builder.CloseElement();
            builder.AddMarkupContent(252, "<hr>");
        }

        /// <summary>
        /// Writes one option per user with the same sequence numbers in each loop pass. The value
        /// is the user id and the text is first name, space, last name.
        /// </summary>
        private void RenderUserOptions(RenderTreeBuilder builder, int sequence)
        {
            foreach (UserModel user in operators)
            {
                builder.OpenElement(sequence, "option");
                builder.AddAttribute(sequence + 1, "value", user.Id);
                builder.AddContent(sequence + 2, user.FirstName);
                builder.AddContent(sequence + 3, " ");
                builder.AddContent(sequence + 4, user.LastName);
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Opens a row div, writes its label, and opens the column div, then leaves both open for
        /// the caller to fill and close. It uses five slots from sequence.
        /// </summary>
        private static void OpenFormRow(RenderTreeBuilder builder, int sequence, string rowClass, string inputId, string labelText, string columnClass)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", rowClass);
            builder.AddMarkupContent(sequence + 2, "<label for=\"" + inputId + "\" class=\"col-md-2 col-form-label\">" + labelText + "</label>");
            builder.OpenElement(sequence + 3, "div");
            builder.AddAttribute(sequence + 4, "class", columnClass);
        }

        /// <summary>
        /// Leaves the select open so the caller can add options and then close it; it uses six
        /// slots. SetUpdatesAttributeName("value") marks the onchange handler as updating value, so
        /// the renderer keeps the DOM value in step.
        /// </summary>
        private static void OpenBoundSelect(RenderTreeBuilder builder, int sequence, string id, string ariaLabel, string value, EventCallback<ChangeEventArgs> onChange)
        {
            builder.OpenElement(sequence, "select");
            builder.AddAttribute(sequence + 1, "class", "form-select");
            builder.AddAttribute(sequence + 2, "id", id);
            builder.AddAttribute(sequence + 3, "aria-label", ariaLabel);
            builder.AddAttribute(sequence + 4, "value", value);
            builder.AddAttribute(sequence + 5, "onchange", onChange);
            builder.SetUpdatesAttributeName("value");
        }

        private void RenderBoundInput<TInput, TValue>(RenderTreeBuilder builder, int sequence, string id, TValue value, Action<TValue> setValue, Expression<Func<TValue>> valueExpression)
            where TInput : InputBase<TValue>
        {
            builder.OpenComponent<TInput>(sequence);
            builder.AddAttribute(sequence + 1, "id", id);
            builder.AddAttribute(sequence + 2, "class", "form-control");
            builder.AddAttribute(sequence + 3, "Value", value);
            builder.AddAttribute(sequence + 4, "ValueChanged", EventCallback.Factory.Create<TValue>(this, setValue));
            builder.AddAttribute(sequence + 5, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Shows validation messages for the field named by the expression. It uses two slots.
        /// </summary>
        private static void RenderValidationMessage<TValue>(RenderTreeBuilder builder, int sequence, Expression<Func<TValue>> valueExpression)
        {
            builder.OpenComponent<ValidationMessage<TValue>>(sequence);
            builder.AddAttribute(sequence + 1, "For", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Resolves ReturnString against the app's base address, and treats null as the base
        /// itself. A relative path such as the one rebuilt in OnInitializedAsync resolves under the
        /// base and is returned. Any result outside the base address falls back to the base
        /// address.
        /// </summary>
        private string ReturnUrl()
        {
            Uri target = NavManager.ToAbsoluteUri(ReturnString ?? string.Empty);
            return target.AbsoluteUri.StartsWith(NavManager.BaseUri, StringComparison.OrdinalIgnoreCase)
                ? target.AbsoluteUri
                : NavManager.BaseUri;
        }

        /// <summary>
        /// Renders nothing for a null, empty or whitespace message. Otherwise it renders a div with
        /// role "alert" using four slots from sequence.
        /// </summary>
        private static void RenderAlert(RenderTreeBuilder builder, int sequence, string cssClass, string message)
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

    }
}
