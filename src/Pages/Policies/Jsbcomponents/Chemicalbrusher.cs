/*
 * Renders one job-safety section as a Blazor component: a fixed heading, then one card per
 * activity taken from JSBList, then a fixed MSDS summary block. OnInitializedAsync fills JSBList
 * with one section of two activities. It contains no await, so it finishes before the first
 * BuildRenderTree call, and the first render already shows that data. BuildRenderTree only reads
 * the list. For each activity it writes a header row with a risk icon, a hazard row, a
 * safety-measures row, an optional footer and a closing rule, in that order.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies.Jsbcomponents
{
    /// <summary>
    /// Takes no parameters, so every instance renders the same built-in data.
    /// </summary>
    public class Chemicalbrusher : ComponentBase
    {
        /// <summary>
        /// A public field rather than a [Parameter], so a parent cannot set it through markup
        /// attributes. It holds only what OnInitializedAsync adds, which runs once per component
        /// instance, so the list ends up with a single section.
        /// </summary>
        public List<JSBSectionModel> JSBList = new List<JSBSectionModel>();
        protected override void BuildRenderTree (RenderTreeBuilder __builder)
        {
__builder.AddMarkupContent(0, "<hr>\r\n");
// AddMarkupContent inserts this string as raw HTML, while AddContent further down writes encoded
// text, so model strings are never parsed as markup.
__builder.AddMarkupContent(1, "<h4 class=\"text-success\" id=\"section4jsbchemicalbrusher\"><strong>SECTION 4:  Chemical Brusher</strong></h4>\r\n<hr>");
// Emits one block per section in list order. With the built-in data this runs once.
foreach(var section in JSBList)
{
            // An empty Description suppresses both the h5 and its following rule. The built-in
            // section uses "", so no section heading appears. A null Description is not equal to
            // "", so it would still produce an h5 that has no text.
            if (section.Description != "")
            {
__builder.OpenElement(2, "h5");
__builder.AddAttribute(3, "class", "text-success");
__builder.AddAttribute(4, "id", 
                                section.URLID);
__builder.AddContent(5, 
                              section.Description);
__builder.CloseElement();
__builder.AddMarkupContent(6, "\r\n        <hr>");
}
            // Each activity produces three Bootstrap rows plus an optional footer. A null
            // Activities list would make this foreach throw.
            foreach(var activity in section.Activities)
            {
__builder.OpenElement(7, "div");
__builder.AddAttribute(8, "class", "row jsbcard-header mb-3");
__builder.OpenElement(9, "div");
__builder.AddAttribute(10, "class", "col-8");
__builder.AddMarkupContent(11, "<i class=\"bi bi-clipboard-check\"></i>\r\n                ");
__builder.OpenElement(12, "label");
__builder.AddAttribute(13, "class", "fw-semibold ps-1");
__builder.AddContent(14, 
                                   activity.Activity);
__builder.CloseElement();
__builder.CloseElement();
__builder.AddMarkupContent(15, "\r\n            ");
__builder.OpenElement(16, "div");
__builder.AddAttribute(17, "class", "col-4");
__builder.OpenElement(18, "i");
// Builds the icon classes from the lower-cased risk level. "low" gives text-success, "medium"
// gives text-warning, and anything else gives text-danger. The lower-cased value is then appended
// as an extra class. For example, "High" gives "bi bi-sign-stop-lights-fill text-danger high". A
// null RiskLevel throws here.
__builder.AddAttribute(19, "class", "bi bi-sign-stop-lights-fill " + (
                                                                    activity.RiskLevel.ToLower() == "low" ? "text-success" :
                                                                          activity.RiskLevel.ToLower() == "medium" ? "text-warning" : "text-danger"
                                                                          )
                                                                          + " " + 
                                                                          activity.RiskLevel.ToLower()
                   );
__builder.CloseElement();
__builder.AddMarkupContent(20, "\r\n                ");
__builder.OpenElement(21, "label");
__builder.AddAttribute(22, "class", "fw-semibold");
// Shows RiskLevel with its original casing, so "High" displays as typed even though the class uses
// "high".
__builder.AddContent(23, 
                                     activity.RiskLevel);
__builder.CloseElement();
__builder.CloseElement();
__builder.CloseElement();
__builder.OpenElement(24, "div");
__builder.AddAttribute(25, "class", "row jsbcard-header mb-3");
__builder.AddMarkupContent(26, "<div class=\"col-11 align-bottom\"><label class=\"fw-semibold fs-6 pt-2\"><i class=\"bi bi-radioactive pe-2\"></i>Potential Hazard(s)</label></div>\r\n            ");
__builder.OpenElement(27, "div");
__builder.AddAttribute(28, "class", "col-11");
__builder.OpenElement(29, "label");
__builder.AddAttribute(30, "class", "pt-2 hazard");
__builder.AddContent(31, 
                                       activity.PotentialHazard);
__builder.CloseElement();
__builder.CloseElement();
__builder.CloseElement();
// This row is always emitted, so the "Safety Measures" caption appears even when both lists below
// are empty or null.
__builder.OpenElement(32, "div");
__builder.AddAttribute(33, "class", "row jsbcard-header");
__builder.AddMarkupContent(34, "<div class=\"col-12 mb-3\"><i class=\"bi bi-cone-striped\"></i>\r\n                <label class=\"fw-semibold fs-6\">Safety Measures</label></div>");

                // The null-conditional chain yields null when the list is missing, and null > 0
                // evaluates to false, so a missing list and an empty list both skip this block.
                if (activity?.SafetyMeasures?.Count > 0)
                {
__builder.OpenElement(35, "div");
__builder.AddAttribute(36, "class", "col-12");
__builder.OpenElement(37, "ul");

                        // Each measure becomes one list item, in stored order.
                        foreach (var measure in activity?.SafetyMeasures)
                        {
__builder.OpenElement(38, "li");
__builder.AddAttribute(39, "class", "mb-3 lh-lg");
__builder.AddContent(40, 
                                                      measure?.SafetyMeasureDescription);
__builder.CloseElement();
                        }
__builder.CloseElement();
__builder.CloseElement();
}
                // Headed lists render after the plain list inside the same row. The first built-in
                // activity sets this to null, so the block is skipped for it.
                if (activity?.SafetyMeasureListsWithHeadings?.Count > 0)
                {
__builder.OpenElement(41, "div");
__builder.AddAttribute(42, "class", "col-12");

                        // Each entry renders its Heading as a label followed by its own bulleted
                        // list.
                        foreach (var list in activity?.SafetyMeasureListsWithHeadings)
                        {
__builder.OpenElement(43, "label");
__builder.AddContent(44, 
                                              list.Heading);
__builder.CloseElement();
__builder.AddMarkupContent(45, "\r\n                        ");
__builder.OpenElement(46, "ul");

                                // A null SafetyMeasures on an entry makes this foreach throw,
                                // because list?. does not guard the enumeration itself.
                                foreach (var measure in list?.SafetyMeasures)
                                {
__builder.OpenElement(47, "li");
__builder.AddAttribute(48, "class", "mb-3 lh-lg");
__builder.AddContent(49, 
                                                             measure.SafetyMeasureDescription);
__builder.CloseElement();
                                }
__builder.CloseElement();
                        }
__builder.CloseElement();
                }
// Closes the safety-measures row opened before the two optional blocks, so it stays balanced
// whichever of them ran.
__builder.CloseElement();

                // The footer has three cases. Text with an empty URL becomes a paragraph. Text
                // with a URL becomes a link. Empty text renders nothing, whatever the URL holds.
                // Comparisons are against "", so a null string counts as present.
                if (activity.FooterSection != "" && activity.FooterSectionURL == "")
                {
__builder.OpenElement(50, "p");
__builder.AddContent(51, 
                                               activity.FooterSection);
__builder.CloseElement();
                }
                else if (activity.FooterSection != "" && activity.FooterSectionURL != "")
                {
__builder.OpenElement(52, "a");
__builder.AddAttribute(53, "href", 
                                activity.FooterSectionURL);
// target _blank makes the browser open the footer link in a new tab or window.
__builder.AddAttribute(54, "target", "_blank");
__builder.AddContent(55, 
                                               activity.FooterSection);
__builder.CloseElement();
                }
// A rule after every activity separates one card from the next.
__builder.AddMarkupContent(56, "<hr>");
}
}
// Rendered once after all sections, whether or not JSBList has any entries.
__builder.AddMarkupContent(57, "<hr>\r\n");
// A single static markup frame. Its content never changes between renders, so diffing leaves it
// untouched.
__builder.AddMarkupContent(58, @"<div class=""border border-success border-4 p-3""><h6><strong>GLYPHOSATE MSDS SUMMARY</strong></h6>
    <p>
        The following is a summary of a Glyphosate Material Safety Data Sheet. Before coming into contact with any chemical, please refer to its specific MSDS and ensure that all hazards and precautions are fully understood.
    </p>
    <p><strong>HAZARDS IDENTIFICATION</strong></p>
    <p>
        EMERGENCY OVERVIEW
    </p>
    <p>
        Irritation to eyes. Irritating to respiratory system. Light sensitive.
    </p>
    <p><strong>Ingestion:</strong>May cause nausea and vomiting.
    </p>
    <p><strong>Inhalation:</strong>Causes respiratory tract irritation.
    </p>
    <p><strong>FIRST AID MEASURES</strong></p>
    <p><b>First Aid Facilities:</b>Ensure an eye bath and safety shower available and ready for use. If not, ensure a local water source or container of clean water is at hand for emergencies.
    </p>
    <p><b>If in eyes:</b>Hold eye open and rinse slowly and gently with water 15 – 20 minutes. Remove contact lenses, if present, after the first 5 minutes, then continue rinsing eye. Call a poison control center or doctor for treatment advice.
    </p>
    <p><b>Swallowed:</b>Call a poison control center or doctor immediately for treatment advice. Have a person sip a glass of water if able to swallow. Do not induce vomiting unless told to do so by the poison control center or doctor. Do not give anything by mouth to an unconscious person.
    </p>
    <p><b>Skin or Clothing:</b>: Take off contaminated clothing. Rinse skin immediately with plenty of water for 15 – 20 minutes. Call a poison control center or doctor for treatment advice.
    </p>
    <p><b>Inhaled:</b>Move person to fresh air. If person, call 911 or an ambulance, then give artificial respiration, preferably mouth to mouth, if possible. Call a poison control center or doctor for further treatment advice.
    </p>
    <p><b>FIRE FIGHTING MEASURES</b></p>
    <p>
        General Information: As in any fire, wear full protective gear.
    </p>
    <p>
        xtinguishing Media: Use agent most appropriate to extinguish fire.
    </p>
    <p><b>ACCIDENTAL RELEASE MEASURES</b></p>
    <p>
        General Information: Use proper personal protective equipment as indicated in Section 8
    </p>
    <p>
        Spills/Leaks: Vacuum or sweep up material and place into a suitable disposal container.
    </p>
    <p>HANDLING AND STORAGE</p>
    <p>
        Handling: Avoid breathing dust, vapor, mist, or gas. Avoid contact with skin and eyes.
    </p>
    <p>
        Storage: Store in a cool, dry place. Do not store in direct sunlight. Store in a tightly closed container.
    </p>
    <p><b>EXPOSURE CONTROLS, PERSONAL PROTECTION</b></p>
    <p><b>Exposure Standards</b></p>
    <p>
        TLV: 10 mg/m3.
        (Threshold limit value: level of chemical that workers can have prolonged exposure to (over a lifetime) without adverse health effects).
    </p>
    <p><b>Engineering Controls</b></p>
    <p>
        Ensure adequate ventilation to keep airborne concentrations below exposure standard.
    </p>
    <p><b>Personal Protection</b></p>
    <p>
        Wear long plastic gloves, protective glasses, and regular work protective clothing.
        Respiratory protection required - use appropriate NIOSH/MSHA approved respirator.

    </p></div>");
        }
        /// <summary>
        /// Runs once per instance before the first render. With no awaited work, the returned task
        /// is already complete, so rendering does not wait on it.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // The section has an empty Description and URLID, so BuildRenderTree writes no section
            // heading and no anchor id for it.
            JSBList.Add(new JSBSectionModel()
            {
                Description = "",
                URLID ="",
                Activities = new List<JSBModel>()
                {
                    new JSBModel()
                    {
                        // RiskLevel "Low" maps to the green icon class. The null headed-lists
                        // value skips that block. No footer values are set here, so the footer
                        // output depends on the model's defaults.
                        Activity = "Physical activity",
                        RiskLevel = "Low",
                        PotentialHazard = "Injuries, lifting and bending, ergonomic injuries, dehydration",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure()
                            {
                                // Measures appear as bullets in the order they are listed here.
                                SafetyMeasureDescription = "All repetitive motion has the potential to cause injury."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription = "Take breaks and learn to be ambidectrous and switch periodically."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription = "Be in suitable physical condition at the beginning of the season."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription = "Warm up at the start of each day. Stretch periodically throughout the day, especially the back, shoulders and legs."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription = "Learn to apply appropriate techniques when spraying to reduce the risk of injuries."
                            }
                        },
                        SafetyMeasureListsWithHeadings = null
                    },
                      new JSBModel()
                    {
                        Activity = "Spraying, mixing,transporting and carrying chemicals.",
                        RiskLevel = "High",
                        PotentialHazard = "Inhalation, ingestion, spills, burns, irriation, explosion, prolonged exposure, severe injuries.",
                        SafetyMeasures = new List<SafetyMeasure>()
                        {
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription = "Refer to MSDS for chemical specific safety precautions."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription = "Locate spill kit and make sure it is complete."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription = "Identify dangerous characteristics of the material prior to use (i.e. corrosive, reactive, flammable, explosive)."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription = "Label all containers properly to avoid confusion."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription = "Wear appropriate PPE when handling and spraying chemicals. Eye protection must be worn."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription = "When spraying, avoid abrupt movements to lessen the possibility of spill."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription = "n the event of a spill, turn off ignition or heat sources and follow Spill SOP."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription = "Mix chemicals with caution and avoid inhalation."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription = "Do not open containers close to the face to avoid inhalation."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription = "Avoid wearing contact lenses in case of eye irritation."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription = "Do not smoke while using chemicals."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription = "Store properly when not in use."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription = "Wash hands before eating, smoking."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription = "Transport with caution when using ATVs. The risk of flipping increases when a large load is attached to the ATV."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription = "Thoroughly wash clothing and body after work to prevent skin irritation"
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription = "Seek medical help immediately if injury occurs."
                            },
                            new SafetyMeasure()
                            {
                                SafetyMeasureDescription = "Do not spray near any water sources or bodies)."
                            }
                        }
                    }
                }
            });
        }
    }
}
