/*
 * Builds one fixed job safety breakdown for burning debris piles and renders it by hand through
 * RenderTreeBuilder instead of Razor markup. OnInitializedAsync fills JSBList with a single
 * section of four activities. BuildRenderTree walks that list on every render. For each activity
 * it writes a title row with a colour-coded risk icon, a hazard row, the safety measures as a
 * plain list, headed lists or both, and an optional footer. The init method has no await, so the
 * list is complete before the first render and BuildRenderTree never sees it half built.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies.Jsbcomponents;

/// <summary>
/// Carries no Route attribute, so it cannot be reached by URL on its own and only shows where
/// another component renders it.
/// </summary>
public class Burningdebrispiles:ComponentBase
{
    
    /// <summary>
    /// Starts empty for every new component instance and is filled only in OnInitializedAsync.
    /// BuildRenderTree reads it on every render, so anything added to it later appears only on the
    /// next render.
    /// </summary>
    public List<JSBSectionModel> JSBList = new List<JSBSectionModel>();
    /// <summary>
    /// Runs once per component instance before the first render. It contains no await, so the
    /// returned task is already complete and the framework goes straight on to render with the list
    /// filled.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // One section with an empty Description, which makes BuildRenderTree skip the section
        // heading and go straight to the activities, so URLID is never written out.
        JSBList.Add(new JSBSectionModel()
        {
            Description = "",
            URLID = "",
            Activities = new List<JSBModel>()
            {
                new JSBModel()
                {
                    // Each JSBModel becomes one card: Activity is the title, RiskLevel picks the
                    // icon colour and PotentialHazard fills the hazard row. This first activity
                    // sets only the headed measure lists.
                    Activity = "Assessing the worksite.",
                    RiskLevel = "Low",
                    PotentialHazard = "Worksite hazards",
                    SafetyMeasureListsWithHeadings = new List<SafetyMeasuresList>()
                    {
                        new SafetyMeasuresList()
                        {
                            // The heading renders as a label directly above its own bulleted list,
                            // so the measures below appear grouped under it.
                            Heading = "Assess the area by considering the following:",
                            SafetyMeasures = new List<SafetyMeasure>()
                            {
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription = "Location of people, structures, power-lines, and other obstacles."
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription = "Roads and travel in the area."
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription = "Topography and steep ground."
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription = "Primary and secondary escape routes and safety zones. "
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription = "Wind direction and velocity, such as steady versus gusting and/or changing directions."
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription = "Tree species, both live and dead."
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription = "Moisture (rain, snow, or ice)."
                                },
                            }
                        },
                    }
                },
                new JSBModel()
                {
                    Activity = "Burning Debris",
                    RiskLevel = "Medium",
                    PotentialHazard = "Slips and falls, cuts, struck by",
                    SafetyMeasures = new List<SafetyMeasure>()
                    {
                        new SafetyMeasure()
                        {
                            // This activity sets the flat SafetyMeasures list instead of headed
                            // lists, so its items render as one untitled bullet list under the
                            // Safety Measures caption.
                            SafetyMeasureDescription = "Work with a partner."
                        },
                        new SafetyMeasure()
                        {
                            SafetyMeasureDescription = "Plan out the day so everyone is aware of where their partner is working. Keep a safe distance between yourself and other workers."
                        },
                        new SafetyMeasure()
                        {
                            SafetyMeasureDescription = "Develop a procedure to periodically check on each other throughout the day. "
                        },
                        new SafetyMeasure()
                        {
                            SafetyMeasureDescription =
                                "Be extremely cautious to ensure firm footing before working. "
                        },
                        new SafetyMeasure()
                        {
                            SafetyMeasureDescription = "Watch for hazards on the ground such as rocks, holes, wires, etc."
                        },
                        new SafetyMeasure()
                        {
                            SafetyMeasureDescription = "Sheath any manual tools when moving to and from treatment areas. "
                        },
                        new SafetyMeasure()
                        {
                            SafetyMeasureDescription = "If working near roadside areas, watch for traffic. Use temporary road signage in high traffic areas. Ensure signage visible to traffic from both directions."
                        },
                    }
                },
                new JSBModel()
                {
                    Activity = "Burning Debris Piles with Flash 21 Gasoline",
                    RiskLevel = "Medium",
                    PotentialHazard = "Burns, irritation to lungs, eyes, skin.",
                    SafetyMeasureListsWithHeadings = new List<SafetyMeasuresList>()
                    {
                        new SafetyMeasuresList()
                        {
                            // BuildRenderTree emits one li per entry in list order with no
                            // de-duplication, so this group is shown exactly as written here.
                            Heading = "Equipment",
                            SafetyMeasures = new List<SafetyMeasure>()
                            {
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription = "Two 5lb fire extinguishers (ABC) maintained on-site."
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription = "Fire fighting tools on-site."
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription = "Spill kit."
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription = "Adequate tie straps to secure the mixing barrel and any other fuel codntainers while transporting."
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription = "Ensure containers used to transport Surefire gasoline mix are sealable. No metal handles."
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription = "Fuel containers with appropriate WHMIS and product ID labels."
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription = "Fuel containers with appropriate WHMIS and product ID labels."
                                },
                            }
                        }
                    }
                },
                new JSBModel()
                {
                    Activity = "Burning Debris Piles",
                    RiskLevel = "Medium",
                    PotentialHazard = "Burns, irritation to lungs, eyes, skin",
                    SafetyMeasures = null,
                    SafetyMeasureListsWithHeadings = new List<SafetyMeasuresList>()
                    {
                        new SafetyMeasuresList()
                        {
                            // SafetyMeasures is set to null here. The null-conditional Count check
                            // in BuildRenderTree treats that like an empty list and renders only
                            // the three headed groups that follow.
                            Heading = "Working Conditions",
                            SafetyMeasures = new List<SafetyMeasure>()
                            {
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription =
                                        "This work requires a high level of awareness and attention to detail with respect to worker safety.Workers need to be aware of their personal safety, and the safety of their partners at all times. "
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription =
                                        "Pre-mix Flash 21 and gasoline at the pump as mixture is more stable for transport than gasoline alone. Refer to mixing instructions located in the MSDS section of your safety binder. "
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription =
                                        "Prior to commencement, develop a plan for the work site. Plan the burning in a manner to avoid driving within close vicinity of burning piles with the mixing barrels. "
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription =
                                        "No smoking or use of a cell phone around flammables. "
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription =
                                        "Avoid getting petroleum products on your skin, clothes, or in your eyes. "
                                },
                            }
                        },
                        new SafetyMeasuresList()
                        {
                            Heading = "Mixing Flash 21 Mix and Gasoline:",
                            SafetyMeasures = new List<SafetyMeasure>()
                            {
                                new SafetyMeasure()
                                {
                                    // Each headed group gets its own label and ul, emitted in the
                                    // order the groups appear in this list.
                                    SafetyMeasureDescription = "Mix in a well-ventilated area. "
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription =
                                        "When pumping gas into the mixing barrel from a portable metal container/barrel ensure proper grounding. "
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription =
                                        "Mix to the manufacturer’s specifications (not too thin). "
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription =
                                        "If mixture breaks down after storage, remix to ensure correct consistency. "
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription =
                                        "Use solvent (diesel) for any clean-up. DO NOT USE GASOLINE! "
                                },
                            }
                        },
                        new SafetyMeasuresList()
                        {
                            Heading = "Lighting Burn Piles with Flash 21 Mix:",
                            SafetyMeasures = new List<SafetyMeasure>()
                            {
                                new SafetyMeasure()
                                {
                                    // This is the last group of the last activity. After it
                                    // BuildRenderTree closes the measures row, runs the footer
                                    // check and adds the closing hr for this card.
                                    SafetyMeasureDescription = "Know where your partner or crew members are at all times and do not light piles below them."
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription = "Light downwind and be aware of topography- fumes from the flash 21 mix travel downhill. "
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription = "Apply mixture to area with dry fines. "
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription = "Dip a stick into the flash 21 to use as lighting torch---do not light directly. Stand a safe distance from the piles and throw the torch or use a long stick to light. "
                                },
                                new SafetyMeasure()
                                {
                                    SafetyMeasureDescription = "If torching is unsuccessful, do not add more flash 21! It may ignite and travel back to the worker. Leave the pile for another day or if absolutely necessary, fill a plastic bag or small container with Surefire and throw it into the pile."
                                }
                            }
                        }

                    }
                },
            }
        });
    }

    /// <summary>
    /// Sequence numbers are fixed literals tied to each code position rather than running counters,
    /// so the same number repeats on every loop pass. Blazor's diff uses them to match frames
    /// between renders, and numbers that shift between renders would make unchanged frames harder
    /// to match.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The section title and rule are inserted as raw markup. The id gives an anchor that links
        // can target with a fragment.
        builder.AddMarkupContent(0, "<h4 class=\"text-success\" id=\"section2jsbburningdebrispiles\"><strong>SECTION 2: Burning Debris Piles</strong></h4>\r\n<hr>");
        foreach (var section in JSBList)
        {
            // A heading is emitted only when Description differs from the empty string. A null
            // Description also passes this check and yields an h5 with no text.
            if (section.Description != "")
            {
                builder.OpenElement(1, "h5");
                builder.AddAttribute(2, "class", "text-success");
                // URLID becomes the heading's id, so it needs to be unique on the page for
                // fragment links to land on it.
                builder.AddAttribute(3, "id", section.URLID);
                builder.AddContent(4, section.Description);
                builder.CloseElement();
                builder.AddMarkupContent(5, "\r\n        <hr>");
            }
            // Each activity produces three rows in order: title with risk, potential hazards, then
            // safety measures. An optional footer and an hr separator follow.
            foreach (var activity in section.Activities)
            {
                // Lowercased once and used twice: for the colour comparison and as an extra CSS
                // class on the icon. RiskLevel must be non-null, since ToLower is called on it
                // directly.
                var riskLevel = activity.RiskLevel.ToLower();
                // Low maps to text-success, medium to text-warning, and any other value to
                // text-danger. For the second activity, "Medium" becomes "medium" and picks
                // text-warning.
                var riskColour = riskLevel == "low" ? "text-success" : riskLevel == "medium" ? "text-warning" : "text-danger";

                // The title row puts the activity name in an eight-column cell beside a
                // four-column risk indicator, using Bootstrap grid classes.
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "row jsbcard-header mb-3");
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "col-8");
                // The icon goes in as raw markup, but the activity name is added with AddContent.
                // Blazor writes that as encoded text, so any angle brackets in it show literally
                // instead of being parsed as HTML.
                builder.AddMarkupContent(10, "<i class=\"bi bi-clipboard-check\"></i>\r\n                ");
                builder.OpenElement(11, "label");
                builder.AddAttribute(12, "class", "fw-semibold ps-1");
                builder.AddContent(13, activity.Activity);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(14, "\r\n            ");
                builder.OpenElement(15, "div");
                builder.AddAttribute(16, "class", "col-4");
                builder.OpenElement(17, "i");
                // The class string is built by concatenation. For "Low" it becomes "bi
                // bi-sign-stop-lights-fill text-success low", so CSS can also select on the level
                // name.
                builder.AddAttribute(18, "class", "bi bi-sign-stop-lights-fill " + riskColour + " " + riskLevel);
                builder.CloseElement();
                builder.AddMarkupContent(19, "\r\n                ");
                builder.OpenElement(20, "label");
                builder.AddAttribute(21, "class", "fw-semibold");
                // Shows RiskLevel with its original casing, while the icon class above uses the
                // lowercased form.
                builder.AddContent(22, activity.RiskLevel);
                builder.CloseElement();
                // These two calls close the col-4 cell and then the title row. Every OpenElement
                // needs a matching CloseElement in reverse order, or the frame tree is unbalanced.
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "class", "row jsbcard-header mb-3");
                // The caption is static and the same for every activity, so it is inserted raw
                // rather than built element by element.
                builder.AddMarkupContent(25, "<div class=\"col-11 align-bottom\"><label class=\"fw-semibold fs-6 pt-2\"><i class=\"bi bi-radioactive pe-2\"></i>Potential Hazard(s)</label></div>\r\n            ");
                builder.OpenElement(26, "div");
                builder.AddAttribute(27, "class", "col-11");
                builder.OpenElement(28, "label");
                builder.AddAttribute(29, "class", "pt-2 hazard");
                builder.AddContent(30, activity.PotentialHazard);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                // The safety measures row stays open across both optional lists below and is
                // closed after them, so flat and headed measures share one row.
                builder.OpenElement(31, "div");
                builder.AddAttribute(32, "class", "row jsbcard-header");
                builder.AddMarkupContent(33, "<div class=\"col-12 mb-3\"><i class=\"bi bi-cone-striped\"></i>\r\n                <label class=\"fw-semibold fs-6\">Safety Measures</label></div>");
                // A null activity, a null list or an empty list all make this false, because a
                // null Count compared with 0 is false. Only a list with items produces the ul.
                if (activity?.SafetyMeasures?.Count > 0)
                {
                    builder.OpenElement(34, "div");
                    builder.AddAttribute(35, "class", "col-12");
                    builder.OpenElement(36, "ul");
                    foreach (var measure in activity.SafetyMeasures)
                    {
                        builder.OpenElement(37, "li");
                        builder.AddAttribute(38, "class", "mb-3 lh-lg");
                        // A null entry in the list renders an empty li instead of throwing.
                        builder.AddContent(39, measure?.SafetyMeasureDescription);
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                }
                // Checked independently of the flat list, so an activity that sets both shows the
                // flat bullets first and then the headed groups.
                if (activity?.SafetyMeasureListsWithHeadings?.Count > 0)
                {
                    builder.OpenElement(40, "div");
                    builder.AddAttribute(41, "class", "col-12");
                    foreach (var measureList in activity.SafetyMeasureListsWithHeadings)
                    {
                        builder.OpenElement(42, "label");
                        // The heading label sits directly before its ul inside the same col-12 div
                        // and carries no class of its own.
                        builder.AddContent(43, measureList.Heading);
                        builder.CloseElement();
                        builder.AddMarkupContent(44, "\r\n                        ");
                        builder.OpenElement(45, "ul");
                        // Items come out in list order, one li per measure, with the same spacing
                        // classes as the flat list.
                        foreach (var measure in measureList?.SafetyMeasures)
                        {
                            builder.OpenElement(46, "li");
                            builder.AddAttribute(47, "class", "mb-3 lh-lg");
                            builder.AddContent(48, measure.SafetyMeasureDescription);
                            builder.CloseElement();
                        }
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
                // Closes the safety measures row opened before the two optional lists, whether or
                // not either of them rendered anything.
                builder.CloseElement();

                // With text and no URL the footer is a plain paragraph, and with text and a URL it
                // is a link. Empty text gives nothing, even if a URL is set.
                if (activity.FooterSection != "" && activity.FooterSectionURL == "")
                {
                    builder.OpenElement(49, "p");
                    builder.AddContent(50, activity.FooterSection);
                    builder.CloseElement();
                }
                else if (activity.FooterSection != "" && activity.FooterSectionURL != "")
                {
                    builder.OpenElement(51, "a");
                    builder.AddAttribute(52, "href", activity.FooterSectionURL);
                    // target _blank opens the footer link in a new browser tab, leaving this page
                    // in place.
                    builder.AddAttribute(53, "target", "_blank");
                    builder.AddContent(54, activity.FooterSection);
                    builder.CloseElement();
                }
                // Every activity gets this separator, including the last one, whether or not a
                // footer was written.
                builder.AddMarkupContent(55, "<hr>");
            }
        }
    }
}
