/*
 * Builds the fixed safety content for a tree planter job safety page when the Blazor component
 * initializes. On initialization the component appends one section to its public list, and that
 * section holds two activities: general planting, and planting treated stock or using fertilizers.
 * Each activity carries a risk level, a hazard description and an ordered list of safety measures.
 * Nothing is loaded from outside, so every value shown comes from the literals written here.
 */
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies.Jsbcomponents
{
    public partial class Treeplanter
    {
        /// <summary>
        /// The list is created empty with the field, so it is never null even before initialization
        /// runs. Consumers reading it earlier see zero sections rather than an exception. It is a
        /// public field, so other code can replace or change it directly.
        /// </summary>
        public List<JSBSectionModel> JSBList = new();
        /// <summary>
        /// The method contains no await, so it finishes synchronously and the section is already
        /// present when Blazor first renders the component. It appends rather than replacing, so
        /// running it a second time on the same instance would add a duplicate section.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // A single section wraps both activities, so the list holds exactly one entry after
            // initialization. Its activities and their safety measures are built with collection
            // initializers, which add items in the order written, so that order is the order any
            // consumer iterating the lists will see.
            JSBList.Add(new JSBSectionModel
            {
                Description = "",
                URLID = "",
                Activities = new()
                {
                    new JSBModel
                    {
                        // This first activity has seventeen safety measures and the second has
                        // nine, each stored as its own object with one description string. Several
                        // descriptions end in a trailing space, and the hazard text starts with a
                        // leading space, so any code comparing or trimming these strings must
                        // allow for that whitespace.
                        Activity = "Planting",
                        RiskLevel = "Low",
                        PotentialHazard = " Repetitive stress injuries, ergonomic injuries, lifting, bending.",
                        SafetyMeasures = new()
                        {
                            new SafetyMeasure{SafetyMeasureDescription = "Always wear all necessary personal protective equipment."},
                            new SafetyMeasure{SafetyMeasureDescription = "Never wear loose clothing, scarves and tie long hair back."},
                            new SafetyMeasure{SafetyMeasureDescription = "Always examine equipment prior to use to ensure it is in good working order. "},
                            new SafetyMeasure{SafetyMeasureDescription = "Do not overreach. "},
                            new SafetyMeasure{SafetyMeasureDescription = "Take periodic breaks to rest hands to help prevent repetitive stress injuries."},
                            new SafetyMeasure{SafetyMeasureDescription = "All repetitive motion has the potential to cause ergonomic injury. "},
                            new SafetyMeasure{SafetyMeasureDescription = "Planting may affect wrists and forearms. "},
                            new SafetyMeasure{SafetyMeasureDescription = "Learn to be ambidextrous and switch periodically. "},
                            new SafetyMeasure{SafetyMeasureDescription = "Take breaks."},
                            new SafetyMeasure{SafetyMeasureDescription = "If you notice any signs of tendonitis, stop using that set of muscles and joints for the day. "},
                            new SafetyMeasure{SafetyMeasureDescription = "Be in suitable physical condition at the beginning of the season. "},
                            new SafetyMeasure{SafetyMeasureDescription = "Warm up at the start of each day. Stretch periodically throughout the day, especially the back, shoulders and hands. "},
                            new SafetyMeasure{SafetyMeasureDescription = "Use an appropriate shovel of suitable length. "},
                            new SafetyMeasure{SafetyMeasureDescription = "Learn to apply proper techniques when planting reduce the risk of a repetitive strain injury. "},
                            new SafetyMeasure{SafetyMeasureDescription = "Be aware of where the planting bags are always, to avoid snags and hang-ups. "},
                            new SafetyMeasure{SafetyMeasureDescription = "Learn to recognize the early signs of a strain or injury: numbness, tingling, swelling, redness, and pain in the wrists, shoulders and back. Seek First Aid or medical attention. "},
                            new SafetyMeasure{SafetyMeasureDescription = "Do not overload the planting bag and maintain proper weight distribution. "},
                        }
                    },
                    new JSBModel
                    {
                        Activity = "Planting trees that have been treated and using fertilizers. ",
                        RiskLevel = "Low",
                        PotentialHazard = "Pesticides, fungicides",
                        SafetyMeasures = new()
                        {
                            new SafetyMeasure{SafetyMeasureDescription = "For seedlings treated with pesticide minimize exposure by doing the following: "},
                            new SafetyMeasure{SafetyMeasureDescription = "Read the treatment information and date found on the planting box, or with the shopping invoice. Seedlings treated with pesticides within two months of handling require greater care to avoid exposure. "},
                            new SafetyMeasure{SafetyMeasureDescription = "Review the MSDS sheets. "},
                            new SafetyMeasure{SafetyMeasureDescription = "Wash work clothes and gloves regularly and separate from personal clothing. "},
                            new SafetyMeasure{SafetyMeasureDescription = "Do not store contaminated clothing with personal or family clothing. "},
                            new SafetyMeasure{SafetyMeasureDescription = "Wear impermeable gloves (rubber, nitrite, or vinyl: may be leather or cloth with disposable impermeable liner or barrier cream). "},
                            new SafetyMeasure{SafetyMeasureDescription = "Allow freshly opened boxes to air out before reaching in. "},
                            new SafetyMeasure{SafetyMeasureDescription = "Wash hands well before eating, smoking or urinating. "},
                            new SafetyMeasure{SafetyMeasureDescription = "Never use planting boxes to store clothing or food. "},
                        }
                    }
                }
            });
        }
    }
}
