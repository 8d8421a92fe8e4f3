/*
 * Builds the app's navigation bar directly as a render tree. It has a top row with the brand text
 * and a toggle button, then a list of links. Each link sits inside an AuthorizeView, so only users
 * in the listed roles see it. One field holds the collapse state: both the toggle button and the
 * link list flip it, and the list's class is recomputed from it on each render. AddNavItem builds
 * every list entry the same way, each inside its own render region.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
namespace JalvoDor.Shared
{
    public class NavMenu : Microsoft.AspNetCore.Components.ComponentBase
    {
        /// <summary>
        /// Added as a bare attribute, with no value, to each element and markup span rendered here,
        /// so styles scoped to this attribute apply to them.
        /// </summary>
        private const string CssScope = "b-ebtsxfztyv";

        /// <summary>
        /// Starts true, so the link list renders with the "collapse" class until the toggle is
        /// clicked.
        /// </summary>
        bool collapseNavMenu = true;
        /// <summary>
        /// Yields null when expanded. The class on the list div then becomes just " hide-on-print",
        /// because concatenating null adds nothing.
        /// </summary>
        private string NavMenuCssClass => collapseNavMenu ? "collapse" : null;
        private void ToggleNavMenu()
        {
            collapseNavMenu = !collapseNavMenu;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "nav");
            builder.AddAttribute(1, "class", "top-row pl-4 navbar navbar-dark hide-on-print");
            builder.AddAttribute(2, CssScope);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "container");
            builder.AddAttribute(5, CssScope);
            builder.AddMarkupContent(6, $"<a class=\"navbar-brand\" href {CssScope}>JalvoDor</a>");
            builder.OpenElement(7, "button");
            builder.AddAttribute(8, "class", "navbar-toggler");
            builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(ToggleNavMenu)));
            builder.AddAttribute(10, CssScope);
            builder.AddMarkupContent(11, $"<span class=\"navbar-toggler-icon\" {CssScope}></span>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", NavMenuCssClass + " hide-on-print");
            // Clicks on the links bubble up to this div, so choosing a link flips the state back
            // and the expanded menu closes again.
            builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(ToggleNavMenu)));
            builder.AddAttribute(15, CssScope);
            builder.OpenElement(16, "ul");
            builder.AddAttribute(17, "class", "nav flex-column");
            builder.AddAttribute(18, CssScope);

            // Home uses NavLinkMatch.All because its empty href is a prefix of every URL; with the
            // default Prefix match it would show as active on every page.
            AddNavItem(builder, 19, "Admin, Lead, Employee, Campsite Manager, Campsite Host", "", "bi-house-fill", " Home", NavLinkMatch.All);
            // Roles is a comma-separated list. A user in any one of the listed roles sees the
            // entry, and users in none of them get nothing rendered for it.
            AddNavItem(builder, 20, "Admin, Employee", "safetylandingpage", "bi-file-richtext-fill", " Safety");
            AddNavItem(builder, 21, "Admin, Timesheet", "newtimesheet", "bi-calendar-check", " Time Sheets");
            AddNavItem(builder, 22, "Admin, Campsite Host, Campsite Manager", "BookingIndex/0", "bi-calendar-week", " Booking Index");
            AddNavItem(builder, 23, "Admin, Campsite Manager", "campsitejobapplications", "bi-menu-up", " Job Applications");
            AddNavItem(builder, 24, "Admin, ROC", "listmeetingminutes", "bi-archive-fill", " ROC");
            AddNavItem(builder, 25, "Admin, Tasks", "worktasks", "bi-list", "Tasks");
            AddNavItem(builder, 26, "Admin, Clients", "clientlist", "bi-person-rolodex", "Clients");
            AddNavItem(builder, 27, "Admin, WorkSites", "blocktypes", "bi-geo", "Worksite Types");
            AddNavItem(builder, 28, "Admin, Campsite Manager, Employees", "userlist", "bi-person-rolodex", "Employees");
            AddNavItem(builder, 29, "Admin, OpsRecords", "signoutlist", "bi-list", "Ops Records");
            AddNavItem(builder, 30, "Admin, Vehicles", "vehiclelist", "bi-truck", "Vehicles");
            AddNavItem(builder, 31, "Admin, Safety", "safetydocuments", "bi-cone-striped", "Safety Admin");
            AddNavItem(builder, 32, "Admin", "reports", "bi-printer-fill", "Reports");

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The sequence argument only positions the region within the parent list, so each call
        /// needs a distinct value; the regions use 19 to 32.
        /// </summary>
        private static void AddNavItem(RenderTreeBuilder builder, int sequence, string roles, string href, string icon, string label, NavLinkMatch match = NavLinkMatch.Prefix)
        {
            // The region gives each entry its own sequence-number scope. Without it, the inner
            // numbers 0 to 11, repeated for every item, would collide in the parent and confuse
            // render-tree diffing.
            builder.OpenRegion(sequence);
            builder.OpenComponent<AuthorizeView>(0);
            builder.AddAttribute(1, "Roles", roles);
            // No NotAuthorized fragment is set, so unauthorized users see no placeholder for the
            // entry.
            builder.AddAttribute(2, "Authorized", (RenderFragment<AuthenticationState>)(context => itemBuilder =>
            {
                itemBuilder.OpenElement(3, "li");
                itemBuilder.AddAttribute(4, "class", "nav-item px-3");
                itemBuilder.AddAttribute(5, CssScope);
                itemBuilder.OpenComponent<NavLink>(6);
                itemBuilder.AddAttribute(7, "class", "nav-link");
                itemBuilder.AddAttribute(8, "href", href);
                itemBuilder.AddAttribute(9, "Match", match);
                itemBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(linkBuilder =>
                {
                    // The icon name is appended after the base "bi" class. The label follows the
                    // span as raw markup, so any leading space in the label comes out as a gap
                    // after the icon.
                    linkBuilder.AddMarkupContent(11, $"<span class=\"bi {icon} pe-3 h4\" aria-hidden=\"true\" {CssScope}></span>{label}");
                }));
                itemBuilder.CloseComponent();
                itemBuilder.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
} //close from namespace JalvoDor
