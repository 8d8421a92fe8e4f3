/*
 * Renders a fixed employee-responsibilities policy page as a Blazor component whose render tree is
 * built by hand with RenderTreeBuilder rather than from Razor markup. The layout is a two-column
 * Bootstrap row: the policy text on the left and a sticky table of contents on the right. The
 * injected PageHistoryState is the only state involved. OnInitializedAsync records this page's
 * route in it, and BuildRenderTree asks it whether to show a back link and where that link should
 * point. Because OnInitializedAsync never awaits, it finishes before the first render, so the
 * history already holds this route when CanGoBack is first evaluated.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies;

/// <summary>
/// This template must stay identical to the string passed to AddPageToHistory in
/// OnInitializedAsync. If only one of them changes, the history records a path other than the one
/// this page is actually served at.
/// </summary>
[Route("/policies/ER")]
public class DorvanixEmployeeResponsibilities : ComponentBase
{
    /// <summary>
    /// Filled in by dependency injection before any lifecycle method runs. Every use dereferences
    /// it with no null check, so a registration for PageHistoryState must exist. The service's
    /// lifetime, and so how long the recorded history survives, is set by that registration.
    /// </summary>
    [Inject]
    private PageHistoryState PageHistoryStates { get; set; }

    /// <summary>
    /// Rebuilds the whole page on every render. Each sequence number is a hard-coded literal tied
    /// to its call site and rises through the method. The diffing algorithm relies on this to match
    /// frames between renders, so numbers must never be computed, reordered or reused.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Outer container, closed by the last CloseElement in the method. Every OpenElement needs
        // a matching CloseElement in reverse order, or the render tree is malformed.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "container-fluid");
        builder.OpenElement(2, "div");
        // justify-content-between pushes the text column and the contents column to opposite edges
        // of the row, with any unused grid units between them.
        builder.AddAttribute(3, "class", "row justify-content-between");

        // Below the lg breakpoint, col-lg-6 is full width (12 units), so the col-4 contents wrap
        // onto a new line under the text. At lg and wider the column is 6 units, and the 12 − 6 −
        // 4 = 2 spare units sit between the two columns.
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "col-lg-6 policy");

        // The heading holds the optional back link followed by the title text.
        builder.OpenElement(6, "h3");
        builder.AddAttribute(7, "class", "mb-5 mt-2");
        // Checked on every render. When it returns false, sequence numbers 8 to 10 are simply
        // absent. The diff copes with that because the numbers that remain are the same literals
        // as before.
        if (PageHistoryStates.CanGoBack())
        {
            builder.OpenElement(8, "a");
            // The href comes straight from GetGoBackPage. Following it is an ordinary navigation
            // to that URL, not a browser back step.
            builder.AddAttribute(9, "href", PageHistoryStates.GetGoBackPage());
            // The anchor has no text of its own, so this icon is its only visible and clickable
            // content.
            builder.AddMarkupContent(10, "<i class=\"bi bi-arrow-left-circle-fill\"></i>");
            // Closing the anchor inside the branch keeps the element stack balanced whether or not
            // the link is emitted.
            builder.CloseElement();
        }
        // Browsers collapse the surrounding spaces and line breaks, leaving a single space between
        // the icon and the title.
        builder.AddMarkupContent(11, "                 EMPLOYEE RESPONSIBILITIES\r\n            ");
        builder.CloseElement();

        // This rule and every block after it are raw markup frames. Blazor inserts each one as a
        // single HTML chunk and never diffs inside it, so any edit replaces the whole block.
        builder.AddMarkupContent(12, "\r\n            <hr>\r\n            ");
        builder.AddMarkupContent(13, "<p>\r\n                Dorvanix is committed to providing a safe and rewarding working environment, as well as excellent quality and value for our clients. This document is intended to help us achieve these goals by providing a standard for measuring our performance and providing a basis for continual improvement, both as individuals and as a company. Along with annual performance reviews, this document is intended to be part of an open dialogue for constructive feedback between all members of the Dorvanix team.\r\n            </p>\r\n            ");
        // Each section heading's id is the scroll target for one button in the table of contents.
        // Renaming an id here needs the same change in that button's getElementById call.
        builder.AddMarkupContent(14, "<h5 class=\"text-decoration-underline\" id=\"allemployeesandmanagement\">All Employees and Management</h5>\r\n            ");
        builder.AddMarkupContent(15, "<ul><li>Communicate – Let your crew boss, crew coordinator and Jordan know if you need time off as early as possible, and right away if you are unable to make a scheduled shift. Ask for help, clarification or accommodation if you need it.</li>\r\n                <li>Be prepared and punctual – Arrive at the meeting place on time, with all necessary gear in good condition, including spare tools and clothing. Ensure you have had adequate rest, good nutrition and are in good health.</li>\r\n                <li>Work safely – Always act in accordance with the Dorvanix safety policy, and report any injuries, unsafe acts or conditions. Do not attempt any tasks without adequate training and skill.</li>\r\n                <li>Work efficiently – Make sure you understand the plan before starting work. Ask your crew lead or a more experienced crew member for tips to improve technique and efficiency. Experienced crew members, share your expertise! Make sure you know and follow the quality requirements for the job. Focus on your job while at work; leave phones in the truck for lunch break unless it is necessary for safety.</li>\r\n                <li>Be professional and courteous – to your coworkers, to clients, to other contractors, and to the public</li></ul>\r\n            ");
        // Scroll target for the second contents button. The list below it is one markup frame,
        // like the others.
        builder.AddMarkupContent(16, "<h5 class=\"text-decoration-underline\" id=\"approveddrivers\">Approved Drivers</h5>\r\n            ");
        builder.AddMarkupContent(17, "<ul><li>In addition to the above, approved drivers are responsible for transporting their crew safely to and from work</li>\r\n                <li>Drive safely – Always follow the rules of the road. Ensure your license is valid. You must complete and sign an Approved Driver form and submit a copy of your driver’s abstract to the safety coordinator before driving any Dorvanix vehicles.</li>\r\n                <li>Ensure you are competent to drive – Do not operate any equipment you have not been trained for, or any that you are not comfortable operating. If you are tired, ask another approved driver to take over.</li>\r\n                <li>Inspect your vehicle – Do daily pre and post trip walk arounds. Complete weekly vehicle inspection reports every Thursday, and submit inspection form to the vehicle coordinator and safety coordinator. Report any deficiencies immediately; correct any that you are able to (topping up fluids, changing bulbs etc.)</li>\r\n                <li>Keep your vehicle clean – Make sure your crew removes all their garbage daily. Ensure all required safety gear is available, operational and properly stowed. Ask for help from your crew, for example while fueling, have crew members wash windows and headlights.</li>\r\n                <li>Keep your tank full – always top up your fuel tank</li></ul>\r\n            ");
        // Scroll target for the third contents button.
        builder.AddMarkupContent(18, "<h5 class=\"text-decoration-underline\" id=\"crewleads\">Crew Leads</h5>\r\n            ");
        builder.AddMarkupContent(19, "<ul><li>In addition to the general responsibilities, crew bosses are responsible for helping create and maintain a safe working environment for their crew, monitoring and managing the quality and efficiency of their crew’s work, and interacting with clients, other contractors and the public in a professional manner.</li>\r\n                <li>Ensure the safety of your crew – Always have a tailgate meeting before starting work – communicate and document the evacuation plan and all safety considerations. Make contact with other crews in the area. Have all appropriate signage, and make sure everyone has all PPE and equipment in good condition. Let the safety coordinator know when you are low on safety equipment and documentation, before it runs out. Crew bosses are also responsible for monitoring environmental conditions such as heat, rain, snowfall and wind during work, and shutting down if necessary.</li>\r\n                <li>Set a good example and be a mentor to your crew – Arrive at the meeting point ahead of your crew. Make sure that you have all the necessary information and equipment. Always work in a safe and efficient manner and train your crew to do the same.</li>\r\n                <li>Check in and out every day from your meeting point – Include names of all crew members, vehicle name or license plate, destination and any special equipment taken.</li>\r\n                <li>Communicate – Always have your phone and iPad charged. Be reachable at the end of the day in case the plan changes. Take your iPad home at the end of the day so you can load maps. Make sure you have a plan and backup plan from the crew coordinator. Maintain regular communication regarding work progress and any other concerns with the crew coordinator. Crew bosses are required to communicate the plan and meeting times with their crew.</li>\r\n                <li>Keep complete, accurate and detailed records – Keep track of sign outs and sign ins of chemical, trees, cones, etc. Fill out all applicable records for the day (map the area done on Avenza, complete crew timesheets including hectares, herbicide ops records etc.). As soon as a block finishes, send map, start and end date, and complete herbicide ops records to the crew coordinator.</li></ul>\r\n            ");
        // Last scroll target. Its button is the last one in the table of contents.
        builder.AddMarkupContent(20, "<h5 class=\"text-decoration-underline\" id=\"management\">Management</h5>\r\n            ");
        builder.AddMarkupContent(21, "<ul><li>In addition to the general responsibilities, Management is responsible for creating a safe and efficient working environment throughout the company.</li>\r\n                <li>Safety – The crew coordinator is responsible for monitoring shut down criteria (heat, rainfall, snowfall wind etc.), and communicating with the crew bosses when the crew should shut down or change plans. The safety coordinator is responsible for providing required safety equipment (caulks, whistles, gloves, safety glasses and first aid supplies), and up to date safety information and forms, as requested by the crew bosses. The Vehicle coordinator is responsible for maintaining the fleet in safe working order and ensuring vehicle safety equipment (jacks, tow ropes, shovels, first aid equipment, spare fluids and bulbs etc.) spare keys, gate keys and fuel cards are available for each vehicle.</li>\r\n                <li>Planning – The crew coordinator and Jordan are responsible for communicating with the client and crew leads to create a work flow plan that can be safely and efficiently carried out by the crews. When possible the plan should cover at least the week ahead and there should be a backup plan in place. The plan should be continually updated and communicated with all relevant parties.</li>\r\n                <li>Communication – Management is responsible for timely communication of the plan with the crew leads, preferably as soon as the crew is back from work for the day ahead and Friday afternoon for the week ahead, whenever possible. Management is also responsible for initiating contact with relevant Prime Contractors prior to sending a crew into a new work area, as well as timely and continual communication with the client.</li>\r\n                <li>Information – Management is responsible for maintaining the flow of accurate and detailed operational and safety information between the client and the crew leads in a timely manner.</li></ul>");
        // Closes the text column, so the table of contents added next becomes its sibling inside
        // the row.
        builder.CloseElement();

        // Whitespace-only markup between the two columns. It has no effect on layout.
        builder.AddMarkupContent(22, "\r\n        ");
        // A sticky-top wrapper keeps the contents in view while the text scrolls. The buttons use
        // inline onclick JavaScript rather than Blazor event handlers, so a click scrolls in the
        // browser with no component re-render. If an id does not match a heading, getElementById
        // returns null and the click throws a script error instead of scrolling.
        builder.AddMarkupContent(23, "<div class=\"col-4\"><div class=\"sticky-top toc\"><nav id=\"navbar\" class=\"h-100 flex-column align-items-stretch pe-4 border-end\"><nav class=\"nav nav-pills flex-column\"><button class=\"nav-link\" onclick=\"document.getElementById('allemployeesandmanagement').scrollIntoView({behavior:'smooth', block:'start'})\">All Employees and Management</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('approveddrivers').scrollIntoView({behavior:'smooth', block:'start'})\">Approved Drviers</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('crewleads').scrollIntoView({behavior:'smooth', block:'start'})\">Crew Leads</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('management').scrollIntoView({behavior:'smooth', block:'start'})\">Management</button></nav></nav></div></div>");

        // These two calls close the row and then the outer container. With the anchor branch, the
        // page has five opens and five closes when the link is shown, and four of each otherwise.
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Runs once per component instance, before its first render. The body contains no await, so
    /// the returned task is already complete and no extra render happens before BuildRenderTree.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // A new instance calls this again on each visit. How repeated entries for the same path
        // are treated depends on PageHistoryState.
        PageHistoryStates.AddPageToHistory("/policies/ER");
    }
}
