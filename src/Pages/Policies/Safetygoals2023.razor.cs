/*
 * Renders a fixed safety goals page as a Blazor component whose render tree is built by hand. It
 * follows the same pattern as the other policy pages: the route is recorded in the injected
 * history object on initialization, and each render writes a heading with an optional back link.
 * Unlike those pages, the body is one constant table and there is no table of contents, so the
 * column is wider and all three wrapper elements close together.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies;

[Route("/policies/SG")]
public class Safetygoals2023 : ComponentBase
{
    private const string BackIcon = "<i class=\"bi bi-arrow-left-circle-fill\"></i>";

    /// <summary>
    /// Heading text with literal whitespace and a line break; the browser collapses it inside the
    /// h3.
    /// </summary>
    private const string Title = "                SAFETY GOALS - 2023\r\n            ";

    /// <summary>
    /// The entire page body as one HTML table, written in a single markup frame, so editing the
    /// goals means editing this string only.
    /// </summary>
    private const string GoalsTable =
        "<table class=\"table  table-bordered table-striped table-info\"><tbody><tr><th scope=\"row\">SITUATIONAL AWARENESS (SA)</th>\r\n                        <td><ul><li>Inadequate situational awareness is identified as one of the primary factors in incidents that result in injury.</li>\r\n                                <li>SA is broken down into 3 segments:</li></ul>\r\n                            <p>1. Perception of the elements in the environment</p>\r\n                            <p>2. Comprehension of the situation</p>\r\n                            <p>3. Projection of future status.</p>\r\n                            <ul><li>SA guides the moment-to-moment change.</li>\r\n                                <li>SA means knowing where you are and what is going on around you.</li>\r\n                                <li>It allows you to be alert, informed and make better decisions.</li>\r\n                                <li>Know your location, your work tasks, the environment, and the potential risks.</li></ul></td></tr>\r\n                    <tr><th scope=\"row\">Reduce Incidents Caused from \"Struck By\"</th>\r\n                        <td><ul><li>\tMake good choices to minimize potential risks and ensure you are well prepared for the challenges.</li>\r\n                                <li>Know your hazards and stay focused.</li>\r\n                                <li>Ensure you are well trained for the job.</li>\r\n                                <li>\tPlan your route in and out of the block.</li>\r\n                                <li>\tUse the right PPE for the job and make sure it is in good working condition.</li>\r\n                                <li>\tBe aware of fatigue: it affects your decision-making skills and reaction time.</li>\r\n                                <li>\tBe mindful that your emphasis is not on production, slow down and have situational awareness.</li></ul></td></tr>\r\n                    <tr><th scope=\"row\">Reduce Vehicle Incidents</th>\r\n                        <td><ul><li>Always plan ahead, know where you are going and do your check ins!</li>\r\n                                <li>\tDrive safe speeds, according to road and weather conditions.</li>\r\n                                <li>Be observant, stay alert and focused on driving.</li>\r\n                                <li>Ensure you are <strong>FIT</strong> to drive! Driving while fatigued is dangerous.</li>\r\n                                <li>Always use caution and expect the unexpected.</li>\r\n                                <li>Review Safety Alerts regularly.</li></ul></td></tr></tbody></table>";

    /// <summary>
    /// Sequence numbers run 0 to 5 for the wrappers, 6 to 11 in RenderHeading, then 12 and 13 for
    /// the body, staying unique and ascending.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "container-fluid");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "row justify-content-between");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "col-lg-8 policy");
        // Called while the col-lg-8 column is open, so the heading lands inside it above the
        // table.
        RenderHeading(builder);
        builder.AddMarkupContent(12, "\r\n            ");
        builder.AddMarkupContent(13, GoalsTable);
        // Closes the column, row and container in the reverse order they were opened.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Writes the h3 with sequence numbers 6 to 11 and adds the back link only when the history
    /// reports a page to return to.
    /// </summary>
    private void RenderHeading(RenderTreeBuilder builder)
    {
        builder.OpenElement(6, "h3");
        builder.AddAttribute(7, "class", "mb-5 mt-2");
        if (PageHistoryStates.CanGoBack())
        {
            builder.OpenElement(8, "a");
            builder.AddAttribute(9, "href", PageHistoryStates.GetGoBackPage());
            builder.AddMarkupContent(10, BackIcon);
            builder.CloseElement();
        }
        builder.AddMarkupContent(11, Title);
        builder.CloseElement();
    }

    /// <summary>
    /// Runs before the first render, so this route is recorded before the heading asks CanGoBack;
    /// keep the path equal to the Route attribute.
    /// </summary>
    protected override Task OnInitializedAsync()
    {
        PageHistoryStates.AddPageToHistory("/policies/SG");
        return base.OnInitializedAsync();
    }

    /// <summary>
    /// Supplied by dependency injection when the component is created, before any lifecycle method
    /// uses it.
    /// </summary>
    [Inject]
    private PageHistoryState PageHistoryStates { get; set; }
}
