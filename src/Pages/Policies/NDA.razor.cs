/*
 * Renders the employee non-disclosure agreement as a static page, in the same pattern as the other
 * policy pages. Initialization records the route in the injected PageHistoryState, and the heading
 * carries a back arrow only when that service reports somewhere to return to. The clauses are
 * inline raw HTML and take no data or parameters.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies
{
    /// <summary>
    /// Page showing the Non-Disclosure Agreement.
    /// </summary>
    [Route("/policies/NDA")]
    public class Nondisclosureagreement : ComponentBase
    {
        [Inject]
        private PageHistoryState PageHistoryStates { get; set; }

        /// <summary>
        /// Nothing is awaited, so this finishes before the first render and the back link check
        /// already sees this page. The route string must match the Route attribute.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            PageHistoryStates.AddPageToHistory("/policies/NDA");
        }

        /// <summary>
        /// Sequence numbers rise from 0 to 21, with 8 to 10 used inside RenderBackLink. Keeping
        /// each number fixed to its call lets the diff match the same frames on every render.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Page frame
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row justify-content-between");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col-lg-8 policy");

            // Heading with optional back link
            builder.OpenElement(6, "h3");
            builder.AddAttribute(7, "class", "mb-5 mt-2");
            RenderBackLink(builder);
            // The surrounding whitespace collapses to one space between the arrow and the title.
            builder.AddMarkupContent(11, "           EMPLOYEE NON-DISCLOSURE AGREEMENT\r\n      ");
            builder.CloseElement();

            // Agreement clauses
            builder.AddMarkupContent(12, "\r\n      <hr>\r\n      ");
            // Each clause is its own markup frame with its own number, so a new clause needs a
            // number that keeps the sequence ascending. Lettered sub-clauses use the ms-3 class to
            // indent them under their numbered clause.
            builder.AddMarkupContent(13, "<p>\r\n          For good consideration, and in consideration of being employed by Dorvanix\r\n          Resource Consultants Ltd., I hereby agree and acknowledge:\r\n      </p>\r\n      ");
            builder.AddMarkupContent(14, "<p><strong>1.</strong>  That during the course of my employment there may be disclosed to me\r\n          certain trade secrets of the Company, said trade secrets consisting of, but\r\n          not necessarily limited to:\r\n      </p>\r\n      ");
            builder.AddMarkupContent(15, "<p class=\"ms-3\">\r\n          (a) Technical information: methods, processes, formulae, compositions,\r\n          systems, techniques, and computer programs.\r\n      </p>\r\n      ");
            builder.AddMarkupContent(16, "<p class=\"ms-3\">\r\n          (b) Business information: customer (camper) lists, pricing data, sources of\r\n          supply, financial data and marketing, production, systems, and\r\n          plans.\r\n      </p>\r\n      ");
            builder.AddMarkupContent(17, "<p class=\"ms-3\">\r\n          (c) First aid records and information regarding first aid, or incidents at a\r\n          Dorvanix workplace.\r\n      </p>\r\n      ");
            builder.AddMarkupContent(18, "<p><strong>2.</strong>  I agree that I shall not during, or at any time after the termination of\r\n          my employment with Dorvanix, use for myself or others, or disclose or divulge\r\n          to others including future employees, any trade secrets, confidential\r\n          information, customer lists, and personal information regarding\r\n          customers/employees, or any other proprietary data of Dorvanix in violation\r\n          of this agreement.\r\n      </p>\r\n      ");
            builder.AddMarkupContent(19, "<p class=\"ms-3\">\r\n          (a) I shall return to Dorvanix all documents and property of the company,\r\n          including, but not limited to: reports, manuals, correspondence, customer\r\n          lists and personal informaiton regarding to customer or employees, computer\r\n          programs, iPads, all materials and equipment relating in any way to the\r\n          company's business, or in any other way obtained by me during the course of\r\n          employment. I further agree that I shall not retain copies, notes or\r\n          abstracts of the foregoing.\r\n      </p>\r\n      ");
            builder.AddMarkupContent(20, "<p class=\"ms-3\">\r\n          (b) Dorvanix may notify any future or prospective employer or third party\r\n          of the existence of this agreement, and shall be entitled to full injuctive\r\n          relief for any breach.\r\n      </p>\r\n      ");
            builder.AddMarkupContent(21, "<p class=\"ms-3\">\r\n          (c) This agreement shall be binding upon me and my personal representatives\r\n          and successors in interest, and shall inure to the benefit of Dorvanix, its\r\n          successors and assigns.\r\n     </p>");

            // Closes the column, row and container, innermost first, matching the three opens at
            // the top.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Writes nothing when CanGoBack is false. Otherwise it emits a link to the page that
        /// GetGoBackPage returns at this render, holding only an icon and no text.
        /// </summary>
        private void RenderBackLink(RenderTreeBuilder builder)
        {
            if (!PageHistoryStates.CanGoBack())
            {
                return;
            }

            builder.OpenElement(8, "a");
            builder.AddAttribute(9, "href", PageHistoryStates.GetGoBackPage());
            builder.AddMarkupContent(10, "<i class=\"bi bi-arrow-left-circle-fill\"></i>");
            builder.CloseElement();
        }
    }
}
