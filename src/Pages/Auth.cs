/*
 * Two routed components handle sign-out and show the current user's authentication status. LogOut
 * signs out through the injected service as soon as it initializes, then sends the browser to the
 * root. VerifyAuth awaits the cascaded authentication state once, copies the name and three role
 * checks into fields, and renders from those fields.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Authentication;

namespace JalvoDor.Pages
{
    [Route("/logout")]
    public class LogOut : ComponentBase
    {
        [Inject]
        private IAuthenticationService AuthService { get; set; }
        [Inject]
        private NavigationManager navManager { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // Awaiting the sign-out before navigating means the root page is reached only after
            // the service call has finished.
            await AuthService.LogOut();
            // With forceLoad false the navigation stays inside the running app without a full page
            // reload, and with replace false it adds a history entry.
            navManager.NavigateTo("/", false, false);
        }
    }

    [Route("/verifyAuth")]
    public class VerifyAuth : ComponentBase
    {
        /// <summary>
        /// Must be supplied by an ancestor cascading value; it is awaited once during
        /// initialization.
        /// </summary>
        [CascadingParameter]
        public Task<AuthenticationState> AuthState { get; set; }

        private bool isAdminUser = false;
        private bool isLead = false;
        private bool isEmployee = false;
        private bool isAuthenticated = false;
        private string userName;

        /// <summary>
        /// Sequence numbers stay fixed per source position, so the two branches use separate
        /// numbers. The first render can happen before initialization finishes, showing the
        /// unauthenticated text until the state arrives.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h3>VerifyAuth</h3>");

            if (isAuthenticated)
            {
                builder.OpenElement(1, "h4");
                builder.AddContent(2, userName);
                builder.CloseElement();
                builder.AddMarkupContent(3, "\r\n    ");

                builder.OpenElement(4, "ul");

                builder.OpenElement(5, "li");
                builder.AddContent(6, "Access to AdminRole: ");
                builder.AddContent(7, isAdminUser);
                builder.CloseElement();
                builder.AddMarkupContent(8, "\r\n        ");

                builder.OpenElement(9, "li");
                builder.AddContent(10, "Access to LeadRole:");
                builder.AddContent(11, isLead);
                builder.CloseElement();
                builder.AddMarkupContent(12, "\r\n        ");

                builder.OpenElement(13, "li");
                builder.AddContent(14, "Access to EmployeeRole:");
                builder.AddContent(15, isEmployee);
                builder.CloseElement();

                builder.CloseElement();
            }
            else
            {
                builder.AddMarkupContent(16, "<h4>The user is not authenticated.</h4>");
            }
        }

        protected override async Task OnInitializedAsync()
        {
            AuthenticationState authState = await AuthState;

            if (authState.User.Identity.IsAuthenticated)
            {
                isAuthenticated = true;
                userName = authState.User.FindFirst("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name").Value;

                // Each role is checked independently, so a user may have any combination of the
                // three flags.
                isAdminUser = authState.User.IsInRole("Admin");
                isLead = authState.User.IsInRole("Lead");
                isEmployee = authState.User.IsInRole("Employee");
            }
        }
    }

}
