/*
 * Edits one user, chosen by the route Id, on a page built by hand with RenderTreeBuilder rather
 * than Razor markup. OnInitializedAsync loads the user, the role set allowed for the viewer's
 * access level and the certificates, then splits the roles into assigned and unassigned
 * dictionaries. The render methods draw the form fields, a Save button and two accordions for
 * roles and certificates. AddRole and RemoveRole only move entries between the two dictionaries;
 * SaveUser then sends the model to UserEndpoint.EditUser and either navigates to the user list or
 * shows an error alert.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using JalvoDor.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace JalvoDor.Pages.Users
{
    /// <summary>
    /// Only users in one of these three roles can reach the page; the Id segment of the route is
    /// bound to the Id parameter.
    /// </summary>
    [Authorize(Roles = "Admin, Campsite Manager, Employees")]
    [Route("/editusers/{Id}")]
    public class EditUsers : ComponentBase
    {
        [Parameter]
        public string Id { get; set; }

        /// <summary>
        /// Shown in a red alert above the form whenever it holds non-whitespace text.
        /// </summary>
        private string? errorMessage;
        private string? infoMessage;

        [Inject]
        private NavigationManager NavManager { get; set; }
        [Inject]
        private IUserEndpoint UserEndpoint { get; set; }

        /// <summary>
        /// Starts as an empty model so the form can render before OnInitializedAsync replaces it
        /// with the loaded user.
        /// </summary>
        private UserModel model = new UserModel();
        /// <summary>
        /// Holds every role returned for the viewer's access level; it is only read while building
        /// unassignedRoles.
        /// </summary>
        private Dictionary<string, string> allRoles = new Dictionary<string, string>();
        /// <summary>
        /// Holds the roles from allRoles whose keys are not among the user's roles; each key sits
        /// in exactly one of unassignedRoles and assignedRoles.
        /// </summary>
        private Dictionary<string, string> unassignedRoles = new Dictionary<string, string>();
        /// <summary>
        /// After loading, this holds the dictionary object that model.Roles returned, not a copy
        /// made here, so Add and Remove calls on it act on that object.
        /// </summary>
        private Dictionary<string, string> assignedRoles = new Dictionary<string, string>();
        private List<CertificateModel> Certificates = new List<CertificateModel>();
        /// <summary>
        /// Comes from a cascading AuthenticationState provider higher in the tree and is awaited
        /// once during initialization.
        /// </summary>
        [CascadingParameter]
        public Task<AuthenticationState> AuthState { get; set; }

        /// <summary>
        /// The sequence numbers are fixed per call site so Blazor's diff can match frames between
        /// renders; the alert uses 1 to 4 whether or not it is emitted.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h3>Edit User</h3>");
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", "alert alert-danger");
                builder.AddAttribute(3, "role", "alert");
                builder.AddContent(4, errorMessage);
                builder.CloseElement();
            }
            builder.OpenComponent<EditForm>(5);
            builder.AddAttribute(6, "Model", model);
            // The lambda ignores the EditContext argument and returns BuildFormContent as the
            // form's child fragment.
            builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
            builder.CloseComponent();
        }

        private void BuildFormContent(RenderTreeBuilder builder)
        {
            // Enables data-annotation validation on model so the ValidationMessage components have
            // messages to show.
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            // Each text field gets its own sequence number, and RenderTextField opens a region so
            // its inner numbering restarts at 0 without clashing with this method's numbers.
            RenderTextField(builder, 1, "first-name", "First Name", model.FirstName, value => model.FirstName = value, () => model.FirstName);
            RenderTextField(builder, 2, "last-name", "Last Name", model.LastName, value => model.LastName = value, () => model.LastName);
            RenderTextField(builder, 3, "email", "Email", model.EmailAddress, value => model.EmailAddress = value, () => model.EmailAddress);

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "form-group row mt-3 mb-3");
            builder.AddMarkupContent(6, "<label for=\"archived\" class=\"col-md-2 col-form-label\">Archived</label>");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "col-md-5");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "mb-3 mt-2 form-check");
            builder.OpenElement(11, "input");
            builder.AddAttribute(12, "type", "checkbox");
            builder.AddAttribute(13, "class", "form-check-input");
            builder.AddAttribute(14, "id", "archived");
            // Together with the binder and SetUpdatesAttributeName below, this reproduces a
            // two-way bind on the checkbox: the binder parses the change event into a bool and
            // writes it to model.Archived.
            builder.AddAttribute(15, "checked", BindConverter.FormatValue(model.Archived));
            builder.AddAttribute(16, "onchange", EventCallback.Factory.CreateBinder(this, value => model.Archived = value, model.Archived));
            // Marks "checked" as the attribute the browser's change event updates, so the renderer
            // keeps its copy in step with the DOM.
            builder.SetUpdatesAttributeName("checked");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "form-group row");
            builder.AddMarkupContent(19, "<label for=\"created-date\" class=\"col-md-2 col-form-label\">Created Date</label>");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "col-md-5");
            // One expression is shared by the input and its ValidationMessage, so both point at
            // the same field of the edit context.
            Expression<Func<DateTime>> createdDateExpression = () => model.CreatedDate;
            builder.OpenComponent<InputDate<DateTime>>(22);
            // The date is shown read-only, but ValueChanged and ValueExpression are still supplied
            // because InputDate needs a ValueExpression to identify its field.
            builder.AddAttribute(23, "readonly", true);
            builder.AddAttribute(24, "id", "created-date");
            builder.AddAttribute(25, "class", "form-control-plaintext text-muted");
            builder.AddAttribute(26, "Value", model.CreatedDate);
            builder.AddAttribute(27, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => model.CreatedDate = value));
            builder.AddAttribute(28, "ValueExpression", createdDateExpression);
            builder.CloseComponent();
            builder.OpenComponent<ValidationMessage<DateTime>>(29);
            builder.AddAttribute(30, "For", createdDateExpression);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "row");
            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", " col-md-12 text-right");
            builder.OpenElement(35, "button");
            builder.AddAttribute(36, "id", "btn_saveuser");
            builder.AddAttribute(37, "type", "submit");
            builder.AddAttribute(38, "class", "btn btn-success");
            // Clicking Save calls SaveUser directly; the callback is created with this as
            // receiver, so the component re-renders after it completes.
            builder.AddAttribute(39, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveUser));
            builder.AddContent(40, "Save");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "col-md-7");
            // Each accordion takes a render method as its content fragment, so roles and
            // certificates are drawn only when the accordion item renders its child content.
            RenderAccordion(builder, 43, "userRolesAccordion", "userRoles", "userRolesCollapse", "User Roles", RenderRoles);
            RenderAccordion(builder, 44, "userCertsAccordion", "userCerts", "userCertsCollapse", "User Certificates", RenderCertificates);
            builder.CloseElement();
        }

        /// <summary>
        /// Emits a label, an InputText bound through setValue and valueExpression, and its
        /// validation message, all wrapped in one region.
        /// </summary>
        private void RenderTextField(RenderTreeBuilder builder, int sequence, string id, string label, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-group row mb-3");
            builder.AddMarkupContent(2, $"<label for=\"{id}\" class=\"col-md-2 col-form-label\">{label}</label>");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "col-md-5");
            builder.OpenComponent<InputText>(5);
            builder.AddAttribute(6, "id", id);
            builder.AddAttribute(7, "class", "form-control");
            builder.AddAttribute(8, "Value", value);
            builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddAttribute(10, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.OpenComponent<ValidationMessage<string>>(11);
            builder.AddAttribute(12, "For", valueExpression);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Nests an AccordionItem with the given ids and title inside an AccordionHeading that
        /// shares the same accordionId.
        /// </summary>
        private void RenderAccordion(RenderTreeBuilder builder, int sequence, string accordionId, string headerId, string collapseId, string headerTitle, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<AccordionHeading>(0);
            builder.AddAttribute(1, "accordionId", accordionId);
            // The inner builder numbers its frames from 0, since a fragment has its own sequence
            // scope.
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(headingBuilder =>
            {
                headingBuilder.OpenComponent<AccordionItem>(0);
                headingBuilder.AddAttribute(1, "accordionId", accordionId);
                headingBuilder.AddAttribute(2, "headerId", headerId);
                headingBuilder.AddAttribute(3, "collapseId", collapseId);
                headingBuilder.AddAttribute(4, "headerTitle", headerTitle);
                headingBuilder.AddAttribute(5, "ChildContent", content);
                headingBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Draws the assigned roles with Remove buttons, then the unassigned roles with Add
        /// buttons; a section with no entries is omitted entirely.
        /// </summary>
        private void RenderRoles(RenderTreeBuilder builder)
        {
            if (assignedRoles?.Count > 0)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "row mb-3 ");
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "col");
                builder.OpenElement(4, "ul");
                builder.AddAttribute(5, "class", "list-group");
                // The loop repeats sequence numbers 6 to 16 for every role, so list items are
                // matched by position between renders.
                foreach (var item in assignedRoles)
                {
                    builder.OpenElement(6, "li");
                    builder.AddAttribute(7, "class", "list-group-item");
                    builder.OpenElement(8, "button");
                    builder.AddAttribute(9, "class", "btn btn-outline-danger me-2");
                    // A foreach variable is scoped per iteration, so each button's lambda captures
                    // its own role entry.
                    builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveRole(item)));
                    builder.AddContent(11, "Remove");
                    builder.CloseElement();
                    builder.AddContent(12, " ");
                    builder.AddContent(13, item.Value);
                    // Only a role whose display value is exactly "Campsite Host" gets a link to
                    // the campsite assignment page for this user.
                    if (item.Value == "Campsite Host")
                    {
                        builder.OpenElement(14, "a");
                        builder.AddAttribute(15, "href", "/assigncampsites/" + model.Id);
                        builder.AddContent(16, " Assign Campsites");
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            if (unassignedRoles?.Count > 0)
            {
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "row mb-3 mt-3");
                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "col");
                builder.AddMarkupContent(21, "<h5>Available Roles</h5>");
                builder.OpenElement(22, "ul");
                builder.AddAttribute(23, "class", "list-group");
                foreach (var item in unassignedRoles)
                {
                    builder.OpenElement(24, "li");
                    builder.AddAttribute(25, "class", "list-group-item");
                    builder.OpenElement(26, "button");
                    builder.AddAttribute(27, "class", "btn btn-outline-primary me-2");
                    builder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddRole(item)));
                    builder.AddContent(29, "Add");
                    builder.CloseElement();
                    builder.AddContent(30, " ");
                    builder.AddContent(31, item.Value);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Lists the model's certificates as links to their edit pages, or a placeholder heading
        /// when there are none, and always ends with an Add Certificate link.
        /// </summary>
        private void RenderCertificates(RenderTreeBuilder builder)
        {
            if (model.Certificates?.Count > 0)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "row mb-3 mt-3");
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "col");
                builder.AddMarkupContent(4, "<h5>User Certificates</h5>");
                builder.OpenElement(5, "ul");
                builder.AddAttribute(6, "class", "list-group");
                // False sorts before true, so current certificates come first, each group ordered
                // by type; for example archived "CPR" and current "First Aid" render as First Aid,
                // then CPR.
                foreach (var c in model.Certificates.OrderBy(x => x.Archived).ThenBy(x => x.CertificateType))
                {
                    builder.OpenElement(7, "li");
                    // Archived certificates get the secondary list style to grey them out.
                    builder.AddAttribute(8, "class", "list-group-item " + (c.Archived ? "list-group-item list-group-item-secondary" : ""));
                    builder.OpenElement(9, "a");
                    builder.AddAttribute(10, "href", "editcertificate/" + c.Id.ToString());
                    builder.AddContent(11, c.CertificateType);
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.AddMarkupContent(12, "<div class=\"row mt-3\"><div class=\"col\"><h5>There are no certificates for this user.</h5></div></div>");
            }
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "row mt-3");
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "col-2");
            builder.OpenElement(17, "a");
            builder.AddAttribute(18, "href", "/newcertificate/" + model.Id);
            builder.AddAttribute(19, "class", "btn btn-outline-primary me-2");
            builder.AddContent(20, "Add Certificate");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Any exception from the auth state or the endpoint calls is only written to the console,
        /// and the page keeps whatever state was reached; if GetUserById throws, the empty default
        /// model stays in place.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                var authState = await AuthState;
                // Every user who is not in the Campsite Manager role requests the "Admin" role
                // set.
                string accessLevel = "Admin";
                if (authState.User.IsInRole("Campsite Manager"))
                {
                    accessLevel = "Campsite Manager";
                }

                model = await UserEndpoint.GetUserById(Id);    
                // If model.Roles is null, the ContainsKey call in the loop throws, and the catch
                // block leaves unassignedRoles empty.
                assignedRoles = model.Roles;
                assignedRoles.OrderBy(key => key.Value);
                allRoles = await UserEndpoint.GetAllRoles(accessLevel);
                Certificates = await UserEndpoint.GetUserCertificates(Id);

                // Builds unassignedRoles as allRoles minus the user's keys; for example, all roles
                // {a: Admin, b: Host} and assigned {a: Admin} give unassigned {b: Host}.
                foreach (var role in allRoles)
                {
                    if (!assignedRoles.ContainsKey(role.Key))
                    {
                        unassignedRoles.Add(role.Key, role.Value);
                    }
                    unassignedRoles.OrderBy(key => key.Value);
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }       
        }

        /// <summary>
        /// Sends the whole model, including the current role dictionary, in one EditUser call.
        /// </summary>
        private async Task SaveUser()
        {
            // Clears any earlier failure so the alert disappears when the next attempt is made.
            errorMessage = "";
            var result = await UserEndpoint.EditUser(model);
            if (result == true)
            {
                // On success, navigates to the user list with no forced reload and without
                // replacing the history entry.
                NavManager.NavigateTo("/userlist", false, false);
            }
            else
            {
                // A false result from EditUser shows this message in the alert at the top of the
                // page.
                errorMessage = "Employee was not updated. Please try again. There may already be an employee with that email.";
            }

        }

        /// <summary>
        /// Moves a role from the unassigned to the assigned dictionary; removing before adding
        /// keeps each key in only one of the two, which matters because Dictionary.Add throws on a
        /// key it already holds.
        /// </summary>
        private void AddRole(KeyValuePair<string, string> item)
        {
            infoMessage = $"Adding {item.Value}";
            unassignedRoles.Remove(item.Key);
            unassignedRoles.OrderBy(key => key.Value);
            assignedRoles.Add(item.Key, item.Value);
            assignedRoles.OrderBy(key => key.Value);
        }

        /// <summary>
        /// Moves a role back from assigned to unassigned in the same remove-then-add order; nothing
        /// is persisted until SaveUser runs.
        /// </summary>
        private void RemoveRole(KeyValuePair<string,string> item)
        {
            infoMessage = $"Removing {item.Value}";
            assignedRoles.Remove(item.Key);
            assignedRoles.OrderBy(key => key.Value);
            unassignedRoles.Add(item.Key, item.Value);
            unassignedRoles.OrderBy(key => key.Value);
        }
    }
}
