/*
 * Renders the contractor selection and management policy as a hand-built Blazor component at
 * /policies/CMP, using the same layout as the equipment policy page. OnInitializedAsync adds the
 * route to the shared PageHistoryState, and BuildRenderTree uses that service for an optional back
 * arrow in the heading. The body includes two tables and, like the three-entry table of contents,
 * is an HTML constant emitted as raw markup. The table-of-contents buttons scroll to the ids
 * contractorselection, contractormanagement and contractoractivities, which are defined on the
 * body's headings.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies;

/// <summary>
/// This path must match the string given to AddPageToHistory in OnInitializedAsync; the heading
/// text in BuildRenderTree is set separately.
/// </summary>
[Route("/policies/CMP")]
public class ContractorSelectionPolicy : ComponentBase
{
    /// <summary>
    /// Inserted unencoded through AddMarkupContent, so it must be valid HTML with verbatim-string
    /// doubled quotes. The three h5 ids are the scroll targets used by TableOfContents. The
    /// risk-level cells are plain text, and nothing in this class reads or checks them.
    /// </summary>
    private const string PolicyBody = @"
<hr>
<h5 class=""text-decoration-underline"" id=""contractorselection"">Contractor Selection</h5>
<p>
    Managers are in charge of conducting an evaluation of all contractors seeking to obtain work with Dorvanix Resource Consultants Ltd. Prior to selecting a contractor for forestry operations, the Manager in charge will obtain the following items:
</p>
<ul>
    <li>A WorkSafeBC Clearance Letter</li>
    <li>A summary of safety statistics from the potential contractor.</li>
    <li>A copy of the contractors Health and Safety Program.</li>
    <li>The contractors SAFE Companies certification and expiry date, or registration confirmation</li>
</ul>
<p>
    Managers will base their selection of contractors on the following criteria
</p>
<table class=""table table-bordered"">
    <thead>
        <tr>
            <th scope=""col"">Criteria</th>
            <th scope=""col"">Preselection Requirement </th>
        </tr>
    </thead>
    <tbody>
        <tr>
            <td>
                If performing forestry operations, does the company possess SAFE Companies certification? If the contractor is not performing forestry-oriented work, this criteria is non-applicable.
            </td>
            <td>
                Certified companies will be given preference. If a contractor is not certified, they may qualify for selection through verification of criteria #2.
            </td>
        </tr>
        <tr>
            <td>
                If the contractor is new to forestry, or has not yet obtained certification, are they registered for the SAFE Companies program? If the contractor is not performing forestry-oriented work, this criteria is non-applicable.
            </td>
            <td>
                If a certified contractor is not available or does not apply, potential contractors must be registered. The contractor will need to provide the expiry date for registration and explain their plan for certification; or be recognized by a certifying partner with which the BC Forest Safety Council has a reciprocity. Or by prohibiting the subcontracting.
            </td>
        </tr>
        <tr>
            <td>
                Has the contractor experienced any fatalities?
            </td>
            <td>
                No contractor will be selected who has experienced fatalities unless they can satisfy Dorvanix Management that they have made appropriate changes to their health and safety practices and program.
            </td>
        </tr>
        <tr>
            <td>
                Does the contractor have any outstanding orders against it? This information it to be confirmed through the Clearance Letter.
            </td>
            <td>
                No contractor will be selected who has outstanding orders against it from WorkSafeBC.
            </td>
        </tr>
        <tr>
            <td>
                If the contractor worked with Dorvanix last year, has their performance been reviewed?This will include examination of safety statistics for the year.
            </td>
            <td>
                Any contractor that has worked with Dorvanix in the past, must have an acceptable safety record during their past performance.
            </td>
        </tr>
        <tr>
            <td>
                Qualifications will be assessed based on education, training and experience of the contractor. Has the contractor coordinated a similar program in the past?
            </td>
            <td>
                Qualifications on key Contractor Personal will be requested. Past work experience references will be contacted for confirmation of past work / safety performance.
            </td>
        </tr>
    </tbody>
</table>
<p>
    A contractor may either utilize Dorvanix’s Health and Safety Program, or utilize their own. If they choose to utilize their own, their program will be evaluated by the Manager according to the criteria.
    If the Contractor’s program is lacking the required features, they will be given an opportunity to make the changes in order to meet Dorvanix’s requirements.
</p>
<p class=""mt-5""><h5 class=""text-decoration-underline"" id=""contractormanagement"">Contractor Management</h5></p>
<p>
    <ul>
        <li>All contractors working for Dorvanix must go through a Dorvanix Orientation prior to beginning work. The orientation will be recorded and kept with the rest of the contractor records</li>
        <li>If appropriate, Dorvanix management will also provide the contractor with a copy of the Dorvanix Health and Safety Program to outline their policies and procedures, and a Quick Reference Sheet with emergency information.</li>
        <li>Any contractor hired by Dorvanix is not permitted to hire any sub-contractors to perform work for Dorvanix.</li>
        <li>Dorvanix Managers will communicate their expectations for safety performance to contractors verbally during their meetings.</li>
        <li>If the contractor remains employed with Dorvanix on a continual basis, they must submit safety statistics on an annual basis. If a contractor is employed with Dorvanix on a temporary basis, the company must provide safety statistics prior to beginning employment.</li>
        <li>All contractors hired by Dorvanix must report any and all incidents and injuries that occur while performing work for Dorvanix, regardless of how minor the incident of injury is.</li>
        <li>Additionally, any contractors hired by Dorvanix must report any and all serious incidents and injuries (those in which there was a serious injury, death, or incident in which serious injury or death was narrowly avoided) that occur within the contractors company regardless of where it occurred.</li>
    </ul>
</p>
<p>
    Exceptions: Exceptions will be given to contractors that perform duties that are not forestry related. For example; general campsite maintenance, outhouse pumping, plumbing, construction of outbuildings. This exception will also apply to contractors that have been, or are employed by Northridge Timber if working on Northridge Timber land.
</p>
<p class=""mt-5""><h5 class=""text-decoration-underline"" id=""contractoractivities"">Contractor Activities</h5></p>
<table class=""table table-bordered"">
    <thead>
        <tr>
            <th scope=""col"">Activity</th>
            <th scope=""col"">Risk Level</th>
        </tr>
    </thead>
    <tbody>
        <tr><td>Heavy Duty Machine Work</td><td>L</td></tr>
        <tr><td>Falling Trees</td><td>H</td></tr>
        <tr><td>Manual Brushing</td><td>H</td></tr>
        <tr><td>Campsite Maintenance</td><td>L</td></tr>
        <tr><td>Construction (building outhouses, wood sheds)</td><td>L</td></tr>
        <tr><td>Danger Tree Assessments</td><td>L</td></tr>
        <tr><td>Wood Waste Removal</td><td>L</td></tr>
        <tr><td>Outhouse Pumping</td><td>L</td></tr>
        <tr><td>Chemical Brusher</td><td> L-M</td></tr>
    </tbody>
</table>";

    /// <summary>
    /// One button per section id in PolicyBody, in the same order as the sections; the inline
    /// onclick runs in the browser, and an id with no matching element makes getElementById return
    /// null and the click fail.
    /// </summary>
    private const string TableOfContents = @"
<div class=""col-4"">
    <div class=""sticky-top toc"">
        <nav id=""navbar"" class=""h-100 flex-column align-items-stretch pe-4 border-end"">
            <nav class=""nav nav-pills flex-column"">
                <button class=""nav-link"" onclick=""document.getElementById('contractorselection').scrollIntoView({behavior:'smooth', block:'start'})"">Contractor Selection</button>
                <button class=""nav-link"" onclick=""document.getElementById('contractormanagement').scrollIntoView({behavior:'smooth',block:'start'})"">Contractor Management</button>
                <button class=""nav-link"" onclick=""document.getElementById('contractoractivities').scrollIntoView({behavior:'smooth',block:'start'})"">Contractor Activities</button>
            </nav>
        </nav>
    </div>
</div>";

    /// <summary>
    /// Injected before initialization; the component cannot be created unless PageHistoryState is
    /// registered with dependency injection.
    /// </summary>
    [Inject] PageHistoryState PageHistoryStates { get; set; }

    /// <summary>
    /// With no await inside, this completes during initialization, so the route is already recorded
    /// when the first render checks CanGoBack.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // The string matches the Route attribute; a mismatch would record a path other than the
        // one this page is served at.
        PageHistoryStates.AddPageToHistory("/policies/CMP");
    }

    /// <summary>
    /// The tree built here matches the equipment policy page: container, row, a half-width policy
    /// column with heading and body, then a table-of-contents column; sequence numbers stay fixed
    /// literals so diffing can pair frames between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "container-fluid");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "row justify-content-between");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "col-lg-6 policy");
        builder.OpenElement(6, "h3");
        builder.AddAttribute(7, "class", "mb-5 mt-2");
        // The back arrow appears only when the history service allows going back; sequence numbers
        // 8 to 10 are then emitted, and otherwise they are skipped without affecting later frames.
        if (PageHistoryStates.CanGoBack())
        {
            builder.OpenElement(8, "a");
            builder.AddAttribute(9, "href", PageHistoryStates.GetGoBackPage());
            builder.AddMarkupContent(10, "<i class=\"bi bi-arrow-left-circle-fill\"></i>");
            builder.CloseElement();
        }
        // Plain text, HTML-encoded by AddContent; the spaces on both sides separate the title from
        // the icon.
        builder.AddContent(11, " CONTRACTOR MANAGEMENT POLICY ");
        builder.CloseElement();
        // Placed after the h3 closes and before the column closes, so tables and lists render
        // inside the policy column.
        builder.AddMarkupContent(12, PolicyBody);
        builder.CloseElement();

        // Emitted after the policy column closes but inside the row, so it becomes the right-hand
        // column.
        builder.AddMarkupContent(13, TableOfContents);

        // The final two CloseElement calls close the row and then the container, balancing the
        // first two OpenElement calls.
        builder.CloseElement();
        builder.CloseElement();
    }
}
