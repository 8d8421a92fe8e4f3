/*
 * Lists links to five report pages as fixed markup. On initialization it reads the signed-in user
 * from the cascaded authentication state and, for an authenticated user, stores the
 * name-identifier and name claims; for anyone else the fields keep their defaults.
 */
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;

namespace JalvoDor.Pages.Reports {
    [Route("/reports")]
    public class ReportsList : ComponentBase {
        private bool isAuthenticated = false;
        private string userName;
        public string userId;

        [CascadingParameter]
        public Task<AuthenticationState> AuthState { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            builder.AddMarkupContent(0, "<h3>ReportsList</h3>\r\n\r\n");
            builder.AddMarkupContent(1, "<div class=\"row mb-3\"><a href=\"payroll\">Payroll</a></div>\r\n");
            builder.AddMarkupContent(2, "<div class=\"row mb-3\"><a href=\"detailedpayroll\">Detailed Payroll</a></div>\r\n");
            builder.AddMarkupContent(3, "<div class=\"row mb-3\"><a href=\"detailedtimesheetsummary\">Detailed Timesheet Summary</a></div>\r\n");
            builder.AddMarkupContent(4, "<div class=\"row mb-3\"><a href=\"clienttaskreport\">Client Task Report</a></div>\r\n");
            builder.AddMarkupContent(5, "<div class=\"row mb-3\"><a href=\"blockreport\">Block Report</a></div>");
        }

        protected override async Task OnInitializedAsync() {
            // This needs an ancestor that cascades Task<AuthenticationState>; without one,
            // AuthState is null and awaiting it throws.
            var authState = await AuthState;

            if (authState.User.Identity.IsAuthenticated) {
                isAuthenticated = true;

                // FindFirst returns null when the claim is absent, so reading .Value then throws a
                // NullReferenceException.
                userId =  authState.User.FindFirst(c => c.Type == ClaimTypes.NameIdentifier).Value;
                userName = authState.User.FindFirst(c => c.Type == ClaimTypes.Name).Value;

            }
        }
    }
}
