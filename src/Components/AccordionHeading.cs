using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JalvoDor.Components
{
    /// <summary>
    /// Wraps one or more AccordionItems; the items themselves render the accordion markup with
    /// accordionId, so this only groups them with some space below.
    /// </summary>
    public class AccordionHeading : ComponentBase
    {
        [Parameter]
        public string accordionId { get; set; }
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mb-3");
            builder.AddContent(2, ChildContent);
            builder.CloseElement();
        }
    }
}
