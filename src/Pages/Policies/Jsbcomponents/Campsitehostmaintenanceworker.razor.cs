/*
 * Renders a fixed "Section 9: Campsite Host/ Maintenance Worker" block of activities, potential
 * hazards and safety measures as Bootstrap-styled HTML, built directly with RenderTreeBuilder
 * calls. OnInitializedAsync fills JSBList with one section holding nine activities.
 * BuildRenderTree then walks that list and emits, for each activity, a header row with its name
 * and a colour-coded risk icon, a hazard row, a safety-measures row, an optional footer and a
 * horizontal rule. JSBList is the only state the two methods share, and only the fixed heading
 * appears until it is filled. The initializer contains no await, so its task completes
 * synchronously and the list is already full when ComponentBase performs the first render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies.Jsbcomponents
{
    /// <summary>
    /// The component takes no parameters. Every value it shows comes from the object graph built in
    /// OnInitializedAsync, using JSBSectionModel, JSBModel, SafetyMeasure and SafetyMeasuresList
    /// from JalvoDor.Models.
    /// </summary>
    public class Campsitehostmaintenanceworker : ComponentBase
    {
        /// <summary>
        /// This is the data source for rendering, created empty with each component instance. It is
        /// a plain public field with no [Parameter] attribute, so a parent cannot set it from
        /// markup. Anything added to it after a render only appears once the component renders
        /// again.
        /// </summary>
        public List<JSBSectionModel> JSBList = new List<JSBSectionModel>();

        /// <summary>
        /// Builds the markup by hand. Each OpenElement must be matched by exactly one CloseElement
        /// on the same code path, or every frame after it nests under the wrong parent. The integer
        /// in each call is a sequence number that Blazor's diffing uses to match frames between
        /// renders. It is therefore a fixed literal tied to its source position: loop iterations
        /// reuse the same numbers, and a newly added element needs its own new literal, not a
        /// computed or shifted value.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The section heading and the rule beneath it are one raw markup string, inserted as
            // HTML without encoding, so no data can alter them. The id gives the heading a fixed
            // fragment target for in-page links. The string is emitted once per render, before any
            // section.
            builder.AddMarkupContent(0, "<h4 class=\"text-success\" id=\"section9campsitehostmaintenanceworker\"><strong>SECTION 9: Campsite Host/ Maintenance Worker</strong></h4>\r\n\r\n<hr>");
            // Sections render in list order. With the single section added during initialization,
            // this loop runs once.
            foreach (JSBSectionModel section in JSBList)
            {
                // The h5 heading is skipped only when Description is exactly the empty string,
                // which is true of the one section supplied below, so the page shows only the
                // fixed h4. A null Description passes this test, because null != "" is true, and
                // yields an h5 with no text.
                if (section.Description != "")
                {
                    // Builds the h5 element by element rather than as markup, so its id and text
                    // can come from the section.
                    builder.OpenElement(1, "h5");
                    builder.AddAttribute(2, "class", "text-success");
                    // URLID becomes the heading's id, so it should be unique on the page if links
                    // point at it. The empty URLID below is never emitted because its heading is
                    // skipped.
                    builder.AddAttribute(3, "id", section.URLID);
                    // AddContent writes the string as a text node, so angle brackets in
                    // Description are shown literally rather than parsed as tags. The
                    // AddMarkupContent strings, by contrast, are inserted as HTML.
                    builder.AddContent(4, section.Description);
                    builder.CloseElement();
                    // Emitted only inside the heading branch, so a section without a description
                    // also gets no rule under its title.
                    builder.AddMarkupContent(5, "\r\n        <hr>");
                }
                // Each activity produces three grid rows (header, hazard, safety measures), then
                // an optional footer and a rule. With the data below, this loop runs nine times.
                foreach (JSBModel activity in section.Activities)
                {
                    // Header row. The left eight of twelve grid columns hold a clipboard icon and
                    // the activity name; the right four hold the risk indicator.
                    builder.OpenElement(6, "div");
                    builder.AddAttribute(7, "class", "row jsbcard-header mb-3");
                    builder.OpenElement(8, "div");
                    builder.AddAttribute(9, "class", "col-8");
                    // The icon is static markup. The newline and spaces after it become a
                    // whitespace text node between the inline icon and label, and that node
                    // produces the visible gap between them.
                    builder.AddMarkupContent(10, "<i class=\"bi bi-clipboard-check\"></i>\r\n                ");
                    builder.OpenElement(11, "label");
                    builder.AddAttribute(12, "class", "fw-semibold ps-1");
                    // The activity name is written as text exactly as stored, including the
                    // trailing spaces several entries carry.
                    builder.AddContent(13, activity.Activity);
                    builder.CloseElement();
                    // The label was closed on the previous line, so this close ends the col-8
                    // column.
                    builder.CloseElement();
                    builder.AddMarkupContent(14, "\r\n            ");
                    builder.OpenElement(15, "div");
                    builder.AddAttribute(16, "class", "col-4");
                    // The risk icon is an empty i element; its look comes entirely from the class
                    // attribute computed next.
                    builder.OpenElement(17, "i");
                    // RiskLevel is lower-cased once and reused for both the colour choice and an
                    // extra class name. A null RiskLevel would throw at ToLower, so every activity
                    // must set it.
                    string riskLevel = activity.RiskLevel.ToLower();
                    // Maps the lowered level to a Bootstrap text colour. "low" gives text-success
                    // and "medium" gives text-warning. Every other value, including "high", an
                    // empty string or a misspelling, falls through to text-danger. For example,
                    // RiskLevel "Medium" becomes "medium" and picks text-warning.
                    string riskColour = riskLevel == "low" ? "text-success" : riskLevel == "medium" ? "text-warning" : "text-danger";
                    // Traced for "Medium", the attribute is "bi bi-sign-stop-lights-fill
                    // text-warning medium". The lowered level is appended as its own class, so
                    // styles can target a level directly. A level containing a space would become
                    // two class names.
                    builder.AddAttribute(18, "class", "bi bi-sign-stop-lights-fill " + riskColour + " " + riskLevel);
                    // The icon element has no children, so it is closed straight after its class
                    // is set.
                    builder.CloseElement();
                    // Whitespace between the icon and the risk label, for the same reason as the
                    // gap in the left column.
                    builder.AddMarkupContent(19, "\r\n                ");
                    builder.OpenElement(20, "label");
                    builder.AddAttribute(21, "class", "fw-semibold");
                    // The label shows RiskLevel as written, so "High" keeps its capital letter
                    // while the class uses "high".
                    builder.AddContent(22, activity.RiskLevel);
                    builder.CloseElement();
                    // These two closes end the col-4 column and then the header row, finishing the
                    // first of the three rows.
                    builder.CloseElement();
                    builder.CloseElement();

                    // Hazard row: a fixed caption followed by the activity's PotentialHazard text
                    // in its own column.
                    builder.OpenElement(23, "div");
                    builder.AddAttribute(24, "class", "row jsbcard-header mb-3");
                    // The caption holds no data, so it is one markup string emitted identically
                    // for every activity.
                    builder.AddMarkupContent(25, "<div class=\"col-11 align-bottom\"><label class=\"fw-semibold fs-6 pt-2\"><i class=\"bi bi-radioactive pe-2\"></i>Potential Hazard(s)</label></div>\r\n            ");
                    builder.OpenElement(26, "div");
                    builder.AddAttribute(27, "class", "col-11");
                    builder.OpenElement(28, "label");
                    // The hazard class sits on the label alongside the spacing class; it carries
                    // no data of its own.
                    builder.AddAttribute(29, "class", "pt-2 hazard");
                    // PotentialHazard is written as text. The leading space in the ladder entry
                    // stays in the string.
                    builder.AddContent(30, activity.PotentialHazard);
                    builder.CloseElement();
                    builder.CloseElement();
                    // Closes the col-11 column and then the hazard row.
                    builder.CloseElement();

                    // Safety-measures row. Its div stays open across both measure blocks below and
                    // closes only after them, so both blocks share this row.
                    builder.OpenElement(31, "div");
                    builder.AddAttribute(32, "class", "row jsbcard-header");
                    // The Safety Measures caption is emitted even when neither block below has
                    // anything to list.
                    builder.AddMarkupContent(33, "<div class=\"col-12 mb-3\"><i class=\"bi bi-cone-striped\"></i>\r\n                <label class=\"fw-semibold fs-6\">Safety Measures</label></div>");
                    // The null-conditional chain lifts the comparison: when SafetyMeasures is
                    // null, null > 0 evaluates to false. A missing list and an empty list
                    // therefore both skip the column and its ul.
                    if (activity?.SafetyMeasures?.Count > 0)
                    {
                        // The flat list sits in a full-width column under the caption.
                        builder.OpenElement(34, "div");
                        builder.AddAttribute(35, "class", "col-12");
                        builder.OpenElement(36, "ul");
                        // One li per measure, in list order. For the heavy-lifting activity that
                        // is six items.
                        foreach (SafetyMeasure measure in activity.SafetyMeasures)
                        {
                            builder.OpenElement(37, "li");
                            builder.AddAttribute(38, "class", "mb-3 lh-lg");
                            // A null entry in the list produces an li with no text instead of
                            // throwing, because measure?. yields null content.
                            builder.AddContent(39, measure?.SafetyMeasureDescription);
                            builder.CloseElement();
                        }
                        // Closes the ul and then its col-12 wrapper, in that order.
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    // A second, independent block for measures grouped under headings. It uses the
                    // same lifted null test, so it appears only when the list holds at least one
                    // group, and it can render alongside the flat list above.
                    if (activity?.SafetyMeasureListsWithHeadings?.Count > 0)
                    {
                        // A single full-width wrapper holds every group, not one wrapper per
                        // group.
                        builder.OpenElement(40, "div");
                        builder.AddAttribute(41, "class", "col-12");
                        foreach (SafetyMeasuresList measureList in activity.SafetyMeasureListsWithHeadings)
                        {
                            // Each group starts with its heading as an unstyled label, followed by
                            // its own ul.
                            builder.OpenElement(42, "label");
                            builder.AddContent(43, measureList.Heading);
                            builder.CloseElement();
                            builder.AddMarkupContent(44, "\r\n                        ");
                            builder.OpenElement(45, "ul");
                            // Unlike the flat block, neither a group's SafetyMeasures nor its
                            // entries pass through a null-conditional here. Each group must supply
                            // a non-null list of non-null items before it renders.
                            foreach (SafetyMeasure measure in measureList.SafetyMeasures)
                            {
                                builder.OpenElement(46, "li");
                                builder.AddAttribute(47, "class", "mb-3 lh-lg");
                                builder.AddContent(48, measure.SafetyMeasureDescription);
                                builder.CloseElement();
                            }
                            // Closes this group's ul. The loop then emits the next group's label
                            // inside the same wrapper.
                            builder.CloseElement();
                        }
                        // Closes the col-12 wrapper that held all groups.
                        builder.CloseElement();
                    }
                    // Closes the safety-measures row, so the footer below sits outside the grid
                    // row.
                    builder.CloseElement();

                    // Chooses the footer. Non-empty FooterSection with an empty URL gives a plain
                    // paragraph; both non-empty gives a link; an empty FooterSection renders
                    // nothing, whatever the URL. Both tests compare against "", so a null
                    // FooterSection counts as non-empty. Text with a null URL fails the first test
                    // and takes the link branch.
                    if (activity.FooterSection != "" && activity.FooterSectionURL == "")
                    {
                        // Plain-text footer with no link, written as a text node like the other
                        // data strings.
                        builder.OpenElement(49, "p");
                        builder.AddContent(50, activity.FooterSection);
                        builder.CloseElement();
                    }
                    else if (activity.FooterSection != "" && activity.FooterSectionURL != "")
                    {
                        // The footer text becomes the visible label of a link to FooterSectionURL.
                        builder.OpenElement(51, "a");
                        builder.AddAttribute(52, "href", activity.FooterSectionURL);
                        // target _blank opens the link in a new browsing context, leaving this
                        // page in place.
                        builder.AddAttribute(53, "target", "_blank");
                        builder.AddContent(54, activity.FooterSection);
                        builder.CloseElement();
                    }
                    // Separates consecutive activities and is emitted after the last activity too,
                    // so the section always ends with a rule.
                    builder.AddMarkupContent(55, "<hr>");
                }
            }
        }

        /// <summary>
        /// Supplies the only content this component shows by appending one section to JSBList. It
        /// runs once per component instance, so each instance holds exactly one section. Because
        /// the method never awaits, the returned task is already complete, and ComponentBase
        /// renders afterwards with the list filled.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // The section's Description and URLID are empty strings, so BuildRenderTree skips its
            // h5 and the fixed h4 is the only heading. None of the nine activities sets
            // SafetyMeasureListsWithHeadings, FooterSection or FooterSectionURL. What those parts
            // render for this data therefore depends on the defaults JSBModel gives those
            // properties.
            JSBList.Add(new JSBSectionModel()
            {
                Description = "",
                URLID = "",
                Activities = new List<JSBModel>()
                {
                    new JSBModel()
                    {
                        // Activities render in the order listed here. This first one is the only
                        // Medium entry, which maps to text-warning. Five later entries are Low
                        // (text-success), and three are High, which falls through to text-danger.
                        Activity = "Heavy lifting ",
                        RiskLevel = "Medium",
                        PotentialHazard = "Muscular/ skeletal injury",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure()
                            {
                                // Six measures, rendered as six li items in the order written.
                                SafetyMeasureDescription ="Use proper lifting techniques. Bend your knees keep backstraight and keep load close to body."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Loading picnic tables into trucks is a 3 person lift. Moving them around campsite requires 2 people."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Campfire rings require 2 people to lift. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Water pack cans should be lifted out of holder from back of truck, placed in truck box and then taken out of truck from ground. Do not lift out from side of truck while standing on the ground."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="When using 2 people to close a tail gate make sure everyone is clear of the pinch points before closing shut. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Do not lift firewood that is too big. Have it split again."
                            }
                        }
                    },
                    new JSBModel()
                    {
                        Activity = "Cleaning Outhouses ",
                        RiskLevel = "Low",
                        PotentialHazard = "Exposure to chemical cleaners / potentially unsanitary environment.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure()
                            {
                                // Low risk with three measures. The first one lists protective
                                // equipment in a single string, so it renders as one item, not
                                // three.
                                SafetyMeasureDescription ="PPE – rubber gloves, masks, eye protection."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Read warning labels on products used."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Know First Aid procedures listed on labels. "
                            }
                        }
                    },
                    new JSBModel()
                    {
                        Activity = "Dealing with the public and hostile behaviour ",
                        RiskLevel = "Low",
                        PotentialHazard = "Confrontation",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure()
                            {
                                // The longest Low entry, with eighteen measures in one flat list.
                                // The comma after the last initializer is allowed in C# collection
                                // initializers and adds no entry.
                                SafetyMeasureDescription ="If you anticipate hostile behaviour, ensure that back-up is available or have someone else with you for support. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="If a hostile person approaches your vehicle, remain in the vehicle and speak through a slightly opened window."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Use barriers to increase comfort (e.g., vehicle, picnic table, etc.). "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="In a face-to-face meeting, match posture if possible; stand with or sit with the person. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Increase distance to just outside arm’s reach (at least). "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Position yourself at an angle to the person (no ‘squaring up’). "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Ensure open and equal exit access (nothing blocking your exit path)."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Keep your hands down and visible, open posture. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Move slowly and less often. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Make more eye contact when emotion is intense. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Use confirming gestures (nod, smile). "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Disengage if threatened; report all threats. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Trust your instincts. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Always be polite and avoid confrontation. If there is a problem and you can’t deal with them, let them know that you will pass their concerns to your supervisor.Don’t argue with them. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Listen to complaints and pass them along to your supervisor."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Don’t make up answers – get the right information or admit you don’t know. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Report suspicious activity to your supervisor. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Use caution when approaching dogs in the campground. If you are nervous about the dog have the owner control the dog before entering campsite. "
                            },
                        }
                    },
                    new JSBModel()
                    {
                        Activity = "Weed Eating",
                        RiskLevel = "Low",
                        PotentialHazard = "Struck by",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure()
                            {
                                // Eight measures at Low risk. The hazard text "Struck by" appears
                                // alone in the hazard column.
                                SafetyMeasureDescription = "PPE – hearing and eye protection, gloves, long pants, work boots."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Be aware of other workers and the public in the area you are working"
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Adjust harness to fit you. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Safe fueling procedures. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Don’t start the weed eater in the same place you fueled up. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Allow weed eater a bit of time to cool down after fueling before starting it again. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Turn weed eater off to adjust string length if there is a problem with the line feed. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Get operators visual attention before approaching them."
                            }
                        }
                    },
                    new JSBModel()
                    {
                        Activity = "Using spray paint/ painting",
                        RiskLevel = "Low",
                        PotentialHazard = "Respiratory, eye and skin irritaion",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure()
                            {
                                // Four measures at Low risk, so the icon gets text-success and the
                                // class low.
                                SafetyMeasureDescription = "Use required PPE"
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Avoid contact with skin or eyes. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Avoid breathing in spray or paint."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Be aware of MSDS precautions and first aid recommendations for the paint you are using."
                            }
                        }
                    },
                    new JSBModel()
                    {
                        Activity = "Using gas powered tools",
                        RiskLevel = "Low",
                        PotentialHazard = "Struck by, respirator, eye and skin irritation",
                          SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure()
                            {
                                // Four measures at Low risk. The hazard string lists several
                                // hazards, but it is one PotentialHazard and renders as one label.
                                SafetyMeasureDescription = "Ensure safe fueling procedures"
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Do not do repairs when the motor is still running."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Do not modify any gas powered tools."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Ensure you are using the correct fule mix for the tool."
                            }
                        }
                    },
                    new JSBModel()
                    {
                        Activity = "Driving an ATV/ Quad ",
                        RiskLevel = "High",
                        PotentialHazard = "Crash, be thrown off, burned, crushed, severe injuries.",
                         SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure()
                            {
                                // The first High entry, with twenty-two measures. "High" lowers to
                                // "high", misses both named cases and gives text-danger with the
                                // class high.
                                SafetyMeasureDescription = "Perform a pre-use inspection for the ATV. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Check fuel and oil level. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Check the helmets condition."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Always wear appropriate PPE."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Ramps must have a non-slip surface and must be securely attached to the truck. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Avoid driving on paved roads and sidewalks. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="When loading the ATV back onto the truck, drive slowly up the ramps, leaning forward. Properly secure the ATV with straps. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="There is an increased risk of flipping/rollover when: traversing slopes, travelling at high speed, towing a trailer, carrying an unstable load (large quantities of liquid), tire pressure is low or uneven."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Lean forward when going uphill; backward while going downhill; and upslope while driving side-slope to prevent flipping. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="If the slope is too steep, apply front and rear brakes. If the ATV begins to slide downward, get off and stepaway from the ATV. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="When travelling side slope and the ATV begins to flip over, turn the wheels downhill. If you cannot, get off the ATV on the uphill side. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Do not go fast over hill crests if you cannot see far in front of you. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="There is no need to drive fast! Drive at a safe speed."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Do not take turns at the same speed as driving in a straight line. Slow down before the curve. Braking during a turn will cause the wheels to skid."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Lean your body into the turn to prevent flipping."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Watch closely behind you while you reverse, there may not be a mirror or backup beeper on the ATV. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Always park on level ground and use the parking brake. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Do not drive through deep or fast flowing water. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Wet brakes may have reduced stopping ability. If necessary, apply brakes lightly frequently to dry out brake pads."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Only carry gear on the designated carrier area of the ATV (on the front and back of the vehicle)."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Distribute weight of gear evenly over carriers to minimize changes in stability. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Attach ATV trailers using the trailer hitch. Attaching the trailer to the carrier rack raises the center of gravity which increases the chance of flipping. "
                            },
                        }
                    },
                    new JSBModel()
                    {
                        Activity = "Use of ladders ",
                        RiskLevel = "High",
                        PotentialHazard = " Fall from height",
                         SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure()
                            {
                                // High risk with fourteen measures. The hazard string begins with
                                // a space, which is kept in the text node.
                                SafetyMeasureDescription = "Conduct a risk assessment when working at heights. It may be necessary to use fall protection equipment while working on a ladder."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Check the load rating that is marked on the stepladder. The rating should cover the person's weight and the weight of tools that will be used. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Use a stepladder that is about 1 m (3 ft) shorter than the highest point you have to reach. This length of ladder gives a wider, more stable base and places shelf at a convenient working height. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Check the ladder for racks, lose or corroded rivets, defective braces, or parts (including the slip resistant feet) that are in poor condition. Make sure it is free of grease or oil or other slippery substances. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Open the stepladder spreaders and shelf fully and lock the braces. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Check stability. Make sure that all ladder feet are on a firm, level, and non-slippery surface."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Place a stepladder at right angles to the work, with either the front or back of the steps facing the work. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Keep the stepladder close to the work. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Lift and carry the ladder when moving it. Do not push or pull stepladders from the side. Repeated sideways movement can make ladders unstable since they are weaker in those directions. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Face the stepladder when climbing up or down."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Keep your body centered between side rails. The ladder can become unstable if your body or equipment you are holding move beyond the side rails. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Work at an appropriate height for the ladder. Generally speaking, you have climbed too high if your knees are above top cap of the stepladder or if you cannot maintain a handhold on the ladder. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Maintain a firm grip. Use both hands when climbing. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Keep both feet on the ladder. Do not stand on a ladder and other object at the same time (for example, 1 foot on the ladder and 1 foot on anther object)."
                            },
                        }
                    },
                    new JSBModel()
                    {
                        Activity = "Operating a lift truck",
                        RiskLevel = "High",
                        PotentialHazard = "Crash, struck by, crushed, severe injuries.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure()
                            {
                                // The last activity, High, with twenty-seven measures. After it,
                                // BuildRenderTree still emits the closing rule.
                                SafetyMeasureDescription = "Know how to operate your lift truck safely. Become familiar with the sections of the WCB Regulation that apply to the safe operation and maintenance of your lift truck. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Keep an itemized safety checklist on the safe operation of your machine. Review this safety checklist often so that it becomes a part of your regular work routine."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Consult the manufacturer’s handbook, and follow its specific maintenance instructions. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Inspect the truck thoroughly before starting your shift. Check the battery, brakes, steering, hydraulics, and lifting components. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Have any defect affecting safe operation corrected immediately."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Carry forks at the lowest possible position. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Keep load low at all times when not stacking. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Move only when you are sure the load is stable. Re-stack the load if necessary."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Operate the truck in reverse if the load obstructs your forward view"
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Keep the mast tilted back to ensure load stability. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Keep steering wheels aligned with the running lines of the truck when picking up or setting down a load. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Back down all grades when loaded. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Operate at a speed that will permit a safe stop."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Keep to the right when traveling. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Before driving into a parked trailer, make certain that the trailer’s wheels are chocked, the front end is properly supported, and dock plates have stop bolts installed to prevent their being dislodged. Be cautious when entering short trailers. The weight of your forklift may make the trailer unstable and cause the trailer to tip on its end. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Never use a match or open flame to check fuel or battery fluid levels."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Never operate a truck with faulty warning signals or devices."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Never permit an unauthorized person to operate the truck. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Never stand or pass under an elevated load or permit others to do so. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Never work under a truck unless it is securely blocked."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Never leave the truck unattended unless the equipment has been secured against inadvertent movement. If you are leaving a lift truck unattended, turn off the motor, lower forks to the floor, set the brakes, put the controls in low gear (or the “park” position if it has an automatic transmission), and remove the key. If the truck is parked on an incline, chock or block the wheels."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Never block emergency exits, passageways, or equipment with the truck, and don’t deposit a load that would block access to these. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Never overload the truck, even for short distances. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Never make sudden turns or turns at high speed with a lift truck."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Never indulge in stunt driving or horseplay. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Never elevate workers on forks, pallets, or loads. "
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription ="Never make turns on sloped surfaces (inclines, declines)."
                            }
                        }
                    }
                }
            });
        }
    }
}
