/*
 * Lists users for callers in the Admin, Campsite Manager or Employees roles, fetching a different
 * set depending on the caller's role. OnInitializedAsync reads the authentication state once:
 * Admin and Employees get every user, while a Campsite Manager who is neither gets the campsite
 * users. The render adds navigation pills seen only by Admin, then lists each loaded user as a
 * link to their edit page, with a label for campsite hosts.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using HelperLibrary.Models;
using HelperLibrary.API.Interfaces;

namespace JalvoDor.Pages.Users;

[Authorize(Roles = "Admin, Campsite Manager, Employees")]
[Route("/userlist")]
public class UserList : ComponentBase
{
    [CascadingParameter]
    public Task<AuthenticationState> AuthState { get; set; }

    [Inject]
    private IUserEndpoint UserEndpoint { get; set; }

    /// <summary>
    /// Stays null if the caller holds none of the three checked roles, and then the "No employees
    /// have been loaded." message renders.
    /// </summary>
    private List<UserModel> users;
    private bool loaded = true;

    protected override async Task OnInitializedAsync()
    {
        var authState = await AuthState;
        loaded = false;
        // Admin and Employees are checked first, so a user who also holds Campsite Manager still
        // gets the full list.
        if (authState.User.IsInRole("Admin") || authState.User.IsInRole("Employees"))
            { users = await UserEndpoint.GetAllUsers(); }
        else if (authState.User.IsInRole("Campsite Manager"))
            { users = await UserEndpoint.GetAllCampsiteUsers(); }
        loaded = true;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // AuthorizeView renders the Authorized fragment only for the Admin role, so other viewers
        // do not see the Employees and Certificate Types links.
        builder.OpenComponent<AuthorizeView>(0);
        builder.AddAttribute(1, "Roles", "Admin");
        // The fragment's authentication-state argument is not used; the navigation markup is
        // fixed.
        builder.AddAttribute(2, "Authorized", (RenderFragment<AuthenticationState>)(context => navBuilder =>
        {
            navBuilder.OpenElement(3, "nav");
            navBuilder.AddAttribute(4, "class", "navbar-light bg-light mb-3");
            navBuilder.OpenElement(5, "ul");
            navBuilder.AddAttribute(6, "class", "nav nav-pills");

            navBuilder.OpenElement(7, "li");
            navBuilder.AddAttribute(8, "class", "nav-item");
            navBuilder.OpenComponent<NavLink>(9);
            navBuilder.AddAttribute(10, "class", "nav-link");
            navBuilder.AddAttribute(11, "href", "userlist");
            navBuilder.AddAttribute(12, "ChildContent", (RenderFragment)(linkBuilder =>
            {
                linkBuilder.AddMarkupContent(13, "<span class=\"bi bi-person-rolodex pe-3 h4\" aria-hidden=\"true\"></span>Employees\r\n                    ");
            }));
            navBuilder.CloseComponent();
            navBuilder.CloseElement();

            navBuilder.AddMarkupContent(14, "\r\n                ");

            navBuilder.OpenElement(15, "li");
            navBuilder.AddAttribute(16, "class", "nav-item");
            navBuilder.OpenComponent<NavLink>(17);
            navBuilder.AddAttribute(18, "class", "nav-link");
            navBuilder.AddAttribute(19, "href", "certtypelist");
            navBuilder.AddAttribute(20, "ChildContent", (RenderFragment)(linkBuilder =>
            {
                linkBuilder.AddMarkupContent(21, "<span class=\"bi bi-patch-check pe-3 h4\" aria-hidden=\"true\"></span>Certificate Types\r\n                    ");
            }));
            navBuilder.CloseComponent();
            navBuilder.CloseElement();

            navBuilder.CloseElement();
            navBuilder.CloseElement();
        }));
        builder.CloseComponent();

        builder.AddMarkupContent(22, "\r\n\r\n\r\n");

        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "container-fluid");
        builder.AddMarkupContent(25, "<div class=\"row justify-content-between\"><div class=\"col-10\"><h3>Employee List</h3></div></div>");

        // loaded is false only while the role-specific fetch is awaited, so the spinner shows just
        // during startup.
        if (!loaded)
        {
            builder.AddMarkupContent(26, "<div class=\"spinner-grow text-dark\" role=\"status\"><span class=\"sr-only\"></span></div>");
        }

        if (users == null)
        {
            builder.AddMarkupContent(27, "<div class=\"row\"><p>No employees have been loaded.</p></div>");
        }
        else
        {
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "row");
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "col-12");
            builder.OpenElement(32, "ul");
            builder.AddAttribute(33, "class", "list-group mb-5");

            foreach (UserModel d in users)
            {
                builder.OpenElement(34, "li");
                // Archived users stay in the list but get the secondary list-group style.
                builder.AddAttribute(35, "class", "list-group-item " + (d.Archived ? "list-group-item list-group-item-secondary" : ""));
                builder.OpenElement(36, "a");
                // Each row links to editusers/ followed by the user's Id, with the name and email
                // as its text.
                builder.AddAttribute(37, "href", "editusers/" + d.Id);
                builder.AddContent(38, d.FirstName);
                builder.AddContent(39, " ");
                builder.AddContent(40, d.LastName);
                builder.AddContent(41, " (");
                builder.AddContent(42, d.EmailAddress);
                builder.AddContent(43, ")");
                builder.CloseElement();
                // The label is added only when the user's Roles dictionary has the key "campsite
                // host".
                if (d.Roles.ContainsKey("campsite host"))
                {
                    builder.AddMarkupContent(44, "<label>campsite host</label>");
                }
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
