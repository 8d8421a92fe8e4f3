/*
 * A Blazor component that renders the first aid attendant section of a safety policy page from
 * fixed markup and a hard-coded activity list. OnInitializedAsync fills JSBList with one section
 * holding nine activities, and each activity has a risk level, a hazard and its safety measures.
 * BuildRenderTree then writes the static policy text and reporting box, and turns each activity in
 * that list into a card. JSBList is the only state the two methods share, so whatever it holds
 * when the tree is built decides which cards appear after the static text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace JalvoDor.Pages.Policies.Jsbcomponents
{
    public class Firstaidattendant : ComponentBase
    {
        /// <summary>
        /// Starts empty and is filled only by OnInitializedAsync. It is public and mutable, so
        /// anything added to it elsewhere also renders as extra sections.
        /// </summary>
        public List<JSBSectionModel> JSBList = new List<JSBSectionModel>();
        /// <summary>
        /// Nothing in this method awaits, so it finishes synchronously and the list is already
        /// populated by the first render. Each call appends another section, so running it twice on
        /// the same instance would render every card twice.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // The section's Description and URLID are empty strings, so the rendering loop skips
            // the section heading and goes straight to the activity cards.
            JSBList.Add(new JSBSectionModel()
            {
                Description = "",
                URLID = "",
                Activities = new List<JSBModel>()
                {
                    new JSBModel
                    {
                        // Several Activity, RiskLevel and PotentialHazard values carry leading or
                        // trailing spaces, such as " Treating an injured worker" and "Low ". They
                        // are rendered as written, and only the risk colour lookup in
                        // BuildRenderTree trims them. Only the "Treating an injured worker" entry
                        // sets FooterSection and FooterSectionURL; the footer check compares the
                        // others' values against "" and not against null.
                        Activity = "Responding to a call for first aid",
                        RiskLevel ="Low",
                        PotentialHazard ="Slips,trips, and falls",
                        SafetyMeasures = new List<SafetyMeasure>() {
                    new SafetyMeasure() { SafetyMeasureDescription="Stay calm." },
                    new SafetyMeasure() { SafetyMeasureDescription = "Proceed to the site of the injured worker quickly but do not run." },
                    new SafetyMeasure() { SafetyMeasureDescription = "Pay attention to tripping hazards, use handrails on stairs and look out for others, especially when hurrying around blind corners or opening doors."},
                    new SafetyMeasure() {SafetyMeasureDescription = "Ensure that area where injured worker is located is safe before entering." }
                        }
                    },
                    new JSBModel
                    {
                        Activity = " Treating an injured worker",
                        RiskLevel  = "Low",
                        PotentialHazard = "Exposure to blood and other bodily fluids, or infectious material",
                        SafetyMeasures = new List<SafetyMeasure>
{
    new SafetyMeasure() { SafetyMeasureDescription = "Wear appropriate PPE such as gloves, mask, protective clothing." },
    new SafetyMeasure() { SafetyMeasureDescription = "Follow established first aid protocols." },
    new SafetyMeasure() { SafetyMeasureDescription = "Properly dispose of contaminated items." },
    new SafetyMeasure() { SafetyMeasureDescription = "Know your limitations – don’t try to treat beyond your knowledge base." },
    new SafetyMeasure() { SafetyMeasureDescription = "Refer to ERP for Blood Borne Pathogens:" }

                        },
                        FooterSection = "Emergency Response Plan",
                        FooterSectionURL = "safetyprogramerp/ERP"
                    },
                    new JSBModel
                    {
                        Activity = " First aid reporting ",
                        RiskLevel  = "Low",
                        PotentialHazard = "Procedure to report",
                        SafetyMeasures = new List<SafetyMeasure>
{
    new SafetyMeasure() { SafetyMeasureDescription = "First Aid Attendants are required to report, assess, treat and follow-up on injuries. " }
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Performing artificial respiration",
                        RiskLevel  = "Low",
                        PotentialHazard = "Exposure to potentially dangerous respiratory infections.",
                        SafetyMeasures = new List<SafetyMeasure>
{
    new SafetyMeasure() { SafetyMeasureDescription = "Follow airborne disease precautions in line with First Aid level of training." },
    new SafetyMeasure() { SafetyMeasureDescription = "Do not do direct mouth-to-mouth contact (use airway device or rubber dam if available)." }
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Moving injured worker or lifting, storing and retrieving equipment and supplies. ",
                        RiskLevel  = "Low",
                        PotentialHazard = " Back injuries, muscle strains, falls.",
                        SafetyMeasures = new List<SafetyMeasure>
{
      new SafetyMeasure() { SafetyMeasureDescription = "Do not move an injured worker unless the person is at extreme risk (fire in building, etc.). " },
         new SafetyMeasure() { SafetyMeasureDescription = "Ask for assistance when moving an injured worker. " },
         new SafetyMeasure() { SafetyMeasureDescription = "Use proper lifting techniques (bend your knees, keep back straight and keep load close to body). " },
         new SafetyMeasure() { SafetyMeasureDescription = "Use a hand cart for heavy loads. " },
         new SafetyMeasure() { SafetyMeasureDescription = "Make sure you can see over/around the materials you are carrying. " },
         new SafetyMeasure() { SafetyMeasureDescription = "Always use a stepladder for overhead reaching. " },
         new SafetyMeasure() { SafetyMeasureDescription = "Use care when removing items that are stored above you. " },
         new SafetyMeasure() { SafetyMeasureDescription = "Ensure that equipment and supplies are safely stored. " }
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Dealing with agitated or aggressive behaviour ",
                        RiskLevel  = "Low",
                        PotentialHazard = "Physical injury",
                        SafetyMeasures = new List<SafetyMeasure>
{
    new SafetyMeasure() { SafetyMeasureDescription = "Use a calm voice and manner. " },
    new SafetyMeasure() { SafetyMeasureDescription = "Ask for assistance." },
    new SafetyMeasure() { SafetyMeasureDescription = "Position yourself so you can exit the room if needed, without having to move past a threatening person." },
    new SafetyMeasure() { SafetyMeasureDescription = "Call 911 in the event of an emergency. " }
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Transporting an injured worker ",
                        RiskLevel  = "Low",
                        PotentialHazard = " Seriousness of the injury/ condition",
                        SafetyMeasures = new List<SafetyMeasure>
{
    new SafetyMeasure() { SafetyMeasureDescription = "Where transportation to a hospital is determined by the First Aid Attendant to be appropriate.  " },
    new SafetyMeasure() { SafetyMeasureDescription = "If the medical condition is known and assessed as not serious, and appropriate means of transportation may be used. " },
    new SafetyMeasure() { SafetyMeasureDescription = "If the medical condition is either unknown or assessed as serious, an ambulance will be called to shorten the time in bringing higher medical assistance to the worker. " }
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Unknown exposure beyond routine and known job tasks an individual is trained or knowledgeable to perform ",
                        RiskLevel  = "Low",
                        PotentialHazard = "Seriousness of the injury/ condition",
                        SafetyMeasures = new List<SafetyMeasure>
{
     new SafetyMeasure() { SafetyMeasureDescription = "Utilize “RADAR” risk assessment process.  " },
         new SafetyMeasure() { SafetyMeasureDescription = "1. Recognize the risk." },
         new SafetyMeasure() { SafetyMeasureDescription = "2. Assess the situation." },
         new SafetyMeasure() { SafetyMeasureDescription = "3. Develop a safe solution. " },
         new SafetyMeasure() { SafetyMeasureDescription = "4. Act safely to fix the problem " },
         new SafetyMeasure() { SafetyMeasureDescription = "5. Report and record. " }
                        }
                    },
                    new JSBModel
                    {
                        Activity = "AED procedure ",
                        RiskLevel  = "Low ",
                        PotentialHazard = "Ensure area is safe/ potential for shock",
                        SafetyMeasures = new List<SafetyMeasure>
{
   new SafetyMeasure() { SafetyMeasureDescription = "Stay clear when delivering shock. " },
    new SafetyMeasure() { SafetyMeasureDescription = "Follow voice commands for AED." },
    new SafetyMeasure() { SafetyMeasureDescription = "Ensure bystanders are clear when delivering shock. " },
    new SafetyMeasure() { SafetyMeasureDescription = "Remove/ dismiss non required personnel. " },
    new SafetyMeasure() { SafetyMeasureDescription = "Use clear voice and manner. " },
    new SafetyMeasure() { SafetyMeasureDescription = "Ask for assistance if required." },
    new SafetyMeasure() { SafetyMeasureDescription = "When finished with unit ensure all pads and battery checks have been performed. " },
    new SafetyMeasure() { SafetyMeasureDescription = "Safely store equipment and supplies. " }
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Builds the output by hand with RenderTreeBuilder. Each call takes a literal sequence
        /// number that stands for its place in this code, so the numbers inside the loops repeat on
        /// every pass, as Blazor's diffing expects. Each OpenElement must be matched by a
        /// CloseElement in the same order, or later content ends up nested under the wrong element.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // AddMarkupContent inserts its string as raw HTML without encoding it, unlike
            // AddContent below. The id "section8firstaidattendant" gives other links a fixed
            // anchor for this heading.
            builder.AddMarkupContent(0, "<h4 class=\"text-success\" id=\"section8firstaidattendant\"><strong>SECTION 8: First Aid Attendant</strong></h4>\r\n<hr>\r\n");
            builder.AddMarkupContent(1, "<p>\r\n    The first aid attendant must do the following:\r\n</p>\r\n");
            // The duty list, authority rules and alternate requirement below are fixed prose.
            // Editing them means editing these HTML string literals directly, and the \r\n
            // sequences inside them are just source formatting.
            builder.AddMarkupContent(2, "<ul><li>\r\n        Promptly provide injured workers with a level of care within the scope of the attendants training.\r\n    </li>\r\n    <li>\r\n        Objectively record observed or reported signs and symptoms of injuries and exposures to contaminants.\r\n    </li>\r\n    <li>Refer for medical treatment workers with injuries considered by the first aid attendant as being serious or beyond the scope of the attendant’s training.</li></ul>\r\n");
            builder.AddMarkupContent(3, "<p>\r\n    A first aid attendant must be physically and mentally capable of safely and effectively performing the required duties, and the Board may at any time require the attendant to provide a medical certificate.\r\n</p>\r\n");
            builder.AddMarkupContent(4, "<p>\r\n    The first aid attendant is responsible, and has full authority, for all first aid treatment of an injured worker until responsibility for treatment is accepted:\r\n</p>\r\n");
            builder.AddMarkupContent(5, "<ul><li>\r\n        At a place of medical treatment.\r\n    </li>\r\n    <li>\r\n        By an ambulance service acceptable to the Board.\r\n    </li>\r\n    <li>\r\n        By a person with higher or equivalent first aid certification.\r\n    </li></ul>\r\n");
            builder.AddMarkupContent(6, "<p>\r\n    The first aid attendant does not have authority to overrule a worker’s decision to seek medical treatment or the worker’s choice of medical treatment.\r\n</p>\r\n");
            builder.AddMarkupContent(7, "<p>\r\n    If the primary first aid attendant is not available there must be a process in place to designate an alternate in their absence.\r\n</p>\r\n<hr>\r\n\r\n\r\n\r\n\r\n");
            // The bordered reporting box depends on the custom-border-green class. That class is
            // defined by the style block emitted right after it, not by a shared stylesheet.
            builder.AddMarkupContent(8, "<div class=\"container\"><div class=\"custom-border-green\"><p><strong>Reporting Requirements</strong></p>\r\n        <p>All incidents that require first aid must be reported to the direct supervisor and to the safety coordinator. Incidents that require reporting to WorkSafeBC include</p>\r\n        <ul><li>\r\n                Serious injury or death to a worker.\r\n            </li>\r\n            <li>\r\n                Major structural failure or collapse of a building bridge, tower, crane, hoist, temporary construction support system, or excavation.\r\n            </li>\r\n            <li>\r\n                Major release of a hazardous substance.\r\n            </li>\r\n            <li>\r\n                Fire or explosion that had a potential for causing serous injury to a worker.\r\n            </li>\r\n            <li>Blasting incident involving explosives, whether or not there is personal injury.</li>\r\n            <li>Reporting Line Call:  1-888-621-7233</li>\r\n            <li>Fatalities and serious accidents must be reported to the RCMP immediately:   call 911</li></ul></div></div>\r\n\r\n");
            // The style element is written into the component's output. Once rendered, its rule
            // applies to every element with that class on the page, not only inside this
            // component.
            builder.AddMarkupContent(9, "<style>\r\n    .custom-border-green {\r\n        border: 2px solid green;\r\n        font-weight: bold;\r\n        padding: 10px;\r\n    }\r\n</style>\r\n        \r\n<hr>");

            // Iterates whatever sections JSBList holds, which is a single section for the data set
            // in OnInitializedAsync.
            foreach (JSBSectionModel section in JSBList)
            {
                // Only an exact empty string suppresses the heading. A null Description does not
                // equal "", so it would still open the h5, with URLID as its id.
                if (section.Description != "")
                {
                    builder.OpenElement(10, "h5");
                    builder.AddAttribute(11, "class", "text-success");
                    builder.AddAttribute(12, "id", section.URLID);
                    builder.AddContent(13, section.Description);
                    builder.CloseElement();
                    builder.AddMarkupContent(14, "\r\n        <hr>");
                }

                // Each activity becomes a header row, a hazard row and a safety measures row, then
                // an optional footer and a closing rule.
                foreach (JSBModel activity in section.Activities)
                {
                    // Activity name and risk level
                    builder.OpenElement(15, "div");
                    // The header row splits into a col-8 cell with the activity name and a col-4
                    // cell with the risk indicator.
                    builder.AddAttribute(16, "class", "row jsbcard-header mb-3");
                    builder.OpenElement(17, "div");
                    builder.AddAttribute(18, "class", "col-8");
                    builder.AddMarkupContent(19, "<i class=\"bi bi-clipboard-check\"></i>\r\n                ");
                    builder.OpenElement(20, "label");
                    builder.AddAttribute(21, "class", "fw-semibold ps-1");
                    builder.AddContent(22, activity.Activity);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(23, "\r\n            ");
                    builder.OpenElement(24, "div");
                    builder.AddAttribute(25, "class", "col-4");
                    // RiskLevel must not be null here, because ToLower is called on it directly.
                    // Lower-casing and trimming make "Low " and "low" match the same way. For
                    // example, "Low " becomes "low", which maps to text-success; "Medium" maps to
                    // text-warning; and any other value, including "High" or a misspelling, falls
                    // through to text-danger.
                    string riskLevel = activity.RiskLevel.ToLower().Trim();
                    string riskColour = riskLevel == "low" ? "text-success" : riskLevel == "medium" ? "text-warning" : "text-danger";
                    builder.OpenElement(26, "i");
                    // The normalised level is also added as a class, so the AED entry gets "bi
                    // bi-sign-stop-lights-fill text-success low".
                    builder.AddAttribute(27, "class", "bi bi-sign-stop-lights-fill " + riskColour + " " + riskLevel);
                    builder.CloseElement();
                    builder.AddMarkupContent(28, "\r\n                ");
                    builder.OpenElement(29, "label");
                    builder.AddAttribute(30, "class", "fw-semibold");
                    // The label shows the untrimmed original text, so the displayed level keeps
                    // its spacing and case while the colour uses the normalised form.
                    builder.AddContent(31, activity.RiskLevel);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();

                    // Potential hazards
                    builder.OpenElement(32, "div");
                    builder.AddAttribute(33, "class", "row jsbcard-header mb-3");
                    // The "Potential Hazard(s)" caption is fixed markup. Only the hazard text
                    // below comes from the model, and AddContent encodes it.
                    builder.AddMarkupContent(34, "<div class=\"col-11 align-bottom\"><label class=\"fw-semibold fs-6 pt-2\"><i class=\"bi bi-radioactive pe-2\"></i>Potential Hazard(s)</label></div>\r\n            ");
                    builder.OpenElement(35, "div");
                    builder.AddAttribute(36, "class", "col-11");
                    builder.OpenElement(37, "label");
                    builder.AddAttribute(38, "class", "pt-2 hazard");
                    builder.AddContent(39, activity.PotentialHazard);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();

                    // Safety measures
                    builder.OpenElement(40, "div");
                    // This row stays open across both measure blocks below and is closed only
                    // after the headed lists, so both blocks are rendered inside it.
                    builder.AddAttribute(41, "class", "row jsbcard-header");
                    builder.AddMarkupContent(42, "<div class=\"col-12 mb-3\"><i class=\"bi bi-cone-striped\"></i>\r\n                <label class=\"fw-semibold fs-6\">Safety Measures</label></div>");

                    // A lifted comparison with a null Count is false, so a null list and an empty
                    // list both skip the block without throwing. For example, a null
                    // SafetyMeasures gives null > 0, which is false.
                    if (activity?.SafetyMeasures?.Count > 0)
                    {
                        builder.OpenElement(43, "div");
                        builder.AddAttribute(44, "class", "col-12");
                        builder.OpenElement(45, "ul");
                        // The null-conditional on each entry turns a null measure into a null
                        // description instead of an exception while building the li.
                        foreach (SafetyMeasure measure in activity.SafetyMeasures)
                        {
                            builder.OpenElement(46, "li");
                            builder.AddAttribute(47, "class", "mb-3 lh-lg");
                            builder.AddContent(48, measure?.SafetyMeasureDescription);
                            builder.CloseElement();
                        }
                        builder.CloseElement();
                        builder.CloseElement();
                    }

                    // Headed lists are rendered after the flat list, and one activity may have
                    // both. None of the activities built in OnInitializedAsync set
                    // SafetyMeasureListsWithHeadings, so this block never renders for the shown
                    // data.
                    if (activity?.SafetyMeasureListsWithHeadings?.Count > 0)
                    {
                        builder.OpenElement(49, "div");
                        builder.AddAttribute(50, "class", "col-12");
                        // Each headed list becomes a label followed by its own ul, and all of them
                        // share the single col-12 div opened above.
                        foreach (SafetyMeasuresList measureList in activity.SafetyMeasureListsWithHeadings)
                        {
                            builder.OpenElement(51, "label");
                            builder.AddContent(52, measureList.Heading);
                            builder.CloseElement();
                            builder.AddMarkupContent(53, "\r\n                        ");
                            builder.OpenElement(54, "ul");
                            // Unlike the flat list, this loop has no null checks. Every
                            // SafetyMeasuresList, its SafetyMeasures and each of its entries must
                            // be non-null, or rendering throws.
                            foreach (SafetyMeasure measure in measureList.SafetyMeasures)
                            {
                                builder.OpenElement(55, "li");
                                builder.AddAttribute(56, "class", "mb-3 lh-lg");
                                builder.AddContent(57, measure.SafetyMeasureDescription);
                                builder.CloseElement();
                            }
                            builder.CloseElement();
                        }
                        builder.CloseElement();
                    }
                    // Closes the safety measures row opened before the caption. Moving this call
                    // inside either if block would leave the row unclosed whenever that block is
                    // skipped.
                    builder.CloseElement();

                    // Footer text or link
                    if (activity.FooterSection != "" && activity.FooterSectionURL == "")
                    {
                        builder.OpenElement(58, "p");
                        builder.AddContent(59, activity.FooterSection);
                        builder.CloseElement();
                    }
                    else if (activity.FooterSection != "" && activity.FooterSectionURL != "")
                    {
                        // For the treating entry this produces a link labelled "Emergency Response
                        // Plan" to "safetyprogramerp/ERP". That relative href is resolved against
                        // the page's base address and opens in a new tab because of target
                        // "_blank".
                        builder.OpenElement(60, "a");
                        builder.AddAttribute(61, "href", activity.FooterSectionURL);
                        builder.AddAttribute(62, "target", "_blank");
                        builder.AddContent(63, activity.FooterSection);
                        builder.CloseElement();
                    }
                    // Emitted after every activity, including the last, so each card ends with a
                    // rule.
                    builder.AddMarkupContent(64, "<hr>");
                }
            }
        }
    }
}
