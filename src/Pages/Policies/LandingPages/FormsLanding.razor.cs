/*
 * Adds its path to PageHistoryState on initialisation. Each render then shows a Forms heading, a
 * back arrow only when CanGoBack is true, and links to two list pages.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies.LandingPages;

[Route("/formslandingpage")]
public class FormsLanding : ComponentBase
{
    [Inject] private PageHistoryState PageHistoryStates { get; set; }
    protected override async Task OnInitializedAsync()
    {
        PageHistoryStates.AddPageToHistory("/formslandingpage");
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "h3");
        if (PageHistoryStates.CanGoBack())
        {
            builder.OpenElement(1, "a");
            // The back link's target comes from GetGoBackPage, read fresh on every render rather
            // than stored in the component.
            builder.AddAttribute(2, "href", PageHistoryStates.GetGoBackPage());
            builder.AddMarkupContent(3, "<i class=\"bi bi-arrow-left-circle-fill\"></i>");
            builder.CloseElement();
        }
        builder.AddMarkupContent(4, "    Forms\r\n");
        builder.CloseElement();
        builder.AddMarkupContent(5, "\r\n");
        // Static markup inserted raw. The second li has no mb-2 class, so as the last item it gets
        // no bottom margin.
        builder.AddMarkupContent(6, "<div class=\"row\"><div class=\"col\"><ul><li class=\"mb-2\"><a href=\"listmeetingminutes\">Record of Communication</a></li>\r\n            <li><a href=\"listvehicleinspections\">Vehicle Inspection</a></li></ul></div></div>");
    }
}
