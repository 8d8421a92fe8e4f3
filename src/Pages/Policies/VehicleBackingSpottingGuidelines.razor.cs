/*
 * Renders a fixed vehicle backing and spotting guideline page at /policies/VBG inside a Bootstrap
 * container, row and column. The page has a heading with an optional back link, followed by static
 * HTML held in a string array. When the component is initialized it records its own route in the
 * injected PageHistoryState. On every render it asks that same service whether to show a back link
 * and where the link should point. The render tree is written by hand with explicit sequence
 * numbers, so element nesting and numbering must be kept in step by whoever edits it.
 */
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;


namespace JalvoDor.Pages.Policies
{
    /// <summary>
    /// This is the component's only route. The same literal is passed to AddPageToHistory below, so
    /// change both together or the recorded history entry will not match the address the page is
    /// served at.
    /// </summary>
    [Route("/policies/VBG")]
    public class VehicleBackingSpottingGuidelines : ComponentBase
    {
        /// <summary>
        /// Blazor sets this injected property before OnInitializedAsync runs. Both the history
        /// update and the back-link check in BuildRenderTree go through this single instance.
        /// </summary>
        [Inject]
        PageHistoryState PageHistoryStates { get; set; }

        /// <summary>
        /// These HTML fragments are emitted in order, one AddMarkupContent call each. Blazor
        /// inserts markup content as raw HTML without encoding, so every entry must stay
        /// well-formed HTML. The whitespace-only first entry preserves the spacing between the
        /// heading and the paragraph. The three entries take sequence numbers 12, 13 and 14.
        /// </summary>
        private static readonly string[] PolicyMarkup =
        {
            "\r\n            ",
            "<p class=\"mt-5\">\r\n                Backing a vehicle, especially a truck larger than a van, is the most dangerous driving a vehicle operator may do on any given day. Straight trucks, dump trucks, bucket trucks, refuse trucks, utility trucks and others have very large blind spots that require the assistance of a \"spotter\" in order to be backed safely. When backing a company vehicle the following procedures should be followed:\r\n            </p>\r\n            ",
            "<ul><li>A spotter should always be used when the act of driving forward involves movement in the vicinity of lateral, overhead or other obstructions.</li>\r\n                <li>All employees, regardless of whether they are certified to drive, are required to perform spotting duties where necessary.</li>\r\n                <li>A driver who is alone in the vehicle may make the backing maneuver without a spotter while taking reasonable precautions to ensure the safety of the maneuver.</li>\r\n                <li>\r\n                    Backing maneuvers should not be made if drivers do not reasonably believe that they can make the maneuver in a safe manner. Precautions may include, but are not limited to:\r\n                    exiting the vehicle and making a visual inspection of the surrounding area,\r\n                    checking rear view mirrors and back-up camera if vehicle is so equipped, and\r\n                    activating the warning horn and making sure back-up alarm is working.\r\n                </li>\r\n                <li>The driver and the spotter should discuss the proposed maneuver before the driver begins and use highly visible and obvious hand signals at all times. Hand signals should be agreed upon prior to the commencement of the maneuver.</li>\r\n                <li>The spotter should maintain eye contact with the driver's eyes in the mirror even if this requires changing position frequently.</li>\r\n                <li>The spotter should continue to signal even when the driver's maneuver is unchanging or proceeding normally. Don't signal just when something different needs to happen or when the driver needs to stop.</li>\r\n                <li>If the spotter needs to stop spotting momentarily for any reason, make sure the driver stops the vehicle. Resume the maneuver only after spotting is resumed.</li>\r\n                <li>Maintain a safe distance or position from the vehicle while spotting and make sure there aren't any obstructions to your walking path prior to beginning the maneuver.</li>\r\n                <li>Use hand signals, not verbal signals. However, in an emergency the spotter may supplement hand signals with a verbal warning.</li>\r\n                <li>If the driver is unclear at any point about the spotter's signals the vehicle should be stopped immediately. Resume the maneuver when the driver and spotter have clarified the signals.</li>\r\n                <li>The vehicle should be stopped while the driver is looking away from the spotter for any reason including checking the other mirror.</li>\r\n                <li>When spotting, concentrate on spotting, not talking to someone in the vicinity.</li></ul>"
        };

        /// <summary>
        /// Every render produces the same nesting: container div, row div, column div, then an h3.
        /// The h3 is closed before the policy fragments are added, so the fragments become siblings
        /// of the heading inside the column rather than part of it.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers 0 to 11 are fixed to their source position so Blazor's diff can
            // pair frames between renders. They must stay constant and distinct, or the diff
            // cannot match old and new frames.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row justify-content-between");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col-lg-8 policy");
            builder.OpenElement(6, "h3");
            builder.AddAttribute(7, "class", "mb-5 mt-2");
            // When this is false, sequences 8 to 10 are simply absent from the tree. The title
            // keeps sequence 11 either way, so the diff still lines it up with the previous
            // render.
            if (PageHistoryStates.CanGoBack())
            {
                builder.OpenElement(8, "a");
                // The href is whatever GetGoBackPage returns at render time. It is a plain anchor
                // attribute, not an event handler, so no component code runs when it is clicked.
                builder.AddAttribute(9, "href", PageHistoryStates.GetGoBackPage());
                builder.AddMarkupContent(10, "<i class=\"bi bi-arrow-left-circle-fill\"></i>");
                // This closes only the anchor. The h3 stays open so the title text that follows
                // lands inside it, after the icon.
                builder.CloseElement();
            }
            builder.AddMarkupContent(11, "                 VEHICLE BACKING/SPOTTING GUIDELINES\r\n            ");
            // Closing the h3 here is what makes the following policy markup a sibling of the
            // heading inside the column div.
            builder.CloseElement();

            // Each entry gets its own sequence number 12 + i. For example, the list at index 2
            // gets 14.
            for (var i = 0; i < PolicyMarkup.Length; i++)
            {
                builder.AddMarkupContent(12 + i, PolicyMarkup[i]);
            }

            // These three closes match the divs opened at sequences 4, 2 and 0, innermost first.
            // Every OpenElement must be paired with a CloseElement.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Blazor calls this once per component instance, before the first render. The body has no
        /// await, so the history entry is already recorded by the time BuildRenderTree first calls
        /// CanGoBack.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Each new instance of the page makes this call again with its own route.
            PageHistoryStates.AddPageToHistory("/policies/VBG");
        }
    }
}
