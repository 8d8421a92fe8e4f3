/*
 * Builds a fixed block of field-safety content in Blazor. OnInitializedAsync fills JSBList with
 * five hard-coded sections, and each section holds activities with a risk level, a hazard text, a
 * list of safety measures and an optional footer. BuildRenderTree then walks that list to emit
 * headings, card rows, lists and rules. The two methods share only JSBList, and initialization
 * must finish before rendering reads it. RiskColor turns a lowercased risk level into a Bootstrap
 * text color class for the risk icon. Output follows list order exactly, with no sorting,
 * filtering or merging of repeated titles.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies.Jsbcomponents
{
    /// <summary>
    /// Derives from ComponentBase and overrides BuildRenderTree itself, so all of its markup comes
    /// from builder calls in C# rather than from a markup template. It declares no parameters and
    /// no injected services, so its content depends only on what OnInitializedAsync puts into
    /// JSBList.
    /// </summary>
    public class JSB_General : ComponentBase
    {
        /// <summary>
        /// Sections in display order. The list is created empty with the instance and filled by
        /// OnInitializedAsync, and BuildRenderTree only reads it. Each section supplies
        /// Description, URLID and Activities, and each activity supplies the fields read during
        /// rendering. The field is public and mutable, so code holding the instance can change the
        /// list, and such changes appear in the output on the component's next render.
        /// </summary>
        public List<JSBSectionModel> JSBList = new List<JSBSectionModel>();

        /// <summary>
        /// Rebuilds the whole fragment on each render: a fixed title, then for each section an
        /// optional heading, and for each activity a card of three rows, an optional footer and a
        /// rule. The first integer of each builder call is a sequence number tied to that call's
        /// place in the source, not to the item being rendered. Inside the loops the same numbers
        /// repeat for every section, activity and measure, which is what the diffing expects. New
        /// calls need new fixed literals that keep increasing in source order. Computing them at
        /// run time, for example with a counter, breaks that matching.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // AddMarkupContent inserts its string as raw HTML without encoding, so it is used only
            // for constant markup such as this rule. Every value taken from the data goes through
            // AddContent or AddAttribute instead, and these encode it.
            builder.AddMarkupContent(0, "<hr>\r\n");
            // Top heading and rule in one raw string. Its id is a literal, so it does not depend
            // on the data, and it renders even when JSBList is empty. In that case the entire
            // output is the rule, this heading and the rule after it.
            builder.AddMarkupContent(1, "<h4 class=\"text-success\" id=\"section1jsbgeneral\"><strong>SECTION 1: General</strong></h4>\r\n<hr>");

            // Sections come out in list order, which is the order of the five Add calls in
            // OnInitializedAsync. An empty section list skips this loop entirely.
            foreach (var section in JSBList)
            {
                // Only a Description equal to the empty string suppresses the heading and its
                // rule. The section's activities still render, directly after the previous
                // section's closing rule, with nothing to mark the boundary. Every section created
                // in this file has a non-empty Description, so each one gets a heading.
                if (section.Description != "")
                {
                    // Section heading as an h5. Unlike the fixed title above, it is built element
                    // by element because its id and text come from the section.
                    builder.OpenElement(2, "h5");
                    // Attributes can only be added right after OpenElement and before any child
                    // content, so the class and id calls must stay ahead of AddContent.
                    builder.AddAttribute(3, "class", "text-success");
                    // The id is the section's URLID, for example 'transportation' for the second
                    // section, so each section heading can be located by that id. Nothing here
                    // checks uniqueness, so two sections with the same URLID would give two
                    // elements with the same id.
                    builder.AddAttribute(4, "id", section.URLID);
                    // AddContent encodes the description as text, so characters such as '&' or '<'
                    // show literally instead of being read as markup.
                    builder.AddContent(5, section.Description);
                    // Closes the h5. The rule emitted next must come after this call, or it would
                    // end up inside the heading.
                    builder.CloseElement();
                    // Rule between the section heading and its first activity card. The newline
                    // and indentation in the string stay in the output as whitespace text.
                    builder.AddMarkupContent(6, "\r\n        <hr>");
                }

                // Each activity becomes the same block: a header row with title and risk, a hazard
                // row, a safety-measure row, an optional footer and a closing rule. Repeated
                // titles are not merged, so the two 'Traveling by boat' activities in the
                // transportation section each get their own full block. Activities must be
                // non-null for the loop to run, and an empty list renders nothing after the
                // section heading.
                foreach (var activity in section.Activities)
                {
                    // The level is lowercased once and used twice: to choose the color class in
                    // RiskColor and as an extra class name on the icon. For 'High' this gives
                    // 'high'. RiskLevel must be non-null, because calling ToLower on null throws
                    // and the render fails.
                    string risk = activity.RiskLevel.ToLower();

                    // Header row. It shares the jsbcard-header class with the other two rows,
                    // which marks them as parts of one activity card, and mb-3 adds bottom margin
                    // below this row.
                    builder.OpenElement(7, "div");
                    // The class is set right after OpenElement, since attributes cannot follow
                    // child content of the same element.
                    builder.AddAttribute(8, "class", "row jsbcard-header mb-3");
                    // Left column, col-8, holding the icon and the activity title. Together with
                    // the col-4 risk column it fills the twelve grid columns of the row.
                    builder.OpenElement(9, "div");
                    builder.AddAttribute(10, "class", "col-8");
                    // Clipboard icon plus trailing whitespace in one raw string, since it carries
                    // no data. The whitespace separates the icon from the title label.
                    builder.AddMarkupContent(11, "<i class=\"bi bi-clipboard-check\"></i>\r\n                ");
                    builder.OpenElement(12, "label");
                    // fw-semibold bolds the title and ps-1 adds a small left padding between it
                    // and the icon.
                    builder.AddAttribute(13, "class", "fw-semibold ps-1");
                    // Activity title as encoded text. Titles are shown as written, including
                    // trailing spaces or periods such as in 'In flight.'.
                    builder.AddContent(14, activity.Activity);
                    builder.CloseElement();
                    // Closes the col-8 column after the line above closed the label, so the
                    // whitespace and risk column that follow become its siblings inside the same
                    // row.
                    builder.CloseElement();
                    builder.AddMarkupContent(15, "\r\n            ");
                    // Right column, col-4, holding the stop-light icon and then the risk level
                    // text.
                    builder.OpenElement(16, "div");
                    builder.AddAttribute(17, "class", "col-4");
                    // Icon element with no content; its look comes entirely from the classes set
                    // next.
                    builder.OpenElement(18, "i");
                    // The class list is built by concatenation: base icon classes, then the color
                    // from RiskColor, then the lowercased level. For RiskLevel 'Medium' the result
                    // is 'bi bi-sign-stop-lights-fill text-warning medium', and for 'High' it ends
                    // in 'text-danger high'. A level containing spaces would add several class
                    // names.
                    builder.AddAttribute(19, "class", "bi bi-sign-stop-lights-fill " + RiskColor(risk) + " " + risk);
                    builder.CloseElement();
                    builder.AddMarkupContent(20, "\r\n                ");
                    // Label beside the icon, inside the same col-4 column.
                    builder.OpenElement(21, "label");
                    builder.AddAttribute(22, "class", "fw-semibold");
                    // The label shows RiskLevel as stored, not the lowercased copy, so 'High'
                    // appears capitalized while the class name uses 'high'.
                    builder.AddContent(23, activity.RiskLevel);
                    builder.CloseElement();
                    builder.CloseElement();
                    // Closes the header row. The two closes before it ended the risk label and the
                    // col-4 column, so three closes here match the three opens of row, column and
                    // label.
                    builder.CloseElement();

                    // Hazard row: a fixed caption and then the activity's hazard text, each in its
                    // own col-11 column. Two col-11 columns exceed twelve grid columns, so the
                    // hazard text wraps below the caption.
                    builder.OpenElement(24, "div");
                    builder.AddAttribute(25, "class", "row jsbcard-header mb-3");
                    // Caption, icon and the first column are the same for every activity, so they
                    // go in as one raw string rather than as separate builder calls.
                    builder.AddMarkupContent(26, "<div class=\"col-11 align-bottom\"><label class=\"fw-semibold fs-6 pt-2\"><i class=\"bi bi-radioactive pe-2\"></i>Potential Hazard(s)</label></div>\r\n            ");
                    // Second column, built with builder calls because it holds data.
                    builder.OpenElement(27, "div");
                    builder.AddAttribute(28, "class", "col-11");
                    builder.OpenElement(29, "label");
                    // Besides top padding, the label carries a 'hazard' class that is set only
                    // here.
                    builder.AddAttribute(30, "class", "pt-2 hazard");
                    // Hazard text is encoded. Values with a leading space, such as ' Emergency
                    // aids no longer available ...', pass through unchanged.
                    builder.AddContent(31, activity.PotentialHazard);
                    builder.CloseElement();
                    builder.CloseElement();
                    // Closes the hazard row; the two closes above ended the label and its column.
                    builder.CloseElement();

                    // Safety-measure row. Unlike the two rows before it, the row itself has no
                    // mb-3; the bottom margin sits on the caption div inside it.
                    builder.OpenElement(32, "div");
                    builder.AddAttribute(33, "class", "row jsbcard-header");
                    // Constant caption with the cone icon, again a single raw string because it
                    // carries no data.
                    builder.AddMarkupContent(34, "<div class=\"col-12 mb-3\"><i class=\"bi bi-cone-striped\"></i>\r\n                <label class=\"fw-semibold fs-6\">Safety Measures</label></div>\r\n            ");
                    builder.OpenElement(35, "div");
                    // col-12 makes the list column span the row's full width, below the full-width
                    // caption.
                    builder.AddAttribute(36, "class", "col-12");
                    // The ul is opened before the loop and closed after it, so an activity with an
                    // empty SafetyMeasures list still renders an empty ul in this row.
                    builder.OpenElement(37, "ul");
                    // One li per measure, in list order. SafetyMeasures must be non-null or the
                    // loop throws. Entries that read like step captions, such as 'Open/ Identify
                    // Your Exit' or 'DO NOT WORK ALONE IF:', are ordinary measures to this code
                    // and render as plain list items. The grouping they suggest comes only from
                    // their position in the list.
                    foreach (var measure in activity.SafetyMeasures)
                    {
                        // Each li reuses sequence numbers 38 to 40, like every other measure in
                        // every activity, because the numbers mark the source position of these
                        // calls and not the item.
                        builder.OpenElement(38, "li");
                        // mb-3 adds bottom margin and lh-lg a larger line height to every measure
                        // alike.
                        builder.AddAttribute(39, "class", "mb-3 lh-lg");
                        builder.AddContent(40, measure.SafetyMeasureDescription);
                        builder.CloseElement();
                    }
                    // These three closes end the ul, its col-12 column and the row, in that order.
                    // The footer that follows must come after them, or it would land inside the
                    // safety-measure row.
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();

                    // Footer selection compares both strings with the empty string. Text without a
                    // URL gives a plain paragraph, text with a URL gives a link, and empty text
                    // gives nothing, whatever the URL holds. In this file only the PPE activity in
                    // the first section sets a footer, and it also has a URL, so it takes the link
                    // branch. Every other activity leaves both properties unset.
                    if (activity.FooterSection != "" && activity.FooterSectionURL == "")
                    {
                        // Plain paragraph footer with encoded text, placed after the
                        // safety-measure row and before the closing rule.
                        builder.OpenElement(41, "p");
                        builder.AddContent(42, activity.FooterSection);
                        builder.CloseElement();
                    }
                    else if (activity.FooterSection != "" && activity.FooterSectionURL != "")
                    {
                        // Linked footer: FooterSection is the link text and FooterSectionURL is
                        // the href, both set through encoding calls rather than raw markup.
                        builder.OpenElement(43, "a");
                        builder.AddAttribute(44, "href", activity.FooterSectionURL);
                        // target '_blank' opens the link in a new browsing context, leaving this
                        // page open.
                        builder.AddAttribute(45, "target", "_blank");
                        // Link text is the same FooterSection that the paragraph branch would
                        // show.
                        builder.AddContent(46, activity.FooterSection);
                        // Closes the anchor. The link sits directly beside the rows in their
                        // parent, not inside any row.
                        builder.CloseElement();
                    }

                    // Rule after every activity, including the last one in a section, so each new
                    // section heading starts below a rule.
                    builder.AddMarkupContent(47, "<hr>");
                }
            }
        }

        /// <summary>
        /// Maps an already lowercased risk level to a Bootstrap text color class by exact match.
        /// 'low' gives text-success and 'medium' gives text-warning; every other value, including
        /// 'high', an empty string or a misspelling, gives text-danger. The caller lowercases first
        /// because the comparison is case-sensitive, so passing 'Low' unchanged would return
        /// text-danger. It is static because it reads no instance state.
        /// </summary>
        private static string RiskColor(string risk)
        {
            // String == is a case-sensitive ordinal comparison, so a value with surrounding
            // spaces, such as ' low', does not match and falls through to text-danger.
            if (risk == "low")
                return "text-success";
            // Reached only after 'low' fails. The order of the two checks does not matter, since
            // one string cannot equal both.
            if (risk == "medium")
                return "text-warning";
            // Default for 'high' and for anything unrecognized, so unknown levels get the same
            // color as the highest risk.
            return "text-danger";
        }

        /// <summary>
        /// Fills JSBList with five sections, appending to whatever the list already holds. The body
        /// contains no await, so the task it returns is already complete when it returns. The
        /// lifecycle therefore renders for the first time with the full list, instead of rendering
        /// empty first and again later. The lifecycle calls it once per component instance, and
        /// each instance starts with its own empty list, so sections are not duplicated across
        /// instances.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // First section, id 'preparationforfieldvisits': seven activities, all rated Low
            // except 'Check in and out', which is rated Medium. Its 'Check PPE' activity is the
            // only one in the file with a footer, so it is the only card that ends in a link.
            JSBList.Add(new JSBSectionModel
            {
                Description = "Preparation for Field Visits",
                URLID = "preparationforfieldvisits",

                Activities = new List<JSBModel>()
                {
                    new JSBModel
                    {
                        // Each activity sets Activity, RiskLevel, PotentialHazard and
                        // SafetyMeasures, and sets FooterSection and FooterSectionURL only where a
                        // footer is shown. RiskLevel is written capitalized, as in 'Low', and
                        // rendered as written. BuildRenderTree lowercases a copy for RiskColor,
                        // which gives text-success here.
                        Activity = "Pre-Planning",
                        RiskLevel = "Low",
                        PotentialHazard = "Becoming lost or not being familiar with hazards in the area.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() { SafetyMeasureDescription = "Gather maps and/or aerial photos of the area you plan to work in." },
                            new SafetyMeasure() { SafetyMeasureDescription = "Review the maps/photos for known hazards."},
                            new SafetyMeasure() { SafetyMeasureDescription = "In rainy season, follow the Safety Related Rainfall Shutdown standard operating procedures." },
                            new SafetyMeasure() { SafetyMeasureDescription = "Check for any blasting or work activities in the area."},
                            new SafetyMeasure() { SafetyMeasureDescription = "Plan more than one escape route in case of fire." },
                            new SafetyMeasure() { SafetyMeasureDescription = "Ensure that you are mentally and physically capable of performing your field duties."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Check clothing",
                        RiskLevel = "Low",
                        PotentialHazard = "Heat exhaustion, hypothermia",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() { SafetyMeasureDescription = "Wear proper clothing for the season, in good repair." },
                            new SafetyMeasure() { SafetyMeasureDescription = "Layering recommended." },
                            new SafetyMeasure() { SafetyMeasureDescription = "No rolled up pant cuffs." },
                            new SafetyMeasure() { SafetyMeasureDescription = "Have gloves to protect hands and/or keep them warm."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Check Footwear",
                        RiskLevel = "Low",
                        PotentialHazard = "Slips and falls, strains and sprains.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() { SafetyMeasureDescription = "Wear proper boots in good repair and properly laced." },
                            new SafetyMeasure() { SafetyMeasureDescription = "Use rubber soled caulk boots in snow or slippery condition: ensure caulks are in good shape."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Check Personal Gear",
                        RiskLevel = "Low",
                        PotentialHazard = "Struck by, objects in eye, noise, encounters with wildlife, medical emergencies.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() { SafetyMeasureDescription = "Carry water and suitable supply of non-perishable food items." },
                            new SafetyMeasure() {SafetyMeasureDescription = "Carry personal medication if required." },
                            new SafetyMeasure() {SafetyMeasureDescription = "Carry a watch." },
                            new SafetyMeasure() {SafetyMeasureDescription = "Carry a knife." },
                            new SafetyMeasure() {SafetyMeasureDescription = "Carry bear spray in season (optional)."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Check PPE (wear/use as required)",
                        RiskLevel = "Low",
                        PotentialHazard = "Dehydration, encounters with wildlife, becoming lost or delayed.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() { SafetyMeasureDescription = "Approved hard hat (less than 5 years old)." },
                            new SafetyMeasure() { SafetyMeasureDescription = "Whistle" },
                            new SafetyMeasure(){ SafetyMeasureDescription = "Eye protection" },
                            new SafetyMeasure(){ SafetyMeasureDescription = "Hearing protection" },
                            new SafetyMeasure(){ SafetyMeasureDescription = "High visibility vest" },
                            new SafetyMeasure(){ SafetyMeasureDescription = "Power saw pants or chaps" },
                            new SafetyMeasure(){ SafetyMeasureDescription = "Charged radio" },
                            new SafetyMeasure(){ SafetyMeasureDescription = "Flare or other signalling device."}
                        },
                        FooterSection = "OHS Regulation Part 8: Personal Protective Clothing and Equipment WorkSafeBC",
                        FooterSectionURL = "https://www.worksafebc.com/en/law-policy/occupational-health-safety/searchable-ohs-regulation/ohs-regulation/part-08-personal-protective-clothing-and-equipment"
                    },
                    new JSBModel
                    {
                        Activity = "Check First Aid Supplies (wear/use as required)",
                        RiskLevel = "Low",
                        PotentialHazard = "Injuries requiring first aid.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() { SafetyMeasureDescription = "Personal first aid kit MUST contain: 1 pressure dressing, 6 assorted band-aids, 6 antiseptic wipes, 1 wallet-sized instruction card re calling for assistance and reporting injuries." },
                            new SafetyMeasure() { SafetyMeasureDescription = "Also recommended for field personnel: surgical gloves,butterfly, fingertip & knuckle bandages, pocket mask, rolls of gauze & tape, scissors & tweezers, safety pins, eyepad, sting stop/after bite, ‘space’ blanket, small flashlight,waterproof matches." },
                            new SafetyMeasure() { SafetyMeasureDescription = "Each vehicle or point of departure/arrival MUST contain a level one first aid kit."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Check in and out",
                        RiskLevel = "Medium",
                        PotentialHazard = "Emergency aid unable to find you",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() { SafetyMeasureDescription = "Check in/out from the shed (block, crew, vehicle) using crew app. Use inReach to check in/out from block and mid-day." }
                        }
                    }
                }
               
            });

            // Second section, id 'transportation': eight activities, the first five rated Low and
            // the last three High. The last two share the title 'Traveling by boat' but differ in
            // hazard and measures, and they render as two separate cards with identical headers.
            JSBList.Add(new JSBSectionModel
            {
                Description = "Transportation (Motor Vehicles, Boats)",
                URLID = "transportation",

                Activities = new List<JSBModel>()
                {
                    new JSBModel
                    {
                        // First card after the transportation heading; its four measures become
                        // four li elements in this order. A measure string may hold several
                        // instructions, and these stay together in a single list item.
                        Activity = "Check you vehicle",
                        RiskLevel = "Low",
                        PotentialHazard = "Flat tires, accidents",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Ensure that a spare tire, jack & tire iron, fire extinguisher and first aid kit are in the vehicle and in working order."},
                            new SafetyMeasure() {SafetyMeasureDescription = "When changing a tire: Turn on your hazard signal, Wear your PPE (high-vis vest, gloves, hard hat), ensure vehicle is on a flat surface and pulled over to a safe location."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Complete a vehicle and equipment inspection form weekly."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Complete a vehicle repair form if maintenance is required. Follow a regular maintenance program."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Check communication equipment",
                        RiskLevel = "Low",
                        PotentialHazard = "Inability to contact you.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Check that your radio and inReach are working."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Keep your cell phone on while in your vehicle and in range."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Tire changing",
                        RiskLevel = "Low",
                        PotentialHazard = "Struck by, vehicle accident",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Select an area to change tire."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Turn on hazard signal, wear PPE, use wheel blocks. PPE: hard hat, high-vis, safety glasses, gloves, boots must be worn."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Passengers must exit vehicle and stand off the road."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Use a spotter/ traffic controller."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Loosen lug nuts on flat tire, and remove spare tire prior to raising the vehicle."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Clean lug nuts prior to removing them."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Ensure lug nuts are fully tightened and check after 2km and when returned home."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Using tow ropes",
                        RiskLevel = "Low",
                        PotentialHazard = "Struck by",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Ensure no one is between the two vehicles when extracting."},
                            new SafetyMeasure() {SafetyMeasureDescription = "All by-standers must be two tow lengths away from both vehicles."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Ensure no one is on the downside of a leaning vehicle."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Use tow hooks on bottom side of the vehicle."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Check your boat",
                        RiskLevel = "Low",
                        PotentialHazard = "Drowning, slips, falls, hypothermia",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Inform others of your destination, return plans, check ins at end of the day. Write down the coordinates of destination."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Never carry more than allowed for boat size."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Plan for all types of weather, ensure you have appropriate clothing."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Know where your survival kits are and ensure they are fully equipped."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Ensure a pre-departure safety briefing/ orientation is given to all passengers by the boat operator and that the location of safety equipment is known."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Do a pre-trip inspection of boat and ensure it is fully operational."}
                        }
                    },
                     new JSBModel
                    {
                        Activity = "Follow safe driving habits",
                        RiskLevel = "High",
                        PotentialHazard = "Accidents causing injury or death.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Headlights on (not just running lights)"},
                            new SafetyMeasure() {SafetyMeasureDescription = "Seat belts on"},
                            new SafetyMeasure() {SafetyMeasureDescription = "The use of handheld devices is prohibited"},
                            new SafetyMeasure() {SafetyMeasureDescription = "Drive by road conditions, not by the radio."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Follow posted speed limits (60km or less if not posted)"},
                            new SafetyMeasure() {SafetyMeasureDescription = "Maintain safe distances when following other vehicles."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Use extreme caution when overtaking vehicles."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Do not cut corners."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Pull over and stop for logging trucks and low beds."},
                            new SafetyMeasure() {SafetyMeasureDescription = "When passing logging trucks, low beds, graders, etc. make sure the Operator is aware of your intentions and signals you verbally or visually to pass; then pass only when visibility permits."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Block wheels before jacking or when parking on any incline."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Vehicle should be parked in the appropriate gear and with wheels turned so that the vehicle will roll towards the bank."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Use 4-wheel drive on steep slopes to maintain road integrity for other users (i.e. logging trucks)."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Use 4-wheel drive “from the gate” – engage 4WD when leaving pavement/turning on to lesser mainline (i.e.from North Shore to McKay)."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Make sure that equipment carried in the cab is stored securely. Dogs are not allowed in the crew cab, they must be secured in a crate in the back of the truck."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Prior to operating a vehicle, ensure that you are mentally alert and physically able to do so – otherwise, have someone else drive."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Always park vehicle facing to home, leaving enough space for another vehicle to pass and turn around safely."},
                            new SafetyMeasure() {SafetyMeasureDescription = "When turning around, it is generally safest to back towards bank."},
                            new SafetyMeasure() {SafetyMeasureDescription = "When turning around or backing up, always use a spotter when you have another person in the vehicle."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Traveling by boat",
                        RiskLevel = "High",
                        PotentialHazard = "Drowning, slip and falls, hypothermia.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Certification required for boats under 4 metres long."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Wear approved floatation equipment."},
                            new SafetyMeasure() {SafetyMeasureDescription = "If you are uncomforatble traveling by boat when weather conditions or forecasts are unfavorable, you may elect not to go."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Watch your foot ing on decks, docks, rocks, and logs."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Traveling by boat",
                        RiskLevel = "High",
                        PotentialHazard = "Emergencies",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Pre-trip orientations by boat operator must include location of first aid kit, fire extinguishers, extra life jackets, flares and all other relevant emergencies communication devices or equipment."}
                        }
                    }
                }

            });

            // Third section, id 'airtransportation': eight activities, the first seven rated High
            // and the last, 'Helipad construction.', rated Medium. Only that card's icon uses
            // text-warning; the rest use text-danger.
            JSBList.Add(new JSBSectionModel
            {
                Description = "Air Transportation",
                URLID = "airtransportation",

                Activities = new List<JSBModel>()
                {
                    new JSBModel
                    {
                        // Its seven measures become seven li elements. Titles in this section keep
                        // their trailing periods, such as 'Pre-boarding the aircraft.', because
                        // titles are rendered as written.
                        Activity = "Pre-flight Planning",
                        RiskLevel = "High",
                        PotentialHazard = "Air crashes, becoming stranded due to weather.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Know safety procedures & precautions before your flight."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Check weather forecasts for flight area."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Don't encourage a flight in questionable conditions."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Use common sense."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Discuss flight plans and cooperate with the pilot."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Pre-arrange alternate plans in case pick-up flights have to be cancelled."},
                            new SafetyMeasure() {SafetyMeasureDescription = "If you are uncomfortable travelling by air when weather conditions or forecasts are unfavorable, you may elect not to go."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Pre-boarding the aircraft.",
                        RiskLevel = "High",
                        PotentialHazard = "Struck by moving blades or flying objects.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Keep helipads clear of loose objects that can be blown around by prop wash; make sure that hard hat, clothing, bags, etc. are secure when approaching aircraft."},
                            new SafetyMeasure() {SafetyMeasureDescription = "All personal belongings and other loose objects left at the pad during the workday must be well secured. Place large boulders or heavy wood debris on them in case the helicopter returns to the pad unexpectedly."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Keep clear of landing areas, shield eyes but keep helicopter in sight at all times."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Approach helicopter only after it has firmly settled, you have made eye contact with the pilot and pilot has signaled you to do so."},
                            new SafetyMeasure() {SafetyMeasureDescription = "On sloping or irregular terrain, approach and depart from side with greatest clearance under rotor. Always remain within pilot's normal field of vision, forward of mid-section of helicopter. Never approach from the rear or from the uphill side. Never go under the tail boom to cross from one side to the other for any reason."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Walk in crouched position when approaching aircraft, as blade tips may reach within 5 feet of the ground."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Estimate weight of crew and equipment and inform pilot prior to loading."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Helicopter safety video is available for new employees."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Boarding the aircraft",
                        RiskLevel = "High",
                        PotentialHazard = "Fire, struck by flying objects, cuts, chemical burns.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Embark only with pilots consent."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Open doors only with pilot's consent; close doors firmly without slamming."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Check with pilot to see if caulk boots may be worn in the aircraft."},
                            new SafetyMeasure() {SafetyMeasureDescription = "No smoking."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Stow axes, power saws, shovels, etc. in separate compartment or securely cover the blades."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Notify pilot for instructions if you carry bear spray."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Keep loose objects in the cabin to a minimum."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Load cargo with care; carry fuel in approved containers."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Discuss with pilot any special instructions, personnel, or assistance required before using helicopter sling. Never ride in sling or basket below helicopter."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "In flight.",
                        RiskLevel = "High",
                        PotentialHazard = "Air crashes.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Once aboard, immediately hook-up your seat belt and slip on the headphones and microphone."},
                            new SafetyMeasure() {SafetyMeasureDescription = "The seat belt must be worn at all times when traveling and may be only released when the pilot gives the OK signal after landing."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Familiarize yourself with location of First Aid Kit, life rafts, life jackets, radio and the emergency equipment as soon as boarded."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Never change seats in flight without receiving permission from the Pilot. Never open the doors, release the seat belts, or prepare to disembark until the Pilot gives his permission."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "During an emergency",
                        RiskLevel = "High",
                        PotentialHazard = "Air crashes,struck by flying objects, drowning.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Follow the pilots instructions."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Don't panic."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Do not distract the pilot."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Remove eye glasses and put into your pocket (you might need them later)."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Over water locate and hold onto the life jacket, remove tie, loosen collar, remove shoes/boots. (Do not inflate life jacket prior to helicopter ditching)."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Assume brace position, tighten seatbelt."},
                            new SafetyMeasure() {SafetyMeasureDescription = "With shoulder straps, tighten strap, sit upright, knees together, arms folded across."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Without shoulder straps, bend forward so chest is on your lap, head on knees, arms folded under thighs."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Landing",
                        RiskLevel = "High",
                        PotentialHazard = "Crash landings, struck by rotors or flying objects.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "The Pilot must make radio contact with all ground crews whenever attempting to land in any work area where Heli Landings are not normally made."},
                            new SafetyMeasure() {SafetyMeasureDescription = "When accessing helicopter pads, Pilots must get clearance from the adjacent faller(s) before landing."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Wait for Pilot’s OK before disembarking helicopter. Leave one at a time (not to affect aircraft’s balance) and keep in visual contact of pilot."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Transfer your weight from the helicopter to the pad slowly and gently. Ensure that all doors are closed, and seat belts are tucked inside."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Care must be taken when walking on the pad stringers especially on steep terrain, where the pads can be quite high off the ground."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "After an emergency landing.",
                        RiskLevel = "High",
                        PotentialHazard = "Struck by, strains and sprains, slips and falls, confusion and disorientation.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Wait for instructions to exit, or until rotor stops turning."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Assist others to evacuate well clear of the aircraft."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Remove first aid kit and other emergency equipment after no threat of fire."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Administer first aid if required."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Locate and turn off emergency fuel shut-off switch."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Remove ELT, read instructions and activate."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Set up camp or triage area to be as comfortable as possible."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Make the site as conspicuous as possible from the air."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Stay near the aircraft – don’t leave the site."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Helipad construction.",
                        RiskLevel = "Medium",
                        PotentialHazard = "Unstable construction leading to unsafe landing causing injury.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "No helipad construction until approval received from a staff representative."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Ensure site is large enough for safe approaching and landings, with clear approach path."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Avoid skid logs if possible. When skid construction is required ensure, pad is large enough for Heli skids and securely attached with spikes."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Discuss site with pilots."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Keep walking pathways clear and free of obstacles."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Paint stumps and landing zone with high visibility paint."}
                        }
                    }
                }
               
            });

            // Fourth section, id 'floatplanes': a single High activity. Its measures alternate
            // short step captions, some ending in ':', with the instructions that belong to them.
            // All of them share one flat ul, so the steps read in sequence only while this list
            // keeps its order.
            JSBList.Add(new JSBSectionModel
            {
                Description = "Float Planes",
                URLID = "floatplanes",

                Activities = new List<JSBModel>()
                {
                    new JSBModel
                    {
                        // The only card of this section, so the section's output is its heading,
                        // one three-row card and a single closing rule.
                        Activity = "Aircraft ditching underwater egress.",
                        RiskLevel = "High",
                        PotentialHazard = "Drowning, hypothermia, confusion, shock, struck by objects.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Stay Calm"},
                            new SafetyMeasure() {SafetyMeasureDescription = "Wait for the motion to stop."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Be prepared for the possiblity of cold shock if the in-rush of water that floods the cabin is ice cold."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Don’t release your seat belt and shoulder harness until you are ready to exit. If released prematurely, the in-rush of water may push you around and contribute to disorientation."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Open/ Identify Your Exit"},
                            new SafetyMeasure() {SafetyMeasureDescription = "Have a plan or mental roadmap of how you’re going to locate your exit. To find the exit handle, put your hand on your knee, place your knee against the cabin wall, feel your way along until you find something you recognize like the armrest or a door seam, and work up from there to the exit handle."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Be familiar with your exits and door handles and know how to use them beforehand."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Grab Hold of a Reference Point:"},
                            new SafetyMeasure() {SafetyMeasureDescription = "Grab a reference point that you are familiar with in the direction of your exit. Don’t release your belt without having hold of a reference point."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Release Your Seat-Belt Harness:"},
                            new SafetyMeasure() {SafetyMeasureDescription = "Once the exit is open, keep a hold on that reference point, release your belt with the other hand and pull yourself through your exit. Never let go until you are out."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Pull Yourself Out:"},
                            new SafetyMeasure() {SafetyMeasureDescription = "Resist the urge to frantically kick as you may become entangled in any loose wires or debris. If you're stuck, don't panic, try backing up a bit and rotating a little before proceeding."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Once You Are Clear of the Aircraft:"},
                            new SafetyMeasure() {SafetyMeasureDescription = "Find a way to the surface. If you are able to release air bubbles, even if it's dark, you may be able to sense which way the bubbles are going. If you feel increased pressure on your ears, this may indicate that you're swimming in the wrong direction."},
                            new SafetyMeasure() {SafetyMeasureDescription = "If you're wearing a life vest, inflate it. As you'll be rising rapidly in the water, hold one hand above your head as you surface to make sure you don't come in contact with any wreckage and/or debris."},
                            new SafetyMeasure() {SafetyMeasureDescription = "ALWAYS REMEMBER THAT HELP IS ON THE WAY!"}
                        }
                    }
                }

            });

            // Fifth and longest section, id 'jobsitesafety': twenty-seven activities with Low,
            // Medium and High ratings mixed. Icon colors therefore change from card to card in the
            // order given here rather than being grouped by risk.
            JSBList.Add(new JSBSectionModel
            {
                Description = "Job Site Safety",
                URLID = "jobsitesafety",

                Activities = new List<JSBModel>()
                {
                    new JSBModel
                    {
                        // 'Working Alone' places two caption-style entries, 'DO NOT WORK ALONE
                        // IF:' and 'WHEN WORKING ALONE:', among its eleven measures. The renderer
                        // treats them like any other measure, so they appear as ordinary list
                        // items with the same styling.
                        Activity = "Working Alone",
                        RiskLevel = "Low",
                        PotentialHazard = "Becoming lost or injured, no communication.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "DO NOT WORK ALONE IF:"},
                            new SafetyMeasure() {SafetyMeasureDescription = "You do not feel comfortable with the situation."},
                            new SafetyMeasure() {SafetyMeasureDescription = "The area is isolated, and you do not have a person who can come to your aid."},
                            new SafetyMeasure() {SafetyMeasureDescription = "You and your contact do not have an agreed upon procedure if you are not contacted at check in time."},
                            new SafetyMeasure() {SafetyMeasureDescription = "You are on medication or have a medical condition that may affect your safety."},
                            new SafetyMeasure() {SafetyMeasureDescription = "WHEN WORKING ALONE:"},
                            new SafetyMeasure() {SafetyMeasureDescription = "Wear high visibility apparel and make sure you have your whistle."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Have a radio that is fully charged and monitor the check in channel."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Use caution when working in rough terrain."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Make noise to warn potentially dangerous wildlife, hunters or others of your presence."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Agree on a procedure to be implemented if you are not contacted at check-in time. Ensure all involved know exactly what to do."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Working around equipment: General",
                        RiskLevel = "Medium",
                        PotentialHazard = "Struck by",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Check in with the appropriate personnel."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Make sure operators are aware of your activities and vice versa."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Wear a Hi Vis vest when working around or passing through an active landing."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Working around equipment: Yarding and loading.",
                        RiskLevel = "High",
                        PotentialHazard = "Struck by, slips and falls.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Use caution when approaching yarding equipment."},
                            new SafetyMeasure() {SafetyMeasureDescription = "When working around or attempting to walk past an active piece of machinery, make sure the operator is clearly aware of your activities and intentions. Either contact him by radio or make visual and/or verbal contact before making your approach. Do not approach without the Operator’s permission."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Stay out of the bight / keep away from moving lines."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Watch out for the log striking objects which may in turn strike you."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Ensure you know the audible call signals for cable logging if within hazard zone of yarding"},
                            new SafetyMeasure() {SafetyMeasureDescription = "Use extreme caution around log piles – they may shift."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Working Around Equipment: Blasting area",
                        RiskLevel = "High",
                        PotentialHazard = "Getting caught in a blast fly rock.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "When working around an active blasting area, check with blasting crew, agree on a plan and contact crew again when leaving the blasting area"},
                            new SafetyMeasure() {SafetyMeasureDescription = "Remember blasting signals – 12 short prior to blast and, 1 long for all clear."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Beware that fly rock can carry a long distance. Be sure you are not beneath a blast area and stay clear by at least 500 meters"}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Working Around Equipment: Subgrade and ballasting.",
                        RiskLevel = "High",
                        PotentialHazard = "Struck by, slips and falls.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Let the Operators know that you are working in the area and get confirmation before walking by any equipment"},
                            new SafetyMeasure() {SafetyMeasureDescription = "Let the grade crew know if and when you plan to return to their work site."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Working Around Fallers",
                        RiskLevel = "High",
                        PotentialHazard = "Struck by",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "If you are in an area where there is active falling, contact the Bullbucker prior to entering an active falling area and find out when, where, and how many fallers are working."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Make sure you obtain visual clearance and permission from each faller before passing through his work area."},
                            new SafetyMeasure() {SafetyMeasureDescription = "The general rule is not to approach closer than two tree lengths from a faller. This does not apply on a steep side hill where logs can run downhill."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Approach from uphill direction and do not startle the faller."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "General Field Duties",
                        RiskLevel = "Low",
                        PotentialHazard = "Struck by, slips, trips and falls.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Don't take unnecessary risks."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Be aware of your footing."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Minimize jumping. If you must jump, look before you leap."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Always know your location and your partner’s."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Walk far enough away from your partner to avoid whiplash from branches &/or loose rock."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Do not exceed a safe walking speed, especially downhill"},
                            new SafetyMeasure() {SafetyMeasureDescription = "When possible, avoid hazards such as rotten logs, rock bluffs, gullies, etc. If necessary, take a longer, safer route."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Be alert for sink holes in limestone areas."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Avoid standing under snags or broken limbs."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Beware of saplings that are bent over in the snow."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Protect your eyes from branches."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Make noise to alert wildlife of your presence."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Working with wildlife",
                        RiskLevel = "Low",
                        PotentialHazard = "Being attacked, stung",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Avoid dangerous encounters with wildlife. Recognize the risk and act accordingly."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Make noise while you work."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Stay alert and aware of your surroundings."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Listen for and watch out for in-ground and hanging wasp nests. If you encounter a nest stay away and flag the area around it."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Leave the area if an animal appears bold, or aggressive and inform others in the area."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Using bear spray (Oleoresin Capsicum, pepper spray)",
                        RiskLevel = "Low",
                        PotentialHazard = "Irritation to lungs, eyes, skin, bear attacks",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Don’t carry bear spray in the cab of trucks; secure it in the dry box or bed of your pick-up and ensure the can does not roll around."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Read the MSDS sheet and the label on the can before using."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Use only on wild animals – not on humans or domestic animals."},
                            new SafetyMeasure() {SafetyMeasureDescription = "If you come into contact with the spray, move to fresh air, remove glasses or contact lenses and flush your eyes with water. Wash exposed skin areas with mild soap & water. If ingested, dilute with milk or water. If symptoms persist, seek medical attention."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Working in hunting areas",
                        RiskLevel = "Low",
                        PotentialHazard = "Being shot",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "In areas where hunting activity is a concern, post NO HUNTING signs to warn hunters of your activities in the area. Ensure signage is posted at least 200m ahead of block entrance and that all block entrances have signage posted."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Wear high visibility vests and make lots of noise when working through dense cover."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Walking rock bluffs or steep grade cuts.",
                        RiskLevel = "Medium",
                        PotentialHazard = "Slips, trips and falls/ sprains and strains/ struck by",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Avoid if possible."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Stay away from edge of break."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Take care to avoid dislodging rocks or debris."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Don’t ascend anything that you can’t safely descend."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Walking logs",
                        RiskLevel = "Low",
                        PotentialHazard = "Slips, trips and falls/ sprains and strains",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Stay off steeply inclined logs."},
                            new SafetyMeasure() {SafetyMeasureDescription = "If falling off will result in a serious injury, then find another route."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Use your own judgement -- just because your partner can do it is not a good reason for you to take a risk."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Wait for partner to cross. Watch for loose bark and branch stubs."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Walking through slash",
                        RiskLevel = "Low",
                        PotentialHazard = "Slips, trips and falls/ sprains and strains",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Check each step for firm footing."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Watch for broken sharp branch ends."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Watch for unstable logs and chunks."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Watch for loose bark."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Working in dangerous tree areas.",
                        RiskLevel = "High",
                        PotentialHazard = "Struck by",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Review all boundaries prior to commencing field activities."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Ensure locations where vehicles are parked or locations where lunch breaks are taken, etc. are free of dangerous trees."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Look up frequently for possible overhead hazards."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Don’t linger around a dangerous tree (and avoid bumping it)."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Avoid blazing dangerous snags."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Report any potentially dangerous trees along any built road or active falling boundary."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Restrict work to where required when wind is high."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Crossing creeks and streams",
                        RiskLevel = "Medium",
                        PotentialHazard = "Slips and falls, drowning, vehicle breakdowns.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Find a safe crossing or don’t cross. (Do not ford streams if the stream is flowing swiftly and the water is deeper than 0.5 meters)."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Consider what you will do if you fall in."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Do not ford streams with a vehicle if the water is higher than the vehicle’s axle."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Avoid walking on logs suspended over creeks where a fall may cause injur"},
                            new SafetyMeasure() {SafetyMeasureDescription = "Keep in mind that water levels may change through the day."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Brushing and weeding and creek cleaning",
                        RiskLevel = "Medium",
                        PotentialHazard = "Slips and falls, drowning, cuts",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Work with a partner."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Plan out the day so everyone is aware of where their partner is working. Keep a safe distance between yourself and other workers."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Develop a procedure to periodically check on each other throughout the day."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Be extremely cautious to ensure firm footing before cutting."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Watch for hazards on the ground such as rocks, holes, wires, etc."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Use caution when cutting lower branches."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Sheath any manual tools when moving to and from treatment areas."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Assess tree edges or leave trees for potential danger trees. Do not work in an area where you may be struck."},
                            new SafetyMeasure() {SafetyMeasureDescription = "If brushing roadside areas, watch for traffic. Use temporary road signage in high traffic areas. Ensure signage visible to traffic from both directions."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Use appropriate lifting techniques (use your legs, not your back and don’t twist."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Working in extreme winds",
                        RiskLevel = "High",
                        PotentialHazard = "Struck by",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Get out of the forest (or take cover) if windspeeds exceed 65 kilometres per hour. (This is indicated by twigs being broken off in the wind; whole trees in motion; inconvenience felt when walking against the wind)."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Get out of deciduous or decadent forest (or take cover) if windspeeds exceed 40 kilometres per hour. (This is indicated by the wind causing needles and twigs to fly through the air)."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Working in winter/ snow conditions",
                        RiskLevel = "High",
                        PotentialHazard = "Decreased traction while driving, buried in snow. falls/struck by",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Check the current road conditions and weather forecast. If it is known that snow is on the ground prior to the start of the work day, carefully assess the situation. Charge hands need to check the night before and plan accordingly if snow is in the forecast; important factors to consider: steepness of terrain, road access, type and size of brush being treated, etc."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Plan your route ahead of time and avoid any roads that may become dangerous during bad weather; Leave lots of time so you’re not rushing."},
                            new SafetyMeasure() {SafetyMeasureDescription = "If it starts snowing while on the way to the work site, or during the day, cease work if the terrain dictates: steep, broken terrain, excessive slash and or target brush is large where snow load can make fall direction unpredictable."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Adverse road grades make the drive home more hazardous or increased risk of getting stuck. "},
                            new SafetyMeasure() {SafetyMeasureDescription = "Learn winter road skills. If you are not comfortable behind the wheel, ask management for winter driving training."},
                            new SafetyMeasure() {SafetyMeasureDescription = "While on public roads, keep at least four seconds distance between you and the vehicle in front of you. This will allow plenty of room in situations where you may need to brake suddenly on a slippery surface."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Have an emergency plan – be prepared if you get stuck. Stay with your vehicle for safety and warmth. Call 911, or call for other assistance using the radio."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Encountering avalanches, debris torrents and slides",
                        RiskLevel = "High",
                        PotentialHazard = "Buried in snow/slips and falls/struck by/swept up in water.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Stay out of steep country during storm events, periods of heavy snow accumulations or heavy snow melt."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Monitor radio, leave area if there is a rainfall shutdown."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Leave area if you observe water levels rising significantly during the day."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Check any available overview terrain stability information for your area before you start a field recce."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Be on the lookout for signs of instability. It isn’t always just in very steep areas."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Improper use of flares and whistles",
                        RiskLevel = "Low",
                        PotentialHazard = " Emergency aids no longer available when emergency arises. (used up).",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Flares and whistles are emergency aids which assist others in locating you. They should be used only for that purpose."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Coming across a possible illegal cultivation (“grow op”) or other suspicious activity on Client property",
                        RiskLevel = "Low",
                        PotentialHazard = " Assault by operators, attack by guard dogs, electrocution by security lines, cuts from razor wire.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Signs of grow op activity may include unusual trails through regen areas, water storage systems (barrels, bladders), waste material such as bedding pots, potting soil, plant stalks, fertilizer and nutrient containers, scraps of heavy black plastic, dryer-type plastic hoses, cut pieces of garden hoses."},
                            new SafetyMeasure() {SafetyMeasureDescription = "May be hedges or fences that prevent surveillance into certain areas of the property. "},
                            new SafetyMeasure() {SafetyMeasureDescription = "May be guard dogs on site."},
                            new SafetyMeasure() {SafetyMeasureDescription = "If you have concerns or suspicions about a particular area on or adjacent to the contractor’s property, do not attempt to investigate the situation further. Review the situation with your supervisor and contact the police if appropriate. "}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Leaving the worksite/ Returning home",
                        RiskLevel = "Low",
                        PotentialHazard = "Lost in the field, injury, vehicle breakdown",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Sign in/ sign out."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Re-charge portable radios."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Notify your supervisor if your radio needs repair."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Re-charge iPad load any necessary maps/documents required for the following day."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Discuss any concerns you may have encountered that day with your supervisor. Try to have it rectified so that it will not occur again the next day. "},
                            new SafetyMeasure() {SafetyMeasureDescription = "If vehicle maintenance is required, fill out a vehicle repair form and report to management."},
                            new SafetyMeasure() {SafetyMeasureDescription = "If you have had an injury or faced a hazardous situation – no matter how minor it may seem to you at the time – let your supervisor know. All injuries should be reported within 24 hours to the Safety Coordinator. Mention any potential hazards or safety concerns as soon as possible to your supervisor. Don’t wait for a safety meeting; however, discuss such pertinent safety concerns at the monthly safety meeting so that others may learn from your observations."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Operating the radio",
                        RiskLevel = "Low",
                        PotentialHazard = "Unable to call for help in the vent of an emergency. Lost in the field.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Operation of the radio."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Importance of clear and concise communication."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Use of different channels."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Location and use of call signs."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Familiarize yourself with road systems, active areas and call points"}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Reporting a serious incident ",
                        RiskLevel = "Low",
                        PotentialHazard = "Serious injury/ fire/ environmental emergency.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Press the microphone button, wait for a second and say- This is ______. I need ______. My location is_________."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Use clear and concise communication."},
                            new SafetyMeasure() {SafetyMeasureDescription = "To avoid confusion, only one person should report information over the radio. This person should remain on the scene until the injured worker is moved or qualified help takes over."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Radio Maintenence ",
                        RiskLevel = "Low",
                        PotentialHazard = "Loss of radio communication / unable to call for assistance/ inability for ohters to contact you.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Personal safety equipment and must be carried when working alone away from radio equipped vehicles. "},
                            new SafetyMeasure() {SafetyMeasureDescription = "Recommend each crew member carry a portable when working in remote locations. "},
                            new SafetyMeasure() {SafetyMeasureDescription = "Always ensure radio in good working condition and fully charged before going into woods."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Ensure truck radio is functioning before leaving office. Call for a radio check if unsure. "},
                            new SafetyMeasure() {SafetyMeasureDescription = "Look after your radio. Protect it from the elements (rain, etc.) and transport it in such a manner that it does not get damaged against rocks, trees, etc. "},
                            new SafetyMeasure() {SafetyMeasureDescription = "Always keep the radio turned to frequency posted for the area. Keep radio communication as brief as possible so the channel is clear for others to use."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Working in radio dead zones",
                        RiskLevel = "Medium",
                        PotentialHazard = "Loss of radio communication / unable to call for assistance/ inability for ohters to contact you.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "Get to know your area. Make a mental note of those spots where communication is possible. If trouble occurs, head for those locations."}
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Reporting a serious injury ",
                        RiskLevel = "Medium",
                        PotentialHazard = " Serious injury/ fire/ environmental emergency.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure() {SafetyMeasureDescription = "See safety binder for emergency contact information. "},
                            new SafetyMeasure() {SafetyMeasureDescription = "Use clear and concise communication. "},
                            new SafetyMeasure() {SafetyMeasureDescription = "Avoid confusion, only one person should report the incident."},
                            new SafetyMeasure() {SafetyMeasureDescription = "The person reporting should stay on the scene until the injured worker is moved or qualified help takes over."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Call 911 in the case of a serious injury."},
                            new SafetyMeasure() {SafetyMeasureDescription = "Know the nearest hospital route and how long it takes to drive to that location."},
                            new SafetyMeasure() {SafetyMeasureDescription = "In the case of a close-call or injury, an incident report form should be filled out. Know where in the workplace these are stored. "}
                        }
                    }
                }

            });
        }
    }
}
