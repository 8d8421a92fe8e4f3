/*
 * Supplies the fire-response job safety breakdown data for a partial Blazor component, as its
 * code-behind. The component keeps one public list of sections. When Blazor initializes the
 * component, it appends one hard-coded section. Each activity in that section pairs a task with a
 * risk level, a hazard and a list of safety measures. Nothing is loaded from storage or a service,
 * so the content changes only by editing the literals in this file.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies.Jsbcomponents
{
    public partial class Fireresponse
    {
        /// <summary>
        /// Public field, not a property, holding the sections for this component instance. The
        /// initializer gives every instance its own empty list, so nothing is shared between
        /// instances and the list is not null before OnInitializedAsync runs. Code that reads it
        /// before initialization sees zero sections. After initialization it holds the one section
        /// added below, unless other code changes the list.
        /// </summary>
        public List<JSBSectionModel> JSBList = new List<JSBSectionModel>();

        /// <summary>
        /// Blazor calls this once per component instance before the first render. The body contains
        /// no await, so the task finishes synchronously and the list is filled before that render
        /// happens. The method appends instead of replacing, so calling it a second time on the
        /// same instance would add a duplicate section with the same eight activities.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Adds the only section. Description and URLID are set to empty strings rather than
            // left unset, so code that uses them gets an empty value, not null. The section
            // carries eight activities, and they stay in the order written here because nothing
            // sorts them by name or risk.
            JSBList.Add(new JSBSectionModel
            {
                Description = "",
                URLID = "",
                Activities = new List<JSBModel>
        {
            new JSBModel
            {
                // Each activity sets the same four members: Activity, RiskLevel, PotentialHazard
                // and SafetyMeasures. RiskLevel is one of three plain strings, Low, Medium or
                // High, with no enum or check behind it; across the eight entries there are four
                // Low, two Medium and two High. Several texts keep leading or trailing spaces; for
                // example, the hazard of the third activity starts with a space, so an exact
                // string comparison on these values must allow for that. The number of safety
                // measures ranges from two for Patrol to fourteen for working with axes.
                Activity = "Mop Up",
                RiskLevel = "Medium",
                PotentialHazard = "Flare-ups heat, smoke",
                SafetyMeasures = new List<SafetyMeasure>
                {
                    new SafetyMeasure { SafetyMeasureDescription = "Wear gloves and face protection (bandana). " },
                    new SafetyMeasure { SafetyMeasureDescription = "Stay well hydrated." },
                    new SafetyMeasure { SafetyMeasureDescription = "During flare ups and lots of smoke work shorter time periods and take a break from the smoke inhalation. " }
                }
            },
            new JSBModel
            {
                Activity = "Building V-trench or roll-trench ",
                RiskLevel = "Low",
                PotentialHazard = "Back strain, repetitive stress injuries.",
                SafetyMeasures = new List<SafetyMeasure>
                {
                    new SafetyMeasure { SafetyMeasureDescription = "Stretch before you start the day. " },
                    new SafetyMeasure { SafetyMeasureDescription = "Take periodic breaks to avoid strain." },
                    new SafetyMeasure { SafetyMeasureDescription = "Use proper technique to avoid stress injuries. " }
                }
            },
            new JSBModel
            {
                Activity = "Constructing fire-lines, guards",
                RiskLevel = "Medium",
                PotentialHazard = " Pinched while working around heavy equipment.",
                SafetyMeasures = new List<SafetyMeasure>
                {
                    new SafetyMeasure { SafetyMeasureDescription = "Stay out of the bite. " },
                    new SafetyMeasure { SafetyMeasureDescription = "Be aware always and in line of sight with heavy equipment driver."},
                    new SafetyMeasure { SafetyMeasureDescription = "Communicate with driver of heavy equipment. " }
                }
            },
            new JSBModel
            {
                Activity = "Grubbing/ digging/ removing fuels ",
                RiskLevel = "Low",
                PotentialHazard = "Back strain, repetitive strain injuries",
                SafetyMeasures = new List<SafetyMeasure>
                {
                    new SafetyMeasure { SafetyMeasureDescription = "Stretch before you start the day. " },
                    new SafetyMeasure { SafetyMeasureDescription = "Take periodic breaks to avoid strain. " },
                    new SafetyMeasure { SafetyMeasureDescription = "Use proper technique to avoid stress injuries. " }
                }
            },
            new JSBModel
            {
                Activity = "Setting up/ breaking down water delivery systems. ",
                RiskLevel = "Low",
                PotentialHazard = "Back strain, repetitive strain injuries",
                SafetyMeasures = new List<SafetyMeasure>
                {
                    new SafetyMeasure { SafetyMeasureDescription = "Stretch before you start the day. " },
                    new SafetyMeasure { SafetyMeasureDescription = "Take periodic breaks to avoid strain. " },
                    new SafetyMeasure { SafetyMeasureDescription = "Use proper technique to avoid stress injuries. " }
                }
            },
            new JSBModel
            {
                Activity = "Initial attack and containment",
                RiskLevel = "High",
                PotentialHazard = " Flare ups, excessive heat and smoke, ash pits",
                SafetyMeasures = new List<SafetyMeasure>
                {
                    new SafetyMeasure { SafetyMeasureDescription = "Must have 2 escape routes. " },
                    new SafetyMeasure { SafetyMeasureDescription = "Make sure your PPE is all cotton. " },
                    new SafetyMeasure { SafetyMeasureDescription = "Have a spotter. " },
                    new SafetyMeasure { SafetyMeasureDescription = "Practice L.A.C.E.S " }
                }
            },
            new JSBModel
            {
                Activity = "Patrol",
                RiskLevel = "Low",
                PotentialHazard = "Trips, slips, and falls. Flare-ups",
                SafetyMeasures = new List<SafetyMeasure>
                {
                    new SafetyMeasure { SafetyMeasureDescription = "Walk with purpose but do not run. " },
                    new SafetyMeasure { SafetyMeasureDescription = "Frequent communication with supervisor. " }
                }
            },
            new JSBModel
            {
                Activity = "Working with axes ",
                RiskLevel = "High",
                PotentialHazard = "Cuts, struck by, severe injuries",
                SafetyMeasures = new List<SafetyMeasure>
                {
                    new SafetyMeasure { SafetyMeasureDescription = "Stay alert and maintain a healthy respect for the axe. Itis the most prevalent cause of engineering and forestry accidents. "},
                    new SafetyMeasure { SafetyMeasureDescription = "Ensure axe is in good condition. "},
                    new SafetyMeasure { SafetyMeasureDescription = "Keep your axe sharp. Dull axes, or axes with pronounced shoulders glance off the target more frequently. (On the other hand, an axe can be so sharp that it is dangerous. Use good judgement). "},
                    new SafetyMeasure { SafetyMeasureDescription = "Wear gloves when sharpening an axe. "},
                    new SafetyMeasure { SafetyMeasureDescription = "Position yourself so that if you miss your target you will not strike yourself. Always cut away from your body. "},
                    new SafetyMeasure { SafetyMeasureDescription = "Make sure you have stable footing and good balance. "},
                    new SafetyMeasure { SafetyMeasureDescription = "Look up and around before blazing to ensure no overhead hazards. "},
                    new SafetyMeasure { SafetyMeasureDescription = "When swinging in close quarters with obstructions make sure the arc of swing is clear of brush or branches so that the axe is not deflected prior to striking the target. "},
                    new SafetyMeasure { SafetyMeasureDescription = "For short swings and when blazing, choke up on the handle. "},
                    new SafetyMeasure { SafetyMeasureDescription = "When brushing and head chaining, consider using a clip and eye to attach chain to axe. Then removing the chain is easily done so it doesn’t interfere with your swing. "},
                    new SafetyMeasure { SafetyMeasureDescription = "Use two hands whenever possible. "},
                    new SafetyMeasure { SafetyMeasureDescription = "Do not carry axe on your shoulder. "},
                    new SafetyMeasure { SafetyMeasureDescription = "Use axe sheath when storing or transporting axe. Store axe in dry box or securely behind the back seat of vehicle. "},
                    new SafetyMeasure { SafetyMeasureDescription = "When cutting saplings or brush where one-handed blows are required, you should avoid using opposite hand, shorten up to grip on the axe to maximize control, do not swing too hard, and use proper gloves in cold weather to keep hands warm and maintain grip."}
                }
            }
        }
            });
        }
    }
}
