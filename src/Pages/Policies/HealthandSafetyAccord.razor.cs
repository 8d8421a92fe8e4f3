/*
 * Renders a fixed forest-industry health and safety accord page as a hand-built Blazor render tree
 * inside Bootstrap container, row and column divs. The accord text is static HTML headings and
 * bullet lists. OnInitializedAsync records the page's route in an injected page-history service
 * before the first render, and BuildRenderTree uses the same service to decide whether the heading
 * gets a back link.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies
{
    /// <summary>
    /// This route string is repeated as the literal in OnInitializedAsync, so the two must be kept
    /// equal.
    /// </summary>
    [Route("/policies/HSA")]
    public class HealthandSafetyAccord : ComponentBase
    {
        [Inject]
        PageHistoryState PageHistoryStates { get; set; }

        /// <summary>
        /// Sequence numbers run from 0 to 24 in source order. The back-link frames 8 to 10 are
        /// simply skipped when no link is shown, and each call site keeps its fixed number.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row justify-content-between");

            builder.OpenElement(4, "div");
            // col-lg-8 gives this column two thirds of the row width on large screens, wider than
            // the drug and alcohol policy page.
            builder.AddAttribute(5, "class", "col-lg-8 policy");

            builder.OpenElement(6, "h3");
            builder.AddAttribute(7, "class", "mb-5 mt-2");
            // The history already includes this page at this point, because OnInitializedAsync
            // runs before the first render.
            if (PageHistoryStates.CanGoBack())
            {
                builder.OpenElement(8, "a");
                builder.AddAttribute(9, "href", PageHistoryStates.GetGoBackPage());
                builder.AddMarkupContent(10, "<i class=\"bi bi-arrow-left-circle-fill\"></i>");
                builder.CloseElement();
            }
            // The spaces and CRLF around the title become part of the h3 text node, and the
            // browser collapses them.
            builder.AddMarkupContent(11, "                THE HEALTH AND SAFETY ACCORD OF THE BRITISH COLUMBIA FOREST INDUSTRY\r\n            ");
            builder.CloseElement();

            builder.AddMarkupContent(12, "\r\n            <hr>\r\n            ");
            // Each topic is an underlined h5 followed by a ul. Both are inserted as raw markup, so
            // the strings must remain valid HTML.
            builder.AddMarkupContent(13, "<h5 class=\"text-decoration-underline\">Our Key Beliefs</h5>\r\n            ");
            builder.AddMarkupContent(14, "<ul><li>We believe that all fatalities and injuries are preventable.</li>\r\n                <li>We believe in a culture where the health and safety of all workers is an over-riding priority.</li>\r\n                <li>We believe that excellence in health and safety is important to our long-term success.</li></ul>\r\n            ");
            builder.AddMarkupContent(15, "<h5 class=\"text-decoration-underline\">Shared Responsibility</h5>\r\n            ");
            builder.AddMarkupContent(16, "<ul><li>We are collectivley and individually responsible for the safety of all workers and all worksites.</li>\r\n                <li>Individuals must assume responsibility for their own safety and the safety of co-workers by following all safety rules, procedures and practices; by refusing to perform unsafe wrok; and by taking collective responsibiliy for the unsafe conduct of others.</li>\r\n                <li>Tenure holders, licencees and prime contractors must take a leadership role in ensuring worker health and safety and assuring accountability for safety on the worksite.</li></ul>\r\n            ");
            builder.AddMarkupContent(17, "<h5 class=\"text-decoration-underline\">Recognition of Safety Performance and Practices</h5>\r\n            ");
            builder.AddMarkupContent(18, "<ul><li>The commitment to health and safety is to all workers, not just direct employees. When engaging contractors, sub-contractors and others to provide services, the selection process and adminsitration of contracts will include recognition and suppor of good safety performance and practices.</li>\r\n                <li>Employers will recognize and support the safety performance of their employees.</li>\r\n                <li>All owners of forested lands, tenure holders and licencees will give weight to the safety record and current practices of companies in the awarding of contracts and in the determination of fees and levies.</li></ul>\r\n            ");
            builder.AddMarkupContent(19, "<h5 class=\"text-decoration-underline\">Commitment to Training and Supervision</h5>\r\n            ");
            builder.AddMarkupContent(20, "<ul><li>We understand the importance of workers being fully prepared for the work they do and the provision of competent supervisors who will insist on and enforce safe work practices.  All workers on the worksite must be competent and fullly trained and certified for the work they are perfoming.</li></ul>\r\n            ");
            builder.AddMarkupContent(21, "<h5 class=\"text-decoration-underline\">Legislation</h5>\r\n            ");
            builder.AddMarkupContent(22, "<ul><li>It is understood that the regulatory environment of the Forest Industry can have profound impacts on safety.  Accordingly, government ministsries and agencies must take into account the importance of health and safety when developing, reviewing and drafting applicable areas of law and regulation.</li></ul>\r\n            ");
            builder.AddMarkupContent(23, "<h5 class=\"text-decoration-underline\">Continual Improvement</h5>\r\n            ");
            // This is the last markup frame, and unlike the earlier strings it has no trailing
            // whitespace. The next calls only close elements.
            builder.AddMarkupContent(24, "<ul><li>We are committed to the on-going improvement of our practices and support efforts to develop and implement new methods, procedures and technologies that have the potential to improve safety.</li></ul>");

            // These close the column, the row and the outer container in reverse opening order,
            // matching the three OpenElement divs.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // This must match the route template, so that back links on other pages point to a
            // reachable address.
            PageHistoryStates.AddPageToHistory("/policies/HSA");
        }
    }
}
