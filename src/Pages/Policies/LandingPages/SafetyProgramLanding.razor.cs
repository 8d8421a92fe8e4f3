/*
 * Records its route in PageHistoryState on initialisation. It renders a Safety Program heading
 * with an optional back arrow above a static list of seven links.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies.LandingPages;

[Route("/safetylandingpage")]
public class SafetyProgramLanding:ComponentBase
{
    [Inject] private PageHistoryState PageHistoryStates { get; set; }
    protected override async Task OnInitializedAsync()
    {
        // Runs before the first render, so this page is already in the history when CanGoBack is
        // checked.
        PageHistoryStates.AddPageToHistory("/safetylandingpage");
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "h3");
        if (PageHistoryStates.CanGoBack())
        {
            builder.OpenElement(1, "a");
            builder.AddAttribute(2, "href", PageHistoryStates.GetGoBackPage());
            builder.AddMarkupContent(3, "<i class=\"bi bi-arrow-left-circle-fill\"></i>");
            builder.CloseElement();
        }
        builder.AddMarkupContent(4, "    Safety Program\r\n");
        builder.CloseElement();
        builder.AddMarkupContent(5, "\r\n\r\n");
        // Three of these links lead to the other landing pages. Each of those calls
        // AddPageToHistory when it initialises, which builds the trail their back arrows read.
        builder.AddMarkupContent(6, "<div class=\"row\"><div class=\"col\"><ul><li class=\"mb-2\"><a href=\"safetyprogramerp/ERP\">Emergency Response Plan</a></li>\r\n            <li class=\"mb-2\"><a href=\"fieldcardschecklistsecpslandingpage\">Field Cards/Checklists/ECPs</a></li>\r\n            <li class=\"mb-2\"><a href=\"formslandingpage\">Forms</a></li>\r\n            <li class=\"mb-2\"><a href=\"policies/jsb\">Job Safety Breakdowns</a></li>\r\n\r\n            <li class=\"mb-2\"><a href=\"safetyprogramerp/HSP\">OHS Safety Program</a></li>\r\n\r\n\r\n            <li class=\"mb-2\"><a href=\"policieslandingpage\">Policies</a></li>\r\n            <li class=\"mb-2\"><a href=\"policies/SG\">Safety Goals - 2023</a></li></ul></div></div>");
    }
}
