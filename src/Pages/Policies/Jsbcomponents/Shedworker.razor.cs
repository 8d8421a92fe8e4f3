/*
 * Builds a fixed set of safety reference data for shed work entirely in code: a list of sections,
 * each holding activities with a risk level, a hazard and a list of safety measures.
 * OnInitializedAsync appends two sections to the JSBList field in a fixed order. The list is empty
 * until that method runs. Afterwards it holds the general shed section followed by the chemicals
 * section. Nothing is loaded from outside, since every string is a literal written in the method.
 * JSBList is the only state, and because it is public, any reader sees these same objects after
 * initialization.
 */
using Microsoft.AspNetCore.Components;
using JalvoDor.Components;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies.Jsbcomponents;

public partial class Shedworker
{
    /// <summary>
    /// Set to an empty list at construction, so it is never null but holds nothing until
    /// OnInitializedAsync has appended to it. Entries follow the order of the Add calls below.
    /// Index 0 is the section with empty Description and URLID, and index 1 is the chemicals
    /// section. Because this is a public field rather than a property, other code can replace the
    /// whole list or change its contents without any check.
    /// </summary>
    public List<JSBSectionModel> JSBList = new List<JSBSectionModel>();
    /// <summary>
    /// Blazor calls this as the component initializes. The method does no awaited work, so its task
    /// completes at once and the list is full when it returns. Each run appends and never clears
    /// first. Running it a second time on the same instance would leave four sections, with the two
    /// repeated in the same order.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // The target-typed new() builds a JSBSectionModel because the list's element type is
        // JSBSectionModel. This section sets Description and URLID to empty strings, while the
        // chemicals section below sets both to text. Its Activities list holds seven JSBModel
        // entries, numbered 1 to 7 in the trailing comments. They sit in the list in that written
        // order.
        JSBList.Add(new()
        {
            Description = "",
            URLID = "",
            Activities = new()
                {
                    new JSBModel() // 1
                    {
                        // Each activity sets the activity name, a risk level, the hazard text and
                        // the SafetyMeasures list. RiskLevel is plain text, and this file uses
                        // only "Low", "Medium" and "High". Nothing here checks the value against a
                        // set, so a misspelt level would be stored as written. Each SafetyMeasure
                        // carries only its description string.
                        Activity = "Arriving at the shed",
                        RiskLevel = "Low",
                        PotentialHazard = "Vehicles",
                        SafetyMeasures = new()
                        {
                            new SafetyMeasure
                            {
                                // Activity 1 is the only entry with a single-item measures list.
                                // Every activity in this section sets
                                // SafetyMeasureListsWithHeadings to null explicitly. Their
                                // measures therefore sit only in the flat SafetyMeasures list and
                                // none in headed groups.
                                SafetyMeasureDescription = "Personal Protective Equipment (PPE) To Be Worn When Required: Hi-Visibility and closed toe footwear."
                            }
                        },
                        SafetyMeasureListsWithHeadings = null
                    },
                    new JSBModel() // 2
                    {
                        Activity = "Working around equipment",
                        RiskLevel = "Low",
                        PotentialHazard = "Struck by",
                        SafetyMeasures = new()
                        {
                            new SafetyMeasure
                            {
                                // Measures keep their written order in the list. Here the check-in
                                // step comes first and the eye-contact rule comes last. To add a
                                // step at a given point, insert a new SafetyMeasure there instead
                                // of appending at the end.
                                SafetyMeasureDescription = "Check in with the appropriate personnel."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Make sure operators are aware of your activities and vice versa (i.e. tractors delivering or picking up boxed trees)."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Make eye contact with machine operator when passing."
                            }
                        },
                        SafetyMeasureListsWithHeadings = null
                    },
                    new JSBModel() // 3
                    {
                        Activity = "Operating a power jack",
                        RiskLevel = "High",
                        PotentialHazard = " Struck by,crash, crushed, severe injuries",
                        SafetyMeasures = new()
                        {
                            new SafetyMeasure
                            {
                                // The power jack activity is this section's only High risk entry
                                // and has by far its longest measures list. General operation and
                                // inspection items come first, and the run of "Never" rules closes
                                // the list. The hazard string above starts with a space. Strings
                                // are stored exactly as written, and nothing in this method trims
                                // them.
                                SafetyMeasureDescription = "Know how to operate your lift truck safely. Become familiar with the sections of the WCB Regulation that apply to the safe operation and maintenance of your lift truck."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Keep an itemized safety checklist on the safe operation of your machine. Review this safety checklist often so that it becomes a part of your regular work routine."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Consult the manufacturer’s handbook, and follow its specific maintenance instructions."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Inspect the truck thoroughly before starting your shift. Check the battery, brakes, steering, hydraulics, and lifting components."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Have any defect affecting safe operation corrected immediately."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Carry forks at the lowest possible position."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Keep load low at all times when not stacking."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Move only when you are sure the load is stable. Re-stack the load if necessary."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Operate the truck in reverse if the load obstructs your forward view."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Keep the mast tilted back to ensure load stability."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Keep steering wheels aligned with the running lines of the truck when picking up or setting down a load."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Back down all grades when loaded."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Operate at a speed that will permit a safe stop."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Keep to the right when traveling."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Before driving into a parked trailer, make certain that the trailer’s wheels are chocked, the front end is properly supported, and dock plates have stop bolts installed to prevent their being dislodged. Be cautious when entering short trailers. The weight of your forklift may make the trailer unstable and cause the trailer to tip on its end."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Never use a match or open flame to check fuel or battery fluid levels."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Never operate a truck with faulty warning signals or devices."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Never permit an unauthorized person to operate the truck."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Never stand or pass under an elevated load or permit others to do so."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Never work under a truck unless it is securely blocked."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Never leave the truck unattended unless the equipment has been secured against inadvertent movement. If you are leaving a lift truck unattended, turn off the motor, lower forks to the floor, set the brakes, put the controls in low gear (or the “park” position if it has an automatic transmission), and remove the key. If the truck is parked on an incline, chock or block the wheels."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Never block emergency exits, passageways, or equipment with the truck, and don’t deposit a load that would block access to these."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Never overload the truck, even for short distances."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Never make sudden turns or turns at high speed with a lift truck."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Never indulge in stunt driving or horseplay."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Never elevate workers on forks, pallets, or loads."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Never make turns on sloped surfaces (inclines, declines)."
                            }
                        },
                        SafetyMeasureListsWithHeadings = null
                    },
                    new JSBModel() // 4
                    {
                        Activity = "Receiving and loading tree boxes",
                        RiskLevel = "Medium",
                        PotentialHazard = "Back strain",
                        SafetyMeasures = new()
                        {
                            new SafetyMeasure
                            {
                                // This is the only Medium risk activity in the file. One measure
                                // names a power pallet jack, which is also the subject of activity
                                // 3. The two entries are separate objects with no link between
                                // them, so editing one has no effect on the other.
                                SafetyMeasureDescription = "Handle seedlings with care."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Have an approved power pallet jack operator unload pallets. Alternatively a non-power pallet jack can be used by qualified personnel."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Work with someone for spotting and/or unloading pallets."
                            }
                        },
                        SafetyMeasureListsWithHeadings = null
                    },
                    new JSBModel() // 5
                    {
                        Activity = "Plant Skydd/Bobex application",
                        RiskLevel = "Low",
                        PotentialHazard = "Inhalation",
                        SafetyMeasures = new()
                        {
                            new SafetyMeasure
                            {
                                // Activities 5 and 6 repeat several measures as separate literals:
                                // physical condition, warm-up, box overload, lifting comfort,
                                // bending and early signs of strain. Editing one copy leaves the
                                // other unchanged. The copies also differ in detail: the stacking
                                // limit here is four boxes high and in activity 6 it is six, and
                                // most of activity 6's copies end with a space. The blank line
                                // after this first item is layout only and adds no entry.
                                SafetyMeasureDescription = "Personal Protective Equipment (PPE) To Be Worn When Required: Rubber or impermeable gloves, boots, plastic apron, eye protection."
                            },
                            
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Be in suitable physical condition at the beginning of the shift."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Warm-up at the start of each day. Stretch periodically throughout the day, especially the back, shoulders and hands."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Review the Material Safety Data Sheet (MSDS) for specific safety precautions."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Do not open bags of dried Bobbex close to the face to avoid inhalation."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Store properly when not in use."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Wash work clothes and gloves regularly."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Do not store contaminated clothing with personal or family clothing."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Wear impermeable gloves (rubber, nitrite, or vinyl: may be leather or cloth with disposable impermeable liner or barrier cream)."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Do not leave Plantskydd or Bobbex exposed to elements (i.e. sun, rain, open air)."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Never use seedling boxes to store food or clothing."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Do not overload the boxes with seedlings and maintain proper weight distribution."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Do not stack boxed trees more than four boxes high onto pallet."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Do not lift boxed trees above your comfort level. Handling heavy load can be dangerous. All workers have the right to refuse unsafe work. (BC’s Occupational Health and Safety Regulation does not specify a maximum weight that a person can lift. The Regulation does, however, require employers to perform a risk assessment to determine the risk level associated with a task.)"
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Do not bend, twist or reach while lifting loaded boxes or trees."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Learn and apply proper techniques when dipping or boxing to reduce the risk of a repetitive motion injury."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Learn to recognize the early signs of a strain or injury: numbness, tingling, swelling, redness, and pain in the wrists, shoulders and back. Seek First Aid or medical attention."
                            }
                        },
                        SafetyMeasureListsWithHeadings = null
                    },
                    new JSBModel() // 6
                    {
                        Activity = "Applying Netting",
                        RiskLevel = "Low",
                        PotentialHazard = "Lifting, strain",
                        SafetyMeasures = new()
                        {
                            new SafetyMeasure
                            {
                                // This activity opens with the same PPE sentence form as activity
                                // 1 and then repeats much of activity 5's list. Most of these
                                // strings end with a trailing space. An exact string comparison
                                // against the matching text in activity 5 would therefore treat
                                // them as different. The last measure, about room to staple
                                // netting, appears only in this activity.
                                SafetyMeasureDescription = "Personal Protective Equipment (PPE) To Be Worn When Required: Hi-Visibility clothing and closed toe footwear."
                            },
                            
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Be in suitable physical condition at the beginning of the shift."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Warm-up at the start of each day. Stretch periodically throughout the day, especially the back, shoulders and hands."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Do not overload the boxes with seedlings and maintain proper weight distribution. "
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Do not stack boxed trees more than six boxes high onto pallet. "
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Do not lift boxed trees above your comfort level. Handling heavy load can be dangerous. All workers have the right to refuse unsafe work. (BC’s Occupational Health and Safety Regulation does not specify a maximum weight that a person can lift. The Regulation does, however, require employers to perform a risk assessment to determine the risk level associated with a task.) "
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Do not bend, twist or reach while lifting loaded boxes or trees. "
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Adjust table height as to not be hunched over while working. "
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Learn to recognize the early signs of a strain or injury: numbness, tingling, swelling, redness, and pain in the wrists, shoulders and back. Seek First Aid or medical attention. "
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Leave adequate space to staple seedling netting while rolled. "
                            }
                        },
                        SafetyMeasureListsWithHeadings = null
                    },
                    new JSBModel() // 7
                    {
                        Activity = "Cone Packaging ",
                        RiskLevel = "Low",
                        PotentialHazard = "Lifting, strain",
                        SafetyMeasures = new()
                        {
                            new SafetyMeasure
                            {
                                // This is the last activity of the first section, and its Activity
                                // text ends with a space. The final measure packs the stacking
                                // rule into one sentence: group cones of one type on a pallet with
                                // a base four wide, then alternate stacks of three, up to eight
                                // high. Those numbers exist only in prose, so no code here can
                                // read them. The trailing comma after this entry is allowed by C#
                                // collection initializer syntax and adds nothing.
                                SafetyMeasureDescription = "Check for wast nests and animals within the cone storage area. "
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Separate cone columns into manageable amounts for moving to process area."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "When stacking processed cones always group the same type of cones together on pallets with a 4 wide base and then alternating 3 stacks no more than 8 high. "
                            }
                        },
                        SafetyMeasureListsWithHeadings = null
                    },
                }
        });
        // This second Add runs after the first, so the chemicals section always sits at index 1.
        // Its URLID is the Description lower-cased with spaces removed: "Working With Chemicals"
        // becomes "workingwithchemicals". Nothing derives one from the other, because both are
        // typed by hand. If they are to stay in step, a change to one must be copied to the other
        // by hand.
        JSBList.Add(new()
        {
            Description = "Working With Chemicals",
            URLID = "workingwithchemicals",
            Activities = new()
                {
                    new JSBModel() // 1
                    {
                        // This is the only activity in the chemicals section. Unlike every
                        // activity in the first section, it does not assign
                        // SafetyMeasureListsWithHeadings. That property keeps whatever value
                        // JSBModel gives it on construction. The Activity text ends with a space.
                        // The hazard is one comma-separated string, not a list, so its items can't
                        // be read out separately without parsing the text.
                        Activity = "Spraying, mixing, transporting and carrying chemicals ",
                        RiskLevel = "High",
                        PotentialHazard = "Inhalation, ingestion, spills, burns, irriatation, expolsion, prolonged exposure severe injuries.",
                        SafetyMeasures = new()
                        {
                            new SafetyMeasure
                            {
                                // This list holds the file's only distance rule in its last
                                // measure: no spraying, mixing or filling closer than 15 metres to
                                // any water source. Like the stacking limits above, the number
                                // lives only in the description text, with no numeric field behind
                                // it. Several measures here end with a space, which is kept as
                                // written because nothing trims the strings.
                                SafetyMeasureDescription = "Refer to MSDS for chemical specific safety precautions."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Locate spill kit and make sure it is complete."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Identify dangerous characteristics of the material prior to use (i.e. corrosive, reactive, flammable, explosive)."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Label all containers properly to avoid confusion. "
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Wear appropriate PPE when handling and spraying chemicals. Eye protection must be worn at all times. "
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "When spraying, avoid abrupt movements to lessen the possibility of spill."
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "In the event of a spill, turn off ignition or heat sources and follow Spill SOP. "
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Mix chemicals with caution and avoid inhalation. "
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Do not open containers close to the face to avoid inhalation. "
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Avoid wearing contact lenses in case of eye irritation. "
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Do not smoke while using chemicals. "
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Store properly when not in use. "
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Wash hands before eating, smoking. "
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Transport with caution when using ATVs. The risk of flipping increases when a large load is attached to the ATV. "
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Thoroughly wash clothing and body after work to prevent skin irritation. "
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Seek medical help immediately if injury occurs. "
                            },
                            new SafetyMeasure
                            {
                                SafetyMeasureDescription = "Do not spray, mix or fill near (less than 15 metres) any water sources or bodies)."
                            }
                        }
                    }
                }
                
        });
    }
}
