/*
 * A Blazor page, open only to users in the Lead role, that edits one crew-list record: it fetches
 * the record by the numeric Id route value and shows the member's full name plus an editable pro
 * rate. The save button validates the form, sends the whole model to the crew list endpoint and,
 * on success, navigates to the addcrew page for userId. On failure it sets an error message shown
 * above the form. The markup is built by hand in BuildRenderTree. The first render happens while
 * the fetch is still pending, so it shows an empty model and a blank name until OnInitializedAsync
 * finishes and the page renders again.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JalvoDor.Pages.Timesheets
{

    /// <summary>
    /// Id picks the crew-list record to edit and must parse as an int. userId is only used to build
    /// the return address after a successful save.
    /// </summary>
    [Authorize(Roles = "Lead")]
    [Route("/editcrewmember/{Id}/{userId}")]
    public class EditCrewMember : ComponentBase
    {
        [Parameter]
        public string? Id { get; set; }
        [Parameter]
        public string? userId { get; set; }

        [Inject]
        private NavigationManager NavManager { get; set; }


        [Inject]
        private IUserEndpoint UserEndpoint { get; set; }
        [Inject]
        private ICrewListEndpoint CrewListEndpoint { get; set; }

        public UserModel CrewLead = new UserModel();
        public UserModel crewMember = new UserModel();
        List<CrewMemberModel> CrewMembers = new List<CrewMemberModel>();
        /// <summary>
        /// Stays empty until initialization reads the loaded record's first and last names, and
        /// stays empty if loading fails.
        /// </summary>
        string crewmembername = "";
        /// <summary>
        /// Replaced as a whole by the fetched record, so the EditForm is handed a different Model
        /// instance after loading.
        /// </summary>
        public CrewMemberModel model= new CrewMemberModel();
        /// <summary>
        /// Set only by SaveCrewMember; a null, empty or whitespace value hides the danger alert.
        /// </summary>
        private string? errorMessage;
        private string? infoMessage;

        /// <summary>
        /// Sequence numbers are fixed literals, so the diff can match frames across renders. Each
        /// alert block keeps its own numbers, so a hidden alert does not shift the frames after it.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h3>Edit Crew Member</h3>");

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
                builder.AddMarkupContent(9, " - click save when you are done!\r\n    ");
                builder.CloseElement();
            }

            builder.OpenComponent<EditForm>(10);
            builder.AddAttribute(11, "Model", model);
            // The form passes its EditContext in as context, and the save button later uses it to
            // run validation.
            builder.AddAttribute(12, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
            {
                formBuilder.OpenComponent<DataAnnotationsValidator>(13);
                formBuilder.CloseComponent();

                // crew member name
                formBuilder.OpenElement(14, "div");
                formBuilder.AddAttribute(15, "class", "row");
                formBuilder.OpenElement(16, "div");
                formBuilder.AddAttribute(17, "class", "col");
                formBuilder.OpenElement(18, "div");
                formBuilder.AddAttribute(19, "class", "form-group row mt-3 mb-3");
                formBuilder.OpenElement(20, "div");
                formBuilder.AddAttribute(21, "class", "col-md-5");
                formBuilder.OpenElement(22, "h5");
                formBuilder.AddContent(23, crewmembername);
                formBuilder.CloseElement();
                formBuilder.CloseElement();
                formBuilder.CloseElement();
                formBuilder.CloseElement();
                formBuilder.CloseElement();

                // pro rate
                formBuilder.OpenElement(24, "div");
                formBuilder.AddAttribute(25, "class", "row");
                formBuilder.OpenElement(26, "div");
                formBuilder.AddAttribute(27, "class", "col");
                formBuilder.OpenElement(28, "div");
                formBuilder.AddAttribute(29, "class", "form-group row mb-3");
                formBuilder.AddMarkupContent(30, "<label for=\"prorate\" class=\"col-md-2 col-form-label\">Pro Rate</label>");
                formBuilder.OpenElement(31, "div");
                formBuilder.AddAttribute(32, "class", "col-md-5");
                // Value, ValueChanged and ValueExpression together are what @bind-Value would
                // generate. The expression tells the form which field is bound, so the
                // ValidationMessage below can show errors for ProRate.
                formBuilder.OpenComponent<InputNumber<decimal>>(33);
                formBuilder.AddAttribute(34, "id", "prorate");
                formBuilder.AddAttribute(35, "class", "form-control");
                formBuilder.AddAttribute(36, "Value", model.ProRate);
                formBuilder.AddAttribute(37, "ValueChanged", EventCallback.Factory.Create<decimal>(this, (decimal value) => model.ProRate = value));
                formBuilder.AddAttribute(38, "ValueExpression", (System.Linq.Expressions.Expression<Func<decimal>>)(() => model.ProRate));
                formBuilder.CloseComponent();
                formBuilder.OpenComponent<ValidationMessage<decimal>>(39);
                formBuilder.AddAttribute(40, "For", (System.Linq.Expressions.Expression<Func<decimal>>)(() => model.ProRate));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();
                formBuilder.CloseElement();
                formBuilder.CloseElement();
                formBuilder.CloseElement();

                // save button
                formBuilder.OpenElement(41, "div");
                formBuilder.AddAttribute(42, "class", "row mt-5");
                formBuilder.OpenElement(43, "div");
                formBuilder.AddAttribute(44, "class", "col-md-12 text-right");
                formBuilder.OpenElement(45, "button");
                formBuilder.AddAttribute(46, "id", "btn_savecrewmember");
                formBuilder.AddAttribute(47, "type", "submit");
                formBuilder.AddAttribute(48, "class", "btn btn-primary");
                // SaveCrewMember runs only when Validate succeeds, so a data-annotation error on
                // ProRate blocks the API call and appears beside the input.
                formBuilder.AddAttribute(49, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { if (context.Validate()) await SaveCrewMember(); }));
                formBuilder.AddContent(50, "Save");
                formBuilder.CloseElement();
                formBuilder.CloseElement();
                formBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // int.Parse throws on a null or non-numeric Id. A null result would make the next
                // line throw. Both cases land in the catch, which only writes to the console and
                // shows nothing to the user.
                model = (await CrewListEndpoint.GetById(int.Parse(Id)))!;
                // For example, FirstName "Ana" and LastName "Ruiz" give "Ana Ruiz".
                crewmembername = model.crewMember.FirstName + " " + model.crewMember.LastName;
                
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.Message);
            }



        }

        /// <summary>
        /// Sends the whole model, including the edited ProRate, and treats a false result as
        /// failure. Exceptions from the endpoint are not caught here.
        /// </summary>
        private async Task SaveCrewMember()
        {
            // Clears any earlier failure text so a retry does not keep showing the old alert.
            errorMessage = "";
            bool result = await CrewListEndpoint.EditCrewMember(model);
            if (result)
            {
                
                // With userId "42" this goes to "/addcrew/42".
                NavManager.NavigateTo("/addcrew/" + userId);
            }
            else
            {
                //something went wrong, show an error :/
                errorMessage = "Your crew member was not updated. Please try again. You may already have a crew member with that Id";
                
            }

        }


    }
}
