/*
 * Shows a fixed spill response reference page. It has a back-arrow link drawn only when page
 * history allows going back, then eight numbered response steps, herbicide-specific actions, spill
 * kit content tables by kit level, and herbicide kit recommendations. Apart from the back link,
 * everything is constant HTML, so every render produces the same body. During initialization the
 * page adds its own route to the shared history service, so the history records this page whenever
 * it is visited.
 */
namespace JalvoDor.Pages.SafetyProgram.FieldcardsChecklistsECPs
{
    using System.Linq;
    using System.Threading.Tasks;
    using HelperLibrary.Models;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using JalvoDor;
    using JalvoDor.Models;
    using JalvoDor.Services;

    /// <summary>
    /// The same path is passed to AddPageToHistory in OnInitializedAsync, so both strings must
    /// change together if the route changes.
    /// </summary>
    [Route("/fieldcardschecklistsecps/SpillResponseAction")]
    public class SpillResponseAction : ComponentBase
{
  /// <summary>
  /// Set by the framework's injection before any lifecycle method or render runs; the
  /// null-forgiving initializer only silences nullable warnings.
  /// </summary>
  [Inject]
    private PageHistoryState PageHistoryStates { get; set; } = null!;

  /// <summary>
  /// Builds three nested divs (container, row, column) and fills the column with a heading followed
  /// by a long run of static HTML fragments.
  /// </summary>
  protected override void BuildRenderTree(RenderTreeBuilder __builder)
  {
    __builder.OpenElement(0, "div");
    __builder.AddAttribute(1, "class", "container-fluid");
    __builder.OpenElement(2, "div");
    __builder.AddAttribute(3, "class", "row justify-content-between");
    __builder.OpenElement(4, "div");
    __builder.AddAttribute(5, "class", "col-lg-6 policy");
    // The heading opens here but closes after the title text, so the optional back link sits
    // inside the heading, before the title.
    __builder.OpenElement(6, "h3");
    __builder.AddAttribute(7, "class", "mb-5 mt-2");
    // The link is emitted only when history reports a page to return to. Otherwise sequence
    // numbers 8 to 10 are skipped, which the diff handles because each call site keeps a fixed
    // number.
    if (PageHistoryStates.CanGoBack())
    {
      __builder.OpenElement(8, "a");
      // The href is read from the history service on every render, so it reflects whatever the
      // history holds at render time.
      __builder.AddAttribute(9, "href", PageHistoryStates.GetGoBackPage());
      // The Bootstrap Icons classes on an empty i element draw the arrow; the anchor has no text
      // of its own.
      __builder.AddMarkupContent(10, "<i class=\"bi bi-arrow-left-circle-fill\"></i>");
      __builder.CloseElement();
    }
    // The leading spaces and trailing line break pass into the HTML; the browser collapses them,
    // so they do not change the visible title.
    __builder.AddMarkupContent(11, "                SPILL RESPONSE \r\n            ");
    __builder.CloseElement();
    // From here on, each AddMarkupContent inserts a raw HTML fragment as one frame. The renderer
    // does not diff inside a fragment, which suits text that never changes.
    __builder.AddMarkupContent(12, "\r\n            <hr>\r\n            ");
    __builder.AddMarkupContent(13, "<h5 class=\"text-success\">Response Actions:</h5>\r\n            ");
    // This introductory paragraph states the plan's scope before the numbered steps begin.
    __builder.AddMarkupContent(14, "<p>\r\n                The Spill Response Plan outlines the assessments, procedures, notifications and follow-up actions taken to safely address and report spills of a hazardous substance.\r\n\r\n            </p>\r\n            ");
    // Each numbered step uses two calls: a bold paragraph for the title and a bullet list after
    // it. The step numbers live in the text rather than in an ordered list element.
    __builder.AddMarkupContent(15, "<p><strong>1.  Safety First</strong></p>\r\n            ");
    __builder.AddMarkupContent(16, "<ul><li>\r\n                    Do not put yourself at risk and wear appropriate PPE.\r\n                </li>\r\n                <li>\r\n                    Assess the magnitude and urgency of the situation; understand hazards.\r\n                </li>\r\n                <li>\r\n                    Evacuate; if necessary.\r\n                </li>\r\n                <li>\r\n                    Enforce NO SMOKING / NO HOT WORK.\r\n                </li>\r\n                <li>\r\n                    Never action any spill without first calling for assistance.\r\n                </li>\r\n                <li>\r\n                    Identify the source: chemical/ oil spilled (diesel, gasoline, etc.).\r\n                </li>\r\n                <li>\r\n                    Identify the quantity spilled.\r\n                </li></ul>\r\n            ");
    // Step 2 lists ignition sources to shut off, including the note that phones are used away from
    // the spill site.
    __builder.AddMarkupContent(17, "<p><strong>2.  Shut-off Ignition Sources</strong></p>\r\n            ");
    __builder.AddMarkupContent(18, "<ul><li>\r\n                    Motors, electrical circuits, naked lights, etc., radio’s, cell phone’s (to be used away from spill site).\r\n                </li>\r\n                <li>\r\n                    Extinguish any flame.\r\n                </li></ul>\r\n            ");
    // Step 3 covers stopping the flow at its source before containment begins in step 6.
    __builder.AddMarkupContent(19, "<p><strong>3. Stop the Product Flow</strong></p>\r\n            ");
    __builder.AddMarkupContent(20, "<ul><li>\r\n                    Use common sense, act quickly.\r\n                </li>\r\n                <li>\r\n                    Shut off pumps, close valves, plug the hole etc.\r\n                </li>\r\n                <li>\r\n                    Roll tank or drum so hole is up in air (if possible).\r\n                </li></ul>\r\n            ");
    // Step 4 has a single-item list, so area evacuation or sealing stays formatted like the other
    // steps.
    __builder.AddMarkupContent(21, "<p><strong>4. Warn People in the Immediate Area</strong></p>\r\n            ");
    __builder.AddMarkupContent(22, "<ul><li>\r\n                    Evacuate and / or seal off area if necessary.\r\n                </li></ul>\r\n            ");
    // Step 5 names the supervisor as the worker's only contact, and further notification is passed
    // on through them.
    __builder.AddMarkupContent(23, "<p><strong>5. Notify Your Supervisor</strong></p>\r\n            ");
    __builder.AddMarkupContent(24, "<ul><li>\r\n                    Contact your Supervisor immediately with the source and quantity, they will contact Fernvale Holdings.\r\n                </li></ul>\r\n            ");
    // Step 6 lists the containment methods, ending with getting outside help when needed.
    __builder.AddMarkupContent(25, "<p><strong>6. Contain the Spill Site</strong></p>\r\n            ");
    __builder.AddMarkupContent(26, "<ul><li>\r\n                    Block drains, culverts, ditches, build a dam or dike (use earth, straw, hog fuel, commercial absorbent, etc.).\r\n                </li>\r\n                <li>\r\n                    Put down absorbent materials, use spill containment equipment (spill kits, caches).\r\n                </li>\r\n                <li>\r\n                    Obtain additional assistance as required (contractors, equipment/supplies, suppliers).\r\n                </li></ul>\r\n            ");
    // Step 7 covers cleanup and disposal, including drumming contaminated soil for an approved
    // facility.
    __builder.AddMarkupContent(27, "<p><strong>7. Recovery and Disposal</strong></p>\r\n            ");
    __builder.AddMarkupContent(28, "<ul><li>\r\n                    Start cleanup procedures: use rubber gloves when handling contaminants and use safety glasses if deemed necessary.\r\n                </li>\r\n                <li>\r\n                    Use spill pads to recover hydrocarbon and / or antifreeze liquids.\r\n                </li>\r\n                <li>\r\n                    Once spill pads have absorbed as much as possible remove any contaminated soil and place into drums for disposal in an approved facility.\r\n                </li>\r\n                <li>\r\n                    Ensure materials are disposed of in an appropriate manner (i.e., spill pads or contaminated soil).\r\n                </li></ul>\r\n            ");
    // Step 8 is the last numbered step, and its fragment is followed by a rule that ends the
    // general steps.
    __builder.AddMarkupContent(29, "<p><strong>8. Restock Spill Kits</strong></p>\r\n            ");
    __builder.AddMarkupContent(30, "<ul><li>Ensure that spill kits are restocked when practicable.</li></ul>\r\n            <hr>\r\n            ");
    // This starts the herbicide section. Its items add to the eight general steps rather than
    // replacing them.
    __builder.AddMarkupContent(31, "<h5 class=\"tex-success\">Response Actions - <i>Herbicides</i></h5>\r\n            ");
    // The paragraph ties herbicide spills back to the general steps and stresses prevention
    // through transport, storage and transfer procedures.
    __builder.AddMarkupContent(32, "<p>\r\n                In addition to the spill response actions above, there are some specific items relating to herbicide spills. Follow all proper transport, storage and transfer procedures to minimize the potential for spills.\r\n            </p>\r\n            ");
    // A single fragment holds every herbicide-specific bullet. Tab characters and blank lines
    // inside the string pass through to the HTML, where the browser collapses them.
    __builder.AddMarkupContent(33, "<ul><li>\r\n                    \tWear personal protective gear including chemical-resistant gloves and the disposable coveralls.\r\n                    If a respirator is normally used when applying the substance, wear a respirator to clean up the spill.\r\n                </li>\r\n                <li>\r\n                    Do not smoke, drink, or eat during the clean-up.\r\n                </li>\r\n                <li>\r\n                    Work up-wind of the spilled material.\r\n                </li>\r\n                <li>\r\n                    If a substance is spilled on a person, remove contaminated clothing, thoroughly wash skin with soap and water and follow first aid directions for skin exposure.\r\n                </li>\r\n                <li>\r\n                    If a person inhaled the substance take them to fresh air and follow the first aid directions for inhalation.\r\n                </li>\r\n                <li>\r\n                    If the spill is inside, ventilate the area by opening doors and windows and using the fans.\r\n                </li>\r\n                <li>\r\n                    Keep bystanders and animals away from the spill.\r\n                </li>\r\n                <li>\r\n                    \tDo not apply water to the spilled substance, it will spread further.\r\n                </li>\r\n                <li>\r\n                    If the spill is in a public area such as a highway, call the local police.\r\n                </li>\r\n                <li>\r\n                    \tDecontaminate the area. Check the substance label and material safety data sheet (MSDS) for information on cleaning up spills.\r\n                </li>\r\n                <li>\r\n                    Decontaminate all equipment used in the cleanup: Remove and wash protective gear, change clothing immediately and launder as soon as possible, discard any badly contaminated clothing or equipment,shower using lots of soap and water.\r\n\r\n\r\n\r\n                </li></ul>\r\n\r\n            <hr>\r\n            ");
    // The equipment section begins here: three explanatory paragraphs, then two tables, then the
    // herbicide kit list.
    __builder.AddMarkupContent(34, "<h5 class=\"text-success\">Spill Response Equipment:</h5>\r\n            ");
    // The paragraph frames the kit contents as minimums that may be added to.
    __builder.AddMarkupContent(35, "<p>\r\n                The following spill kit guidelines establish the minimum content that should be available, additional supplies may be added as deemed necessary (and are based on Westcoast Spill Supply Forestry Kits).\r\n            </p>\r\n            ");
    // Level 1 to 3 kits may be partly used at any time, which is why this paragraph calls for
    // regular inspection and restocking.
    __builder.AddMarkupContent(36, "<p>\r\n                Level 1-3 kits are intended to be utilized on a regular basis as needed, and therefore at any given time may not contain all contents.  They should be included within a regular inspection schedule to ensure they are regularly restocked.\r\n            </p>\r\n            ");
    // Site conditions may let one kit serve nearby stations; the example given uses a single Level
    // 3 kit.
    __builder.AddMarkupContent(37, "<p>\r\n                These guidelines are provided to guide operations with appropriate spill kit selections, acknowledging that site specific conditions may be considered in selection (e.g., a marine fuel station in close proximity to a land fuel station may both be serviced by one Level 3 kit). Close proximity of Level 4 Kits may also be considered.\r\n            </p>\r\n            ");
    // The first table puts the Basic kit and the Level 1 kit side by side, one column each. Each
    // column lists item counts with a supplier kit reference underneath.
    __builder.AddMarkupContent(38, "<table class=\"table table-bordered table-striped table-info\"><thead><tr><th scope=\"row\">Basic Spill Kit – Pick Up Trucks w/o fuel</th>\r\n                        <th scope=\"row\">\r\n                            Level 1 Spill Kit – Pick Up Trucks with fuel,\r\n                            Log Trucks, Machinery (inc. DLS)\r\n                        </th></tr></thead>\r\n                <tbody><tr><td><ul><li>10 Absorbent pads (min. 5 universal)</li></ul>\r\n                            <p>\r\n                                WC Spill Supplies: KI-ESK-F1 Basic Equipment Spill Kit (Level 1)\r\n                            </p></td>\r\n                        <td><ul><li>15 Absorbent Pads</li>\r\n                                <li>5 Universal Pads</li>\r\n                                <li>2 3\" x 48\" Absorbent Socks</li>\r\n                                <li>2 HD Disposal Bags</li>\r\n                                <li>1 Pair Gloves</li>\r\n                                <li>\r\n                                    Additional recommended on site: shovel, PPE, spill\r\n                                    response plan\r\n                                </li></ul>\r\n                            <p>\r\n                                WC Spill Supplies: KI-ESK-F1B Basic Equipment Spill Kit in Nylon\r\n                                Bag (Level 1+)\r\n                            </p></td></tr></tbody></table>\r\n            ");
    // The second table uses the same two-column layout for Level 2 (non-marine) and Level 3
    // (marine) kits. Level 4 is mentioned in the text above but has no table.
    __builder.AddMarkupContent(39, "<table class=\"table table-bordered table-striped table-info\"><thead><tr><th scope=\"row\">\r\n                            Level 2 Spill Kit – Fuel Stations, Shops +\r\n                            Dryland Sorts (non-marine)\r\n                        </th>\r\n                        <th scope=\"row\">\r\n                            Level 3 Kit – Fuel Stations, Shops + Dryland\r\n                            Sorts (marine)\r\n                           \r\n                        </th></tr></thead>\r\n                <tbody><tr><td><ul><li>20 Absorbent Pads</li>\r\n                                <li>\r\n                                    \t20 Universal Pads\r\n                                </li>\r\n                                <li>\r\n                                    6 3\" x 48\" Absorbent Socks\r\n                                </li>\r\n                                <li>\r\n                                    \t4 2 lb. Bags of Oil Gator Remedial Granular Absorbent\r\n                                </li>\r\n                                <li>\r\n                                    1 1 lb. Jar of Plug n' Dike (leak stop)\r\n                                </li>\r\n                                <li>\r\n                                    \t5 Disposal Bags\r\n                                </li>\r\n                                <li>\r\n                                    \t1 Pair Gloves\r\n                                </li>\r\n                                <li>Additional recommended on site:  shovel, PPE, spill response plan</li></ul>\r\n                           <p>\r\n                                WC Spill Supplies:  KI-ESK-F3 Fuel Storage & Dispensing Spill Kit\r\n                           </p></td>\r\n                        <td><ul><li>\r\n                                    100 Absorbent Pads\r\n                                </li>\r\n                                <li>\r\n                                    8 Sections of 5” x 10’ Linkable Absorbent Boom\r\n                                </li>\r\n                                <li>\r\n                                    8 HD Hazmat Disposal Bags\r\n                                </li>\r\n                                <li>\r\n                                    2 Pairs Gloves\r\n                                </li>\r\n                                <li>Additional recommended on site:  shovel, PPE, spill response plan</li></ul>\r\n                          <p>\r\n                                WC Spill Supplies:  Mobile Marine / Dock Spill Response Kit - (KI-ESK360-M\r\n                          </p></td></tr></tbody></table>\r\n            ");
    // This title sits in a bold paragraph, matching the style of the numbered step titles.
    __builder.AddMarkupContent(40, "<p><strong>Herbicide Spill Kit Recommendations</strong></p>\r\n            ");
    // The herbicide kit items are extra contents added to whichever kit level already applies.
    __builder.AddMarkupContent(41, "<p>\r\n                The following herbicide spill kit recommendations are in addition to the Spill Kit levels above (i.e., additional content for herbicide application activities).\r\n            </p>\r\n            ");
    // This last fragment has no trailing whitespace, because the column closes immediately after
    // it.
    __builder.AddMarkupContent(42, "<ul><li>PPE:  resistant, unlined gloves, rubber boots, respirator, protective eyewear, disposable cove</li>\r\n                <li>\r\n                    Broom and scoop\r\n                </li>\r\n                <li>Disposal containers/ bags</li>\r\n                <li>\r\n                    \tDry absorbent material (e.g., sawdust, vermiculite, dry coarse clay, kitty litter, newspaper, paper towels, etc.\r\n                </li>\r\n                <li>\r\n                    \tLime, chlorine bleach or washing soda\r\n                </li>\r\n                <li>1 Spill response plan</li></ul>");
    // These three calls close the column, row and container divs opened at the start, innermost
    // first.
    __builder.CloseElement();
    __builder.CloseElement();
    __builder.CloseElement();
  }

  /// <summary>
  /// The method finishes synchronously, so Blazor runs the first render only after this
  /// registration has returned.
  /// </summary>
  protected override async Task OnInitializedAsync()
  {
    // This literal duplicates the Route attribute; if they differ, history records a path other
    // than the one the browser shows.
    this.PageHistoryStates.AddPageToHistory("/fieldcardschecklistsecps/SpillResponseAction");
  }
}
}
