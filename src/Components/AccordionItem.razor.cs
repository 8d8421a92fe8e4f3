/*
 * Renders one collapsible section as nested elements: an outer container with accordionId, an item
 * holding a header button, and a body wrapping ChildContent. The ids link the pieces: the button
 * targets collapseId, the body is labelled by headerId, and its parent selector points back at
 * accordionId.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JalvoDor.Components
{
    [Route("/accordionitem")]
    public class AccordionItem : ComponentBase
    {
        [Parameter]
        public string headerId { get; set; }
        [Parameter]
        public string accordionId { get; set; }
        [Parameter]
        public string collapseId { get; set; }
        [Parameter]
        public string headerTitle { get; set; }
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The sequence numbers are fixed literals, so render diffing can match each frame
            // across renders; they must stay constant and in increasing order in this method.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "accordion");
            builder.AddAttribute(2, "id", accordionId);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "accordion-item");

            builder.OpenElement(5, "h2");
            builder.AddAttribute(6, "class", "accordion-header");
            builder.AddAttribute(7, "id", headerId);
            builder.OpenElement(8, "button");
            // The "collapsed" class and aria-expanded of false match the body lacking a "show"
            // class, so the section starts closed.
            builder.AddAttribute(9, "class", "accordion-button dorvanix collapsed");
            builder.AddAttribute(10, "type", "button");
            builder.AddAttribute(11, "data-bs-toggle", "collapse");
            // The "#" prefix turns the raw id into an id selector, while aria-controls below takes
            // the bare id.
            builder.AddAttribute(12, "data-bs-target", "#" + collapseId);
            builder.AddAttribute(13, "aria-expanded", "false");
            builder.AddAttribute(14, "aria-controls", collapseId);
            builder.AddContent(15, headerTitle);
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(16, "\r\n          ");

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "id", collapseId);
            builder.AddAttribute(19, "class", "accordion-collapse collapse");
            builder.AddAttribute(20, "aria-labelledby", headerId);
            // Naming the outer container as parent scopes collapse behaviour to this accordion's
            // items.
            builder.AddAttribute(21, "data-bs-parent", "#" + accordionId);
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "accordion-body");
            builder.AddContent(24, ChildContent);
            builder.CloseElement();
            builder.CloseElement();

            // These two closes end the item and the outer container; every OpenElement needs a
            // matching CloseElement, or the render tree is malformed.
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
