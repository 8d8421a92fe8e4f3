/*
 * Renders a fixed personal protective equipment policy page by building the Blazor render tree by
 * hand instead of from markup. On initialization the component records its own route in the
 * injected page history object. Each render then opens a three-level Bootstrap layout and writes a
 * heading whose back link depends on that history. It then streams the constant HTML fragments in
 * Sections into the left column and places a one-entry table of contents beside it. The history
 * object is the only state; every other piece of output comes from constants.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies;

[Route("/policies/PPE")]
public class PPEPolicy : ComponentBase
{
    /// <summary>
    /// Raw HTML for the back arrow icon; it is written with AddMarkupContent, so the browser
    /// receives it as markup rather than as escaped text.
    /// </summary>
    private const string BackIcon = "<i class=\"bi bi-arrow-left-circle-fill\"></i>";

    /// <summary>
    /// Heading text carried with its surrounding spaces and line break as literal markup; the
    /// browser collapses that whitespace when it lays out the h3.
    /// </summary>
    private const string Title = "                 PERSONAL PROTECTIVE EQUIPMENT (PPE) POLICY\r\n            ";

    /// <summary>
    /// Ordered HTML fragments that make up the policy body; BuildRenderTree writes entry i with
    /// sequence number 12 + i, so these seven entries take 12 through 18. The id on the h5 entry is
    /// the scroll target named in TableOfContents, and the two strings must stay identical for the
    /// button to work.
    /// </summary>
    private static readonly string[] Sections =
    {
        "\r\n            <hr>\r\n            ",
        "<p>\r\n                All employees must ensure they have the required PPE when they are hired, and be instructed on its proper use and care. Employees are responsible for keeping PPE in good working condition and notifying their supervisor if any PPE no longer meets safe standards.\r\n            </p>\r\n            ",
        "<p>\r\n                All PPE must meet regulatory and Canadian Standards Association standards.\r\n            </p>\r\n            ",
        "<p>\r\n                The following provides a <i>guideline</i> to the requirements and use of PPE. A full listing of requirements can be found in the Occupational Heath and Safety Regulation at <a href=\"https://www.worksafebc.com/en\" target=\"_blank\">https://www.worksafebc.com/en</a></p>\r\n            ",
        "<h5 class=\"text-decoration-underline\" id=\"pperequirements\">PPE Requirements</h5>\r\n            ",
        "<table class=\"table table-striped table-bordered table-success\"><thead><tr><th scope=\"col\">PPE</th>\r\n                        <th scope=\"col\">Requirements</th>\r\n                        <th scope=\"col\">Used in these Situations</th></tr></thead>\r\n                <tbody><tr><th scope=\"row\">High Visability Clothing</th>\r\n                        <td><ul><li>The apparel must be a colour that contrasts with the environment.</li>\r\n                                <li>Must have at least 775 sq/cm of flourescent / retrofelective trim on bothe the front and back.</li></ul></td>\r\n                        <td><ul><li>When worker is outside of a vehicle or machine.</li></ul></td></tr>\r\n                    <tr><th scope=\"row\">Limb and Body Protection</th>\r\n                        <td><ul><li>Must be stored in a dry area.</li>\r\n                                <li>Must be free of holes and, in the case of hand protection, made of a material that provides a good grip.</li>\r\n                                <li>Must be impermeable when used in refueling.</li>\r\n                                <li>Saw crew must wear leg protection (power saw pants or chaps) *3600 minimum.</li></ul></td>\r\n                        <td><ul><li>When the worker is exposed to a substance or condition that is likely to puncture, abrade or affect the skin - or be absorbed through the skin.</li></ul></td></tr>\r\n                    <tr><th scope=\"row\">Head Protection</th>\r\n                        <td><ul><li>High-visability, side impact hardhat</li>\r\n                                <li>cleaned regularly and stored away from grease and tools</li>\r\n                                <li>Must be free of cracks, dents or any other damage.</li>\r\n                                <li>Chin straps must be used when wrokers are climbing, working from a height exceeding 3m, or working in high winds.</li></ul></td>\r\n                        <td><ul><li>Must be worn in any work area where there is danger of head injury from falling, flying or thrown objects, or other harmful contacts.</li></ul></td></tr>\r\n                    <tr><th scope=\"row\">Eye and Face Protection</th>\r\n                        <td><ul><li>Safety eyewear must fit properly and include side shields when necessary for worker safety.</li></ul></td>\r\n                        <td><ul><li>Safety eyewear must be worn when working in conditions that are likely to injure or irritate the eyes.</li>\r\n                                <li>Face protectors must also be used if there is a risk of face injury.</li>\r\n                                <li>3M respirators must be used when required.</li></ul></td></tr>\r\n                    <tr><th scope=\"row\">Safety Footwear</th>\r\n                        <td><ul><li>Must be of a design, construction and material appropriate to the protection required for the work environment.</li></ul></td>\r\n\r\n\r\n                        <td><ul><li>Safety footwear must consider the following factors: slipping, uneven terrain, abrasion, ankle protection and foot support, crushing potential, temperature extremes, corrosive substances, puncture hazards, electrical shock, and any other recognizable hazard.</li>\r\n                                <li>Toe and metatarsal protection, puncture resistance, and/or dielectric protection must be used where appropriate.</li>\r\n                                <li>Caulked or other equally effective footwear must be worn by workers who are required to walk on logs, piles, pilings or other round timbers.</li></ul></td></tr>\r\n                    <tr><th scope=\"row\">Hearing Protection</th>\r\n                        <td><ul><li>WorkSafeBC's regulations regarding noise exposure are:</li></ul>\r\n                            <p class=\"mb-2\">\r\n                                - 85dBA Lex daily noise exposure level.\r\n                            </p>\r\n                            <p class=\"mb-5\">\r\n                                -140 DBC peak sound level\r\n                            </p></td>\r\n                        <td><ul><li>If those levels cannot be practicable met, the employer must:</li></ul>\r\n                            <p class=\"mb-2\">\r\n                                -Reduce levels as low as possible\r\n                            </p>\r\n                            <p class=\"mb-2\">\r\n                                -Post warning signs regarding noise hazard areas\r\n                            </p>\r\n                            <p class=\"mb-2\">\r\n                                - Provide to workers hearing protection that meets CSA standards, and ensure it is worn effectively in noise hazard areas.\r\n                            </p></td></tr></tbody></table>\r\n            ",
        "<p>\r\n                I have read the PPE policy and accept the policy as outlined. I agree to use the appropriate PPE in the situations described above, and report any deficiencies in my PPE to my supervisor.\r\n            </p>"
    };

    /// <summary>
    /// Right-hand column with a single navigation button whose inline onclick finds the element by
    /// id and smooth-scrolls to it entirely in the browser, with no C# handler or server round trip
    /// involved.
    /// </summary>
    private const string TableOfContents =
        "<div class=\"col-4\"><div class=\"sticky-top toc\"><nav id=\"navbar\" class=\"h-100 flex-column align-items-stretch pe-4 border-end\"><nav class=\"nav nav-pills flex-column\"><button class=\"nav-link\" onclick=\"document.getElementById('pperequirements').scrollIntoView({behavior:'smooth', block:'start'})\">PPE Requirements</button></nav></nav></div></div>";

    /// <summary>
    /// Rebuilds the whole page on each render, using fixed sequence numbers per source position so
    /// the renderer can pair frames between renders: 0 to 5 for the wrapper elements, 6 to 11
    /// inside RenderHeading, 12 upward for Sections, then 19 and 20. RenderHeading is called while
    /// the column is still open, so the heading lands inside it above the sections.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "container-fluid");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "row justify-content-between");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "col-lg-6 policy");
        RenderHeading(builder);
        // With seven sections the last number used is 18, right before the 19 below; adding a
        // section means raising 19 and 20 so the numbers stay unique and ascending.
        for (var i = 0; i < Sections.Length; i++)
        {
            builder.AddMarkupContent(12 + i, Sections[i]);
        }
        // Closes the col-lg-6 column, so the table of contents becomes its sibling in the row
        // rather than part of the policy text.
        builder.CloseElement();
        builder.AddMarkupContent(19, "\r\n        ");
        builder.AddMarkupContent(20, TableOfContents);
        // Closes the row and then the container, matching the three elements opened at the top.
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Writes the h3 into whichever element is open when it is called, using sequence numbers 6 to
    /// 11, which fall between the column attribute and the first section. When CanGoBack is false,
    /// numbers 8 to 10 are skipped and the title follows directly. The numbers around the gap stay
    /// in ascending order.
    /// </summary>
    private void RenderHeading(RenderTreeBuilder builder)
    {
        builder.OpenElement(6, "h3");
        builder.AddAttribute(7, "class", "mb-5 mt-2");
        if (PageHistoryStates.CanGoBack())
        {
            builder.OpenElement(8, "a");
            // The href is read from the history at render time.
            builder.AddAttribute(9, "href", PageHistoryStates.GetGoBackPage());
            builder.AddMarkupContent(10, BackIcon);
            builder.CloseElement();
        }
        builder.AddMarkupContent(11, Title);
        builder.CloseElement();
    }

    /// <summary>
    /// Runs before the first render, so this route is recorded before RenderHeading first calls
    /// CanGoBack; the string must match the Route attribute on the class.
    /// </summary>
    protected override Task OnInitializedAsync()
    {
        PageHistoryStates.AddPageToHistory("/policies/PPE");
        return base.OnInitializedAsync();
    }

    /// <summary>
    /// Supplied by dependency injection when the component is created, before OnInitializedAsync
    /// first uses it.
    /// </summary>
    [Inject]
    private PageHistoryState PageHistoryStates { get; set; }
}
