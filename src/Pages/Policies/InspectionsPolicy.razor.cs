/*
 * Renders a fixed policy page at its route. Initialization records the route in the injected
 * PageHistoryState, and BuildRenderTree then emits a Bootstrap container, row and column holding a
 * heading, an optional back arrow and the policy text. RenderBackLink draws the arrow only when
 * the history service reports a page to return to, and it takes the arrow's href from that
 * service. All policy wording lives in constant strings inserted as raw markup, so content changes
 * are made in those strings, not in the rendering code.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies
{
    /// <summary>
    /// Page showing the Inspections Policy.
    /// </summary>
    [Route("/policies/IP")]
    public class InspectionsPolicy : ComponentBase
    {
        [Inject]
        private PageHistoryState PageHistoryStates { get; set; }

        /// <summary>
        /// Records this page once per component instance. The method has no await inside, so it
        /// completes before the first render, and RenderBackLink therefore checks history that
        /// already includes this page. The route string is written out by hand and has to match the
        /// Route attribute on the class.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            PageHistoryStates.AddPageToHistory("/policies/IP");
        }

        /// <summary>
        /// Each integer argument is a sequence number that Blazor's diffing uses to match frames
        /// between renders. They are fixed literals that rise in source order. Numbers 8 to 10 are
        /// reserved inside RenderBackLink, so the heading text keeps number 11 whether or not the
        /// link is emitted.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Page frame
            builder.OpenElement(0, "div");
            // Attributes must be added right after their OpenElement and before any child content.
            // The three divs opened here stay open until the closing calls at the end.
            builder.AddAttribute(1, "class", "container-fluid");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row justify-content-between");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col-lg-8 policy");

            // Heading with optional back link
            builder.OpenElement(6, "h3");
            // The back arrow, when present, is the heading's first child, so it sits before the
            // title inside the same h3.
            builder.AddAttribute(7, "class", "mb-5 mt-2");
            RenderBackLink(builder);
            // The browser collapses the surrounding whitespace to a single space, and that space
            // is what separates the arrow from the title.
            builder.AddMarkupContent(11, "                 INSPECTIONS POLICY\r\n            ");
            builder.CloseElement();

            // Policy body
            builder.AddMarkupContent(12, "\r\n            <hr>\r\n            ");
            // Body fragments go in reading order: introduction, schedule heading, submission
            // rules, then the schedule table. AddMarkupContent inserts each string as raw HTML
            // without encoding, so a bare < or & added to the wording would be parsed as markup.
            builder.AddMarkupContent(13, IntroMarkup);
            builder.AddMarkupContent(14, ScheduleHeadingMarkup);
            builder.AddMarkupContent(15, SubmissionMarkup);
            builder.AddMarkupContent(16, ScheduleTableMarkup);

            // Closes the column, row and container divs, innermost first, balancing the three
            // opens above.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Writes nothing unless CanGoBack returns true, which leaves the heading with just its
        /// title. The href is read from GetGoBackPage each time the page renders, so it follows the
        /// history as it stands at that render.
        /// </summary>
        private void RenderBackLink(RenderTreeBuilder builder)
        {
            if (!PageHistoryStates.CanGoBack())
            {
                return;
            }

            // Numbers 8 to 10 fall between the heading's class attribute (7) and its text (11),
            // which keeps the heading's sequence ascending across the two methods.
            builder.OpenElement(8, "a");
            builder.AddAttribute(9, "href", PageHistoryStates.GetGoBackPage());
            builder.AddMarkupContent(10, "<i class=\"bi bi-arrow-left-circle-fill\"></i>");
            builder.CloseElement();
        }

        /// <summary>
        /// Trailing line breaks and indentation in these fragments only lay out the generated HTML;
        /// browsers ignore that whitespace between block elements.
        /// </summary>
        private const string IntroMarkup =
            "<p>\r\n                All sites and equipment at Dorvanix are subject to inspections/assessments on a regular basis.\r\n            </p>\r\n            ";

        private const string ScheduleHeadingMarkup =
            "<h5 class=\"text-decoration-underline\">Inspections/ Assessment Schedule</h5>\r\n            ";

        private const string SubmissionMarkup =
            "<p>\r\n                Submission/ Storage:  All forms must be submitted when completed, by email, or left in the file folder at the shed.  Inspection forms will be stored online in the company drop box- Safety Binder.\r\n            </p>\r\n            ";

        /// <summary>
        /// Header cells run type, form, frequency, then responsible person, and every body row
        /// lists its four cells in that order. The pieces joined with + make one constant, so
        /// nothing is joined at render time. There are fourteen rows, and the last piece also
        /// closes tbody and table, so a new row goes before that piece or must take those closing
        /// tags with it.
        /// </summary>
        private const string ScheduleTableMarkup =
            "<table class=\"table table-striped table-bordered table-success\"><thead><tr><th scope=\"col\">Inspection/ Assessment Type</th>\r\n                        <th scope=\"col\">Form Used</th>\r\n                        <th scope=\"col\">Frequency</th>\r\n                        <th scope=\"col\">Person Responsible</th></tr></thead>\r\n                <tbody>"
            + "<tr><td>\r\n                            Vehicle\r\n                        </td>\r\n                        <td>\r\n                            Vehicle Inspection Checklist\r\n                        </td>\r\n                        <td>\r\n                            Daily for walkaround/ weekly for VI\r\n                        </td>\r\n                        <td>\r\n                            Driver\r\n                        </td></tr>\r\n                    "
            + "<tr><td>\r\n                            Worksites\r\n                        </td>\r\n                        <td>\r\n                            Site Inspection Form\r\n                        </td>\r\n                        <td>\r\n                            Prior to commencing work on each new worksite\r\n                        </td>\r\n                        <td>\r\n                            Crew Lead/ Supervisor\r\n                        </td></tr>\r\n                    "
            + "<tr><td>\r\n                            Campsites\r\n                        </td>\r\n                        <td>\r\n                            Monthly campsite inspection form or pre/end of season form\r\n                        </td>\r\n                        <td>\r\n                            Monthly and Bi-annually\r\n                        </td>\r\n                        <td>Campsite Supervisors</td></tr>\r\n                    "
            + "<tr><td>\r\n                            Hazardous Materials\r\n                        </td>\r\n                        <td>\r\n                            Hazardous Material Checklist\r\n                        </td>\r\n                        <td>\r\n                            Annually\r\n                        </td>\r\n                        <td>\r\n                            Supervisor\r\n                        </td></tr>\r\n                    "
            + "<tr><td>\r\n                            Safety Totes\r\n                        </td>\r\n                        <td>\r\n                            Vehicle Inspection/ Truck Supplies List\r\n                        </td>\r\n                        <td>\r\n                            Weekly/ Quarterly\r\n                        </td>\r\n                        <td>\r\n                            Driver/ Safety Coordinator\r\n                        </td></tr>\r\n                    "
            + "<tr><td>\r\n                            Worker Assessment\r\n                        </td>\r\n                        <td>\r\n                            Worker Assessment Checklist\r\n                        </td>\r\n                        <td>\r\n                            Monthly\r\n                        </td>\r\n                        <td>\r\n                        Crew Lead/ Supervisors\r\n                        </td></tr>\r\n                    "
            + "<tr><td>\r\n                            Annual Review of OHS Program\r\n                        </td>\r\n                        <td>\r\n                            Annual Review of Health and Safety Program\r\n                        </td>\r\n                        <td>\r\n                            Annually\r\n                        </td>\r\n                        <td>\r\n                            Safety Coordinator/ JHSC\r\n                        </td></tr>\r\n                    "
            + "<tr><td>\r\n                            Crew Evaluation\r\n                        </td>\r\n                        <td>\r\n                            Crew Evaluation\r\n                        </td>\r\n                        <td>\r\n                            Annually\r\n                        </td>\r\n                        <td>\r\n                            Supervisors/ Managers\r\n                        </td></tr>\r\n                    "
            + "<tr><td>\r\n                            Drill Evaluation\r\n                        </td>\r\n                        <td>\r\n                            Emergency Response Test Drill EValuation\r\n                        </td>\r\n                        <td>\r\n                            As Required\r\n                        </td>\r\n                        <td>\r\n                            Drill Instructor\r\n                        </td></tr>\r\n                    "
            + "<tr><td>\r\n                            JHSC Evaluation\r\n                        </td>\r\n                        <td>\r\n                            JHSC Evaluation Tool\r\n                        </td>\r\n                        <td>\r\n                            Annually\r\n                        </td>\r\n                        <td>\r\n                            JHSC/ Safety Coordinator\r\n                        </td></tr>\r\n                    "
            + "<tr><td>\r\n                            Wildlife Danger Tree\r\n                        </td>\r\n                        <td>\r\n                            Wildlife Danger Tree Assessment Form\r\n                        </td>\r\n                        <td>\r\n                            As Required\r\n                        </td>\r\n                        <td>\r\n                            Site Assessor\r\n                        </td></tr>\r\n                    "
            + "<tr><td>\r\n                            Resource Road Driver\r\n                        </td>\r\n                        <td>\r\n                            Resource Road Driver Assessment\r\n                        </td>\r\n                        <td>\r\n                            Annually\r\n                        </td>\r\n                       <td>\r\n                           Supervisors\r\n                       </td></tr>\r\n                    "
            + "<tr><td>\r\n                            Supervisor Assessment\r\n                        </td>\r\n                        <td>\r\n                            Supervisor Assessment\r\n                        </td>\r\n                        <td>\r\n                            Annually\r\n                        </td>\r\n                        <td>\r\n                            Management\r\n                        </td></tr>\r\n                    "
            + "<tr><td>\r\n                            Review of Stats with Management\r\n                        </td>\r\n                        <td>\r\n                            Annual Review Record for Injury Management\r\n                        </td>\r\n                        <td>\r\n                            Annually\r\n                        </td>\r\n                        <td>\r\n                            Management\r\n                        </td></tr></tbody></table>";
    }
}
