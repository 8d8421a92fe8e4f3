/*
 * Renders a fixed vehicle use and safety procedure page at /policies/VPSP, using the same layout
 * pattern as the other policy pages. A container, row and column hold a heading, an optional back
 * arrow and a sequence of static HTML fragments. During initialization the component adds its
 * route to the injected PageHistoryState. Each render then reads from that same object to decide
 * whether a back link appears and which address it targets. Sequence numbers are assigned by hand,
 * so the fragment count in PolicyMarkup determines which numbers the loop consumes.
 */
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies
{
    /// <summary>
    /// The route is duplicated as a literal in OnInitializedAsync. Editing one without the other
    /// leaves the history holding an address that does not serve this page.
    /// </summary>
    [Route("/policies/VPSP")]
    public class VehicleUsePolicyandSafetyProcedures : ComponentBase
    {
        /// <summary>
        /// Injected by Blazor before initialization. The same PageHistoryState instance is written
        /// in OnInitializedAsync and read in BuildRenderTree.
        /// </summary>
        [Inject]
        PageHistoryState PageHistoryStates { get; set; }

        /// <summary>
        /// There are 21 static fragments, emitted in array order. Blazor adds them as raw HTML
        /// without encoding, so each one must remain well-formed on its own: an opened tag must be
        /// closed within the same string. The first entry contributes the horizontal rule under the
        /// heading, and the last adds the closing warning paragraph with the text-danger class.
        /// With 21 entries the loop uses sequence numbers 12 through 32.
        /// </summary>
        private static readonly string[] PolicyMarkup =
        {
            "\r\n            <hr>\r\n            ",
            "<p>\r\n                The following procedures apply to all Dorvanix drivers and the use of all Dorvanix vehicles. All users must be familiar with this policy and its contents to ensure safe traveling conditions for all Dorvanix employees, and other motor vehicle operators on both highways and resource roads. All drivers must at a minimum conduct an annual review of the policies presented within the binder and be familiar with all reporting documents within the binder contents. If you have any questions in regards to the information in this policy or how to complete any vehicle documents, contact your Health and Safety Coordinator or supervisor for clarification before operating any Dorvanix vehicle.\r\n            </p>\r\n            ",
            "<p>\r\n                1) All drivers must conduct an annual review of the Dorvanix vehicle policy and submit a current driver abstract.\r\n            </p>\r\n            ",
            "<p>\r\n                2) All drivers must be familiar with all reporting procedures laid out within the vehicle use safety binder.\r\n            </p><br>\r\n            ",
            "<ul><li>Dorvanix Designated Driver form</li>\r\n                <li>Dorvanix Vehicle Inspection form (filled out weekly)</li>\r\n                <li>Company incident report form</li>\r\n                <li>Dorvanix and all Dorvanix client safety procedures for driving on resource roads</li>\r\n                <li>Occupational Health and Safety Regulations (Parts16 and 17)</li></ul>\r\n            ",
            "<h5 class=\"text-decoration-underline\" id=\"vehiclesafety\">Vehicle Safety</h5>\r\n            ",
            "<p>\r\n                1.) Do not operate vehicle unless you have completed a full review of the Dorvanix Safety Program and Policies, and have filled out a Dorvanix Approved Driver form provided by management. Always ensure all required documentation is complete before commencing work.\r\n            </p>\r\n            ",
            "<p>\r\n                2.) NEVER attempt to operate any vehicle under the influence of prescription drugs, narcotics, or alcohol.\r\n            </p>\r\n            ",
            "<p>\r\n                3.) DO NOT operate a vehicle if you are suffering from lack of sleep, fatigue or stress (mental impairment).\r\n            </p>\r\n            ",
            "<p>\r\n                4.) DO NOT smoke in a Dorvanix company vehicle and always smoke away from your coworkers (2nd hand smoke).\r\n            </p>\r\n            ",
            "<p>\r\n                5.) DO NOT operate electronic and handheld devices while driving on any road (excluding radios). Radios should\r\n                be set to correct frequencies prior to driving. The use of hands-free devices is permitted.\r\n            </p>\r\n            ",
            "<p>\r\n                6.) Always ensure all passengers are using their seat belts\r\n            </p>\r\n            ",
            "<p>\r\n                7.) Always abide all traffic laws and speed limits (posted city highway signs and 60km/ hr on resource roads,\r\n                unless otherwise posted\r\n            </p>\r\n            ",
            "<p>\r\n                8.) Drive by the road conditions and visibility (sightlines, road conditions, dust or weather related visibility). Drive\r\n                accordingly and expect the unexpected at all times, always use your headlights.\r\n            </p>\r\n            ",
            "<p>\r\n                9.) When driving on resource roads always give the right of way to industrial vehicles, and always drive on the\r\n                right-hand side of the road.\r\n            </p>\r\n            ",
            "<p>\r\n                10.) Always use the correct posted radio frequencies when on resource roads and call your km's. the terms\"UP\" for increasing numbers and “DOWN” for decreasing numbers are preferred methods; generally you would hear “EMPTY” for increasing and “LOADED” for decreasing for heavy industrial vehicles (e.g. logging trucks, low-bed, and gravel trucks). Call your km’s at a minimum of every 3km’s unless within 3km’s of an oncoming vehicle, then call every km.\r\n            </p>\r\n            ",
            "<p>\r\n                11.) When parked on spur roads always leave the vehicle parked facing camp (emergency evacuation route), use\r\n                a spotter on narrow roads to avoid unnecessary damage, and block tires if parked on steep grades. Do not\r\n                park vehicles where they will encroach on or obstruct an active road or block a secondary road.\r\n            </p>\r\n            ",
            "<p>\r\n                12.) Before reversing or attempting to drive through difficult terrain, drivers must do  a walk around of their vehicle to assess any potential hazard. If crew members are present, drivers must use spotters while reversing or driving difficult terrain. Always engage 4wd when leaving main haul routes, and on mainlines when conditions require it (adverse weather such as snow or rain / muddy conditions, steep sections of mainlines).\r\n            </p>\r\n            ",
            "<p>\r\n                13.) Report all unsafe driving, all damage, hazards and  vandalism  immediately to  your supervisor.  Please\r\n                fill out a Vehicle Repair form if maintenance is required and submit to your supervisor promptly.\r\n            </p>\r\n            ",
            "<p>\r\n                14.)  Never drive with animals (dogs) in the crew cab.  Dogs must be in a crate in the back.\r\n            </p>\r\n            ",
            "<p class=\"text-danger\">\r\n                Remember, roads are radio assisted, not radio controlled!!! Drive accordingly.\r\n            </p>"
        };

        /// <summary>
        /// Opens three nested divs and an h3, closes the h3, writes the fragments into the
        /// innermost column, then closes the divs. Nothing is read from state except the back-link
        /// check, so the output changes only when CanGoBack or GetGoBackPage return something
        /// different.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequences 0 to 11 are literals tied to their source position. Blazor's diff relies
            // on them being stable across renders, so they should not be renumbered based on
            // runtime conditions.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row justify-content-between");
            builder.OpenElement(4, "div");
            // col-lg-8 makes the column span 8 of Bootstrap's 12 grid columns on large screens.
            // Below that breakpoint it is full width.
            builder.AddAttribute(5, "class", "col-lg-8 policy");
            builder.OpenElement(6, "h3");
            builder.AddAttribute(7, "class", "mb-5 mt-2");
            // If there is no earlier page, the anchor and icon at sequences 8 to 10 are omitted.
            // The title still renders at sequence 11, and the diff handles the gap.
            if (PageHistoryStates.CanGoBack())
            {
                builder.OpenElement(8, "a");
                // The link target is computed on every render rather than cached. A change in the
                // history shows up the next time the component re-renders.
                builder.AddAttribute(9, "href", PageHistoryStates.GetGoBackPage());
                // Only a Bootstrap icon element is emitted here, so the icon is the whole
                // clickable area of the link.
                builder.AddMarkupContent(10, "<i class=\"bi bi-arrow-left-circle-fill\"></i>");
                // This closes the anchor while the h3 stays open, placing the title text after the
                // icon within the heading.
                builder.CloseElement();
            }
            builder.AddMarkupContent(11, "                VEHICLE USE POLICY AND SAFETY PROCEDURES\r\n            ");
            // Ends the heading. Everything emitted by the loop below becomes a sibling of the h3
            // inside the column div.
            builder.CloseElement();

            // The loop bound is the array length. Adding or removing a fragment shifts the highest
            // sequence used, currently 32, and needs no other edit in this method.
            for (var i = 0; i < PolicyMarkup.Length; i++)
            {
                // For example, index 0 (the rule) gets sequence 12 and index 20 (the warning
                // paragraph) gets 32.
                builder.AddMarkupContent(12 + i, PolicyMarkup[i]);
            }

            // These closes pair, in reverse order, with the column, row and container divs opened
            // at sequences 4, 2 and 0.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Runs once per component instance before the first render. Because the method never
        /// awaits, the history update completes synchronously before BuildRenderTree runs.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Adds this page's route to the shared history. Navigating to this page again creates
            // a new instance, which repeats the call.
            PageHistoryStates.AddPageToHistory("/policies/VPSP");
        }
    }
}
