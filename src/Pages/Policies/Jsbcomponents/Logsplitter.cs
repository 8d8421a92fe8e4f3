/*
 * Builds the data for the Logsplitter component's list of sections when the component initializes.
 * It appends one section holding a single activity, with its risk level, hazards and ordered
 * safety measures, to the list field declared in the other part of this partial class. This part
 * only adds to the list, so whatever reads the field sees the entry once initialization has run.
 */
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies.Jsbcomponents
{
    public partial class Logsplitter
    {
        /// <summary>
        /// Blazor calls this once per component instance before the first render. Nothing is
        /// awaited, so the task is already complete when it returns and the section is in the list
        /// for that render. Because the list is an instance field, each new instance starts empty
        /// and ends with exactly this one section rather than piling up copies.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            JSBList.Add(new JSBSectionModel()
            {
                Description = "",
                URLID = "",
                Activities = new List<JSBModel> { 
                new JSBModel{
                    // The markup lowercases RiskLevel and compares it with "medium", so the level
                    // carries no spaces and this activity gets the warning colour.
                    Activity = "Using the splitter ",
                    RiskLevel = "Medium",
                    PotentialHazard = "Crush injury, hearing damage, burn hazard, exposure to fumes",
                    SafetyMeasures = new List<SafetyMeasure>()
                    {
                        new SafetyMeasure()
                        {
                            // Each measure sets only its description, and the list keeps them in
                            // the order written here.
                            SafetyMeasureDescription = "Do not attempt to move log splitter over hilly or uneven terrain without a tow vehicle, or multiple persons to assist.",
                        },
                        new SafetyMeasure()
                        {
                            SafetyMeasureDescription = "Never place hands, feet or other body parts between log and splitting wedge, or between log and end plate during forward or reverse stroke.",
                        },
                        new SafetyMeasure()
                        {
                            SafetyMeasureDescription = "Do not attempt to remove a jammed log while the wedge is in motion.",
                        },
                        new SafetyMeasure()
                        {
                            SafetyMeasureDescription = "Hearing protection must be worn.",
                        },
                        new SafetyMeasure()
                        {
                            SafetyMeasureDescription = "Wear protective clothing during operation. Avoid contact with hot components.",
                        },
                        new SafetyMeasure()
                        {
                            SafetyMeasureDescription = "Stop engine before refueling. Do not refuel while hot. Ensure the fuel cap properly secured after refueling. Carry out visual checks for fuel leaks and repair before operation. Keep flammables away from the engine. Do not smoke while operating, servicing or refueling this.",
                        },
                    }
                },
                }
            });
        }
    }
}
