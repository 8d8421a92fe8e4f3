/*
 * Records its own route in the injected PageHistoryState on initialisation. It then renders a
 * heading with an optional back link above two fixed links to checklist pages.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies.LandingPages;

[Route("/fieldcardschecklistsecpslandingpage")]
public class FieldCardsChecklistsLandingPage:ComponentBase
{
    [Inject] private PageHistoryState PageHistoryStates { get; set; }
    protected override async Task OnInitializedAsync()
    {
        // The recorded path is the same string as the Route template. This call runs before the
        // first render, so CanGoBack below is asked after this page is already in the history.
        PageHistoryStates.AddPageToHistory("/fieldcardschecklistsecpslandingpage");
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
        builder.AddMarkupContent(4, "    Field Cards/Checklists/ECPs\r\n");
        builder.CloseElement();
        builder.AddMarkupContent(5, "\r\n");
        // Both hrefs are relative, so the browser resolves them against the document base URI.
        builder.AddMarkupContent(6, "<div class=\"row\"><div class=\"col\"><ul><li class=\"mb-2\"><a href=\"fieldcardschecklistsecps/DailyChecklist\">Daily Checklist</a></li>\r\n            <li class=\"mb-2\"><a href=\"fieldcardschecklistsecps/SpillResponseAction\">Spill Response Action</a></li></ul></div></div>");
    }
}
