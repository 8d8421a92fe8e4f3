/*
 * Renders a fixed index of policy pages under a Policies heading. OnInitializedAsync adds this
 * page's route to the injected PageHistoryState. While rendering, the component asks the same
 * service whether to show a back arrow and where it should point. Whether the arrow appears
 * therefore depends on the history recorded by this and other pages.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies.LandingPages;

[Route("/policieslandingpage")]
public class PoliciesLandingPage:ComponentBase
{
    /// <summary>
    /// Filled by dependency injection before OnInitializedAsync runs. Whether pages share one
    /// history depends on the lifetime the service is registered with.
    /// </summary>
    [Inject] private PageHistoryState PageHistoryStates { get; set; }
    protected override async Task OnInitializedAsync()
    {
        PageHistoryStates.AddPageToHistory("/policieslandingpage");
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "h3");
        // When CanGoBack is false no anchor is opened, so the heading holds only the title text.
        if (PageHistoryStates.CanGoBack())
        {
            builder.OpenElement(1, "a");
            builder.AddAttribute(2, "href", PageHistoryStates.GetGoBackPage());
            builder.AddMarkupContent(3, "<i class=\"bi bi-arrow-left-circle-fill\"></i>");
            builder.CloseElement();
        }
        builder.AddMarkupContent(4, "    Policies\r\n");
        builder.CloseElement();
        // Adds only whitespace between the heading and the link list.
        builder.AddMarkupContent(5, "\r\n\r\n\r\n");
        // Seventeen links, each a relative href made of policies/ and a short code that the target
        // pages' routes must match. The list is static and ordered alphabetically by label, except
        // for the employee responsibilities entry.
        builder.AddMarkupContent(6, "<div class=\"row\"><div class=\"col\"><ul><li class=\"mb-2\"><a href=\"policies/AP\">Accommodation</a></li>\r\n            <li class=\"mb-2\"><a href=\"policies/AHP\">Anti-Harrasment</a></li>\r\n            <li class=\"mb-2\"><a href=\"policies/CDP\">Communicable Disease</a></li>\r\n            <li class=\"mb-2\"><a href=\"policies/CEP\">Company Equipment</a></li>\r\n            <li class=\"mb-2\"><a href=\"policies/CMP\">Contractor Management</a></li>\r\n            <li class=\"mb-2\"><a href=\"policies/HSA\">Health and Safety Accord</a></li>\r\n            <li class=\"mb-2\"><a href=\"policies/IMP\">Injury Management</a></li>\r\n            <li class=\"mb-2\"><a href=\"policies/IP\">Inspections</a></li>\r\n            <li class=\"mb-2\"><a href=\"policies/NDA\">Non-Disclosure Agreement</a></li>\r\n            <li class=\"mb-2\"><a href=\"policies/PIP\">Personal Information Protection</a></li>\r\n            <li class=\"mb-2\"><a href=\"policies/PPE\">Personal Protective Equipment</a></li>\r\n            <li class=\"mb-2\"><a href=\"policies/SHP\">Sexual Harrasment</a></li>\r\n            <li class=\"mb-2\"><a href=\"policies/ER\">Dorvanix Employee Responsibilities</a></li>\r\n            <li class=\"mb-2\"><a href=\"policies/SAIP\">Substance Abuse and Impairment</a></li>\r\n            <li class=\"mb-2\"><a href=\"policies/VBG\">Vehicle Backing/Spotting Guidelines</a></li>\r\n            <li class=\"mb-2\"><a href=\"policies/VPSP\">Vehicle Use and Safety Procedures</a></li>\r\n            <li class=\"mb-2\"><a href=\"policies/VITWP\">Violence in the Workplace</a></li></ul></div></div>");
    }
}
