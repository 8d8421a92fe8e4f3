/*
 * Form for adding one worksite under the worksite type given by the route Id, open to the Lead and
 * Admin roles. OnInitializedAsync loads that type, the client list and all types, then presets the
 * model's type and client from the route's type. BuildRenderTree wraps BuildFormContent in an
 * EditForm over the shared model field. The inputs write straight into that model; Ha passes
 * through UpdateRemainingHa, and the type select also resets the client. On valid submit,
 * CreateBlock sends the model to the block endpoint and returns to the type's edit page on
 * success, or shows an alert otherwise.
 */
using System.Linq.Expressions;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Services;

namespace JalvoDor.Pages.Blocks
{
    [Authorize(Roles = "Lead, Admin")]
    [Route("/newblock/{Id}")]

    public class NewBlock : ComponentBase
    {
        #region DataAccess
        [Parameter]
        public string Id { get; set; }

        [Inject]
        private MessageService MessageService { get; set; }

        [Inject]
        private NavigationManager NavManager { get; set; }

        [Inject]
        private IBlockTypeEndpoint BlockTypeEndpoint { get; set; }

        [Inject]
        private IClientEndpoint ClientEndpoint { get; set; }

        [Inject]
        private IBlockEndpoint BlockEndpoint { get; set; }
        #endregion

        #region Fields
        /// <summary>
        /// The single object edited by every input and sent by CreateBlock; a ClientId of 0 means
        /// no client has been set.
        /// </summary>
        BlockModel model = new BlockModel();

        /// <summary>
        /// Used only during setup, to supply the client of the route's type.
        /// </summary>
        BlockTypeModel blockType = new BlockTypeModel();
        public List<ClientModel> ClientList = new List<ClientModel>();
        /// <summary>
        /// Feeds the options of the type select and the client lookup when the selection changes.
        /// It stays empty until setup finishes, so the first render shows no options.
        /// </summary>
        public List<BlockTypeModel> BlockTypes = new List<BlockTypeModel>();
        /// <summary>
        /// errorMessage and successMessage are rendered as alerts above the form when not blank and
        /// are cleared at the start of each submit.
        /// </summary>
        private string errorMessage;
        private string successMessage;
        #endregion
        #region Layout
        /// <summary>
        /// The alerts take sequences 1 to 8 and the form 9 to 12; BuildFormContent continues from
        /// 13 onward.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h3>Add New Worksite</h3>");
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
            builder.OpenComponent<EditForm>(9);
            // The form validates this model through the DataAnnotationsValidator placed inside it,
            // and CreateBlock runs only when that validation passes.
            builder.AddAttribute(10, "Model", model);
            // Creating the callback with this as receiver makes the component re-render once
            // CreateBlock completes, which is how the alerts appear after a submit.
            builder.AddAttribute(11, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, CreateBlock));
            // The EditContext argument is ignored; the content reads the component's model field
            // directly.
            builder.AddAttribute(12, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder => BuildFormContent(formBuilder)));
            builder.CloseComponent();
        }

        private void BuildFormContent(RenderTreeBuilder builder)
        {
            // Without this validator, no data annotation rules would be checked and the
            // ValidationMessage components below would stay empty.
            builder.OpenComponent<DataAnnotationsValidator>(13);
            builder.CloseComponent();
            builder.AddMarkupContent(14, "\r\n   \r\n        ");

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "form-group row mb-3");
            builder.AddMarkupContent(17, "<label for=\"blocktype\" class=\"col-md-2 col-form-label\">Worksite Type</label>\r\n            ");
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "col-md-5");
            builder.OpenElement(20, "select");
            builder.AddAttribute(21, "class", "form-select");
            builder.AddAttribute(22, "id", "blocktype");
            builder.AddAttribute(23, "aria-label", "BlockType");
            // Binding uses a raw select with a manual binder instead of an input component. The
            // selected option therefore drives BlockTypeId directly, and ClientId follows the
            // client of the selected type.
            builder.AddAttribute(24, "value", BindConverter.FormatValue(model.BlockTypeId));
            builder.AddAttribute(25, "onchange", EventCallback.Factory.CreateBinder(this, (int value) => { model.BlockTypeId = value; model.ClientId = BlockTypes.FirstOrDefault(b => b.Id == value)?.ClientId ?? model.ClientId; }, model.BlockTypeId));
            // Names value as the attribute the onchange binder updates, so the select's shown
            // value stays in step with model.BlockTypeId.
            builder.SetUpdatesAttributeName("value");
            // Each option reuses sequences 26 to 28, the usual pattern inside a loop, and carries
            // the type's Id as its value so the binder above can parse it as an int.
            foreach (BlockTypeModel b in BlockTypes)
            {
                builder.OpenElement(26, "option");
                builder.AddAttribute(27, "value", b.Id);
                builder.AddContent(28, b.Name);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(29, "\r\n        ");

            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "form-group row mb-3");
            builder.AddMarkupContent(32, "<label for=\"blockname\" class=\"col-md-2 col-form-label\">Worksite Name</label>\r\n            ");
            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "col-md-5");
            // Value, ValueChanged and ValueExpression are written out as a bind would generate
            // them; the expression lets validation messages attach to model.BlockName.
            builder.OpenComponent<InputText>(35);
            builder.AddAttribute(36, "id", "blockname");
            builder.AddAttribute(37, "class", "form-control");
            builder.AddAttribute(38, "Value", model.BlockName);
            builder.AddAttribute(39, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.BlockName = value));
            builder.AddAttribute(40, "ValueExpression", (Expression<Func<string>>)(() => model.BlockName));
            builder.CloseComponent();
            builder.AddMarkupContent(41, "\r\n                ");
            builder.OpenComponent<ValidationMessage<string>>(42);
            builder.AddAttribute(43, "For", (Expression<Func<string>>)(() => model.BlockName));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(44, "\r\n        ");

            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "form-group row mb-3");
            builder.AddMarkupContent(47, "<label for=\"blockha\" class=\"col-md-2 col-form-label\">Worksite Ha</label>\r\n            ");
            builder.OpenElement(48, "div");
            builder.AddAttribute(49, "class", "col-md-5");
            // Ha changes go through UpdateRemainingHa rather than a plain setter, so RemainingHa
            // follows each new Ha.
            builder.OpenComponent<InputNumber<decimal>>(50);
            builder.AddAttribute(51, "id", "blockha");
            builder.AddAttribute(52, "class", "form-control");
            builder.AddAttribute(53, "Value", model.BlockHa);
            builder.AddAttribute(54, "ValueExpression", (Expression<Func<decimal>>)(() => model.BlockHa));
            builder.AddAttribute(55, "ValueChanged", EventCallback.Factory.Create<decimal>(this, s => UpdateRemainingHa(s)));
            builder.CloseComponent();
            builder.AddMarkupContent(56, "\r\n                ");
            builder.OpenComponent<ValidationMessage<decimal>>(57);
            builder.AddAttribute(58, "For", (Expression<Func<decimal>>)(() => model.BlockHa));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(59, "\r\n        ");

            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", "form-group row mb-3");
            builder.AddMarkupContent(62, "<label for=\"blockprice\" class=\"col-md-2 col-form-label\">Worksite Price</label>\r\n            ");
            builder.OpenElement(63, "div");
            builder.AddAttribute(64, "class", "col-md-5");
            builder.OpenComponent<InputNumber<decimal>>(65);
            builder.AddAttribute(66, "id", "blockprice");
            builder.AddAttribute(67, "class", "form-control");
            builder.AddAttribute(68, "Value", model.BlockPrice);
            builder.AddAttribute(69, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => model.BlockPrice = value));
            builder.AddAttribute(70, "ValueExpression", (Expression<Func<decimal>>)(() => model.BlockPrice));
            builder.CloseComponent();
            builder.AddMarkupContent(71, "\r\n                ");
            builder.OpenComponent<ValidationMessage<decimal>>(72);
            builder.AddAttribute(73, "For", (Expression<Func<decimal>>)(() => model.BlockPrice));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(74, "\r\n        ");

            builder.OpenElement(75, "div");
            builder.AddAttribute(76, "class", "form-group row mb-3");
            builder.AddMarkupContent(77, "<label for=\"remainingha\" class=\"col-md-2 col-form-label\">Remaining Ha</label>\r\n            ");
            builder.OpenElement(78, "div");
            builder.AddAttribute(79, "class", "col-md-5");
            builder.OpenComponent<InputNumber<decimal>>(80);
            // Disabled, so the user never edits this field; it only displays the value copied from
            // Ha.
            builder.AddAttribute(81, "disabled", true);
            builder.AddAttribute(82, "id", "remainingha");
            builder.AddAttribute(83, "class", "form-control");
            builder.AddAttribute(84, "Value", model.RemainingHa);
            builder.AddAttribute(85, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => model.RemainingHa = value));
            builder.AddAttribute(86, "ValueExpression", (Expression<Func<decimal>>)(() => model.RemainingHa));
            builder.CloseComponent();
            builder.AddMarkupContent(87, "\r\n                ");
            builder.OpenComponent<ValidationMessage<decimal>>(88);
            builder.AddAttribute(89, "For", (Expression<Func<decimal>>)(() => model.RemainingHa));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(90, "\r\n                        \r\n        ");

            // Each checkbox call uses 13 sequence numbers from its start, so the next free number
            // is start plus 13. For example, 91 uses 91 to 103, the markup after it takes 104, and
            // the next checkbox starts at 105.
            AddCheckbox(builder, 91, "complete", "Complete", model.Complete, value => model.Complete = value);
            builder.AddMarkupContent(104, "\r\n\r\n        ");
            AddCheckbox(builder, 105, "map", "Map", model.Map, value => model.Map = value);
            builder.AddMarkupContent(118, "\r\n\r\n        ");
            AddCheckbox(builder, 119, "invoiced", "Invoiced", model.Invoiced, value => model.Invoiced = value);
            builder.AddMarkupContent(132, "\r\n            \r\n        ");
            AddCheckbox(builder, 133, "archived", "Archived", model.Archived, value => model.Archived = value);
            builder.AddMarkupContent(146, "\r\n\r\n    ");
            // A submit button, so clicking it runs the EditForm's validation and then
            // OnValidSubmit.
            builder.AddMarkupContent(147, "<div class=\"row\"><div class=\"col-md-12 text-right\"><button id=\"btn_saveblock\" type=\"submit\" class=\"btn btn-primary\">Save</button></div></div>");
        }

        /// <summary>
        /// Renders a labelled checkbox row bound to one bool of the model. value sets the initial
        /// checked attribute and is also the binder's current value, and setter receives the parsed
        /// state on each change.
        /// </summary>
        private void AddCheckbox(RenderTreeBuilder builder, int sequence, string id, string label, bool value, Action<bool> setter)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", "form-group row mt-3 mb-3");
            builder.AddMarkupContent(sequence + 2, $"<label for=\"{id}\" class=\"col-md-2 col-form-label\">{label}</label>\r\n            ");
            builder.OpenElement(sequence + 3, "div");
            builder.AddAttribute(sequence + 4, "class", "col-md-5");
            builder.OpenElement(sequence + 5, "div");
            builder.AddAttribute(sequence + 6, "class", "mb-3 mt-2 form-check");
            builder.OpenElement(sequence + 7, "input");
            builder.AddAttribute(sequence + 8, "type", "checkbox");
            builder.AddAttribute(sequence + 9, "class", "form-check-input");
            builder.AddAttribute(sequence + 10, "id", id);
            builder.AddAttribute(sequence + 11, "checked", BindConverter.FormatValue(value));
            builder.AddAttribute(sequence + 12, "onchange", EventCallback.Factory.CreateBinder(this, setter, value));
            // Names checked as the attribute the binder updates, so the rendered box follows the
            // model after every change.
            builder.SetUpdatesAttributeName("checked");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        #endregion
        #region Setup
        /// <summary>
        /// A failure, such as a non-numeric Id, is only logged to the console. The model then keeps
        /// a ClientId of 0, which CreateBlock turns away with "Select Client.".
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Clears messages left in the shared service by the previous page.
                MessageService.InfoMessage = $"";
                MessageService.ErrorMessage = $"";
                blockType = await BlockTypeEndpoint.GetBlockTypeById(int.Parse(Id));
                ClientList = await ClientEndpoint.GetAll();
                this.BlockTypes = await BlockTypeEndpoint.GetAll();
                model.BlockTypeId = int.Parse(Id);
                model.ClientId = blockType.ClientId;
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.Message);
            }
        }
        #endregion
        #region CreateBlock
        /// <summary>
        /// Both messages are reset first so an earlier result does not linger beside the new one.
        /// </summary>
        private async Task CreateBlock()
        {
            errorMessage = "";
            successMessage = "";
            try
            {
                // A ClientId of 0 stops the request before it reaches the endpoint, for example
                // when setup failed.
                if( model.ClientId == 0) { errorMessage = "Select Client."; }
                else {
                    // A false result is shown with a hint about duplicate names; no further reason
                    // is read from the endpoint.
                    bool result = await BlockEndpoint.CreateBlock(model);

                    if (result == true)
                    {
                        successMessage = "Your new Block was created.";
                        // Returns to the edit page of the model's current type, which differs from
                        // the route Id if the select was changed.
                        NavManager.NavigateTo("/editblocktypes/" + model.BlockTypeId.ToString(), false);

                    }
                    else
                    {
                        errorMessage = "Your worksite was not created. Please try again.You may already have a worksite with that name, worksite type and client.";
                    }
                }
            }
            catch (Exception ex)
            {

                // Any exception from the call is shown in the error alert instead of escaping the
                // submit handler.
                errorMessage = ex.Message;
            }
        }
        /// <summary>
        /// Keeps RemainingHa equal to BlockHa for a new worksite: typing 12.5 into Ha sets both to
        /// 12.5.
        /// </summary>
        private void UpdateRemainingHa(decimal e)
        {
            this.model.BlockHa = e;
            this.model.RemainingHa = e;
        }
        #endregion
    }
}
