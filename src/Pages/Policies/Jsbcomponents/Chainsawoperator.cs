/*
 * Builds the chainsaw operator safety content as in-memory data for a page, with no loading from
 * storage or network. The Blazor initialization hook creates one section object and places it in
 * the public JSBList field. That section holds eleven activities. Each activity pairs a
 * description, a risk level and a hazard summary with its safety measures. Those measures come
 * either as one flat list, as groups under headings, or both. Every string is stored exactly as
 * written, including any leading or trailing spaces, so whatever displays the list receives that
 * text unchanged.
 */
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies.Jsbcomponents
{
    public partial class Chainsawoperator
    {
        /// <summary>
        /// The field is created empty when the object is built, so readers never see it as null. It
        /// can be seen empty until OnInitializedAsync has run, and it holds the single section
        /// after that. It is a public field rather than a property, so code outside the class can
        /// replace or change the list directly.
        /// </summary>
        public List<JSBSectionModel> JSBList = new();
        /// <summary>
        /// In a Blazor component this hook runs during initialization, before the first render that
        /// uses the data. The method awaits nothing, so all its work runs synchronously inside the
        /// call. The list is therefore complete before the returned task finishes. Because it calls
        /// Add instead of replacing the list, each call on the same instance appends another copy
        /// of the section. A single call on a fresh instance leaves exactly one.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // One section is built here with an empty Description and an empty URLID, and its
            // eleven JSBModel activities are placed in the Activities list in the order they are
            // written. Anything that iterates Activities shows them in that order: transporting,
            // maintenance, refueling, basic operation, manual brushing, brushing and creek
            // cleaning, pole pruners, power brush saw, hand girdling, axes, then bucking.
            JSBList.Add(new JSBSectionModel()
            {
                Description = "",
                URLID = "",
                Activities = new List<JSBModel>()
                    {
                        new JSBModel()
                        {
                            // Each activity sets Activity, RiskLevel and PotentialHazard as free
                            // text, then supplies its measures. Nine of the eleven use only the
                            // flat SafetyMeasures list, as this one does. Maintenance and filing
                            // uses only headed groups, and manual brushing uses both. The property
                            // an activity leaves unset keeps whatever default JSBModel gives it,
                            // so display code has to handle an activity with no flat list or with
                            // no headed groups.
                            Activity = "Transporting chainsaws",
                            RiskLevel = "Medium",
                            PotentialHazard = "Slips, trips, falls, cuts, abrasions",
                            SafetyMeasures = new List<SafetyMeasure>()
                            {
                                new SafetyMeasure(){ SafetyMeasureDescription = "Carry the saw by the handle with the bar facing the rear on the downhill side of your body." },
                                new SafetyMeasure(){ SafetyMeasureDescription = "Cover the bar if carrying on your shoulder.Prevent injury from cutters, dogs, and muffler."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Shut down the saw when carrying farther thantree to tree, or when slippery surfaces or brushcreate additional hazards."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Activate the chain brake when walking."},
                                 new SafetyMeasure(){ SafetyMeasureDescription = "Do not carry saws or fuel (including empty fuelcontainers) in the passenger compartment."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Do not store fuel and food together."}}
                        },
                        new JSBModel()
                        {
                            Activity = "Chainsaw Maintenance and Filing",
                            RiskLevel = "Medium",
                            PotentialHazard = "Ergonmic injury, fatigue",
                            SafetyMeasureListsWithHeadings = new List<SafetyMeasuresList>()
                            {
                                new SafetyMeasuresList()
                                {
                                    // A SafetyMeasuresList pairs one Heading string with its own
                                    // SafetyMeasures list. This lets a single activity show
                                    // several titled groups. The heading text is free-form, and
                                    // the second group's heading carries a full instruction
                                    // sentence as well as a label.
                                    Heading = "Required Chainsaw Features:",
                                    SafetyMeasures = new List<SafetyMeasure>
                                    {
                                       new SafetyMeasure(){ SafetyMeasureDescription = "Throttle interlock." },
                                       new SafetyMeasure(){ SafetyMeasureDescription = "Felling and bucking spikes (dogs) for felling and bucking operations (full set of two)."},
                                       new SafetyMeasure(){ SafetyMeasureDescription = "Antivibration system."},
                                       new SafetyMeasure(){ SafetyMeasureDescription = "Chain brake, fully functional."},
                                       new SafetyMeasure(){ SafetyMeasureDescription = "Proper saw for the job, fully operational (full wrap around handle bar for felling operations isrequired, three-quarter handlebars are allowed for bucking and limbing only)."},
                                       new SafetyMeasure(){ SafetyMeasureDescription = "Proper bar length for the specific work projector activity." },
                                       new SafetyMeasure(){ SafetyMeasureDescription = "Full house or safety chain, inspected and filed regularly."}
                                    }
                                },
                                new SafetyMeasuresList()
                                {
                                    Heading = "General Equipment: Supervisors will regularly and randomly check the crews chainsaws to ensure proper equipment maintenance.",
                                    SafetyMeasures = new List<SafetyMeasure>
                                    {
                                        new SafetyMeasure(){ SafetyMeasureDescription = "Personal first-aid kit including pressure bandage."},
                                        new SafetyMeasure(){ SafetyMeasureDescription = "ABC fire extinguisher."},
                                        new SafetyMeasure(){ SafetyMeasureDescription = "Chainsaw wrench."},
                                        new SafetyMeasure(){ SafetyMeasureDescription = "Chain file with handle and guard." },
                                        new SafetyMeasure(){ SafetyMeasureDescription = "Approved safety container for fuel clearly labelled with WHMIS labels and “Mixed Gas” tags. "},
                                        new SafetyMeasure(){ SafetyMeasureDescription = "Chain and bar oil container, clearly marked."}
                                    }
                                }
                            }
                        },
                        new JSBModel()
                        {
                            Activity = "Refueling Chainsaws, Pole Pruners, and Power Brush Cutters ",
                            RiskLevel = "Medium",
                            PotentialHazard = "Spills, fire",
                            SafetyMeasures = new List<SafetyMeasure>
                            {
                                new SafetyMeasure(){ SafetyMeasureDescription = "All employees must be trained in WHMIS. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Never handle hazardous chemicals that do not have an MSDS. An MSDS is required for each chemical used onsite and shall be readily accessible to employees."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "A hazardous-chemical inventory shall be maintained and shall be readily accessible to all employees. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Store and handle fuel in well-ventilated areas. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Ensure the area is free from all ignition sources."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Use safety glasses when refuelling; fuel on hands should be washed off promptly. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Fuel mixing – 50:1, Gasoline:Engine oil – use at least mid-grade fuel (not regular - less than 10%Ethanol), only 2-stroke engine oil, never marine oil." },
                                new SafetyMeasure(){ SafetyMeasureDescription = "Start saws at least 3m away from refueling. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Be aware of heat shutdown and spark watch criteria in fire season."}
                            }
                        },
                        new JSBModel()
                        {
                            Activity = "Basic Chainsaw Operation",
                            RiskLevel = "High",
                            PotentialHazard = "Kickback, bind, cuts",
                            SafetyMeasures = new List<SafetyMeasure>
                            {
                                new SafetyMeasure(){ SafetyMeasureDescription = "Do not drop start chainsaws. Start on the ground or between the legs. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Have both hands on the saw at all times when the chain is moving, and ensure continual thumb/finger contact. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Know where the tip of the bar is."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Anticipate log tensions (binds) and compressions and plan mitigation. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Use wedges and/or the pie cut. Initiate the cut slowly to observe the bind. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Use caution when cutting limbs supporting the log off the ground. Do not saw from the downhill side. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "On steep ground, prevent bucked sections from rolling or sliding. Limb from the top of large logs to reduce the chance that the log will roll over on the operator if they cut a supporting limb. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Watch for and reduce tension carefully on saplings and limbs, using a series of small cuts on the tensioned side."}
                            }
                        },
                        new JSBModel()
                        {
                            Activity = "Manual Brushing and Weeding with Chainsaws ",
                            RiskLevel = "High ",
                            PotentialHazard = "Cuts, struck by, kickbacks, severe injuries.",
                            SafetyMeasures = new List<SafetyMeasure>
                            {
                                new SafetyMeasure(){ SafetyMeasureDescription = "Place signage near the worksite to ensure other crews, hunters, and ATV users are aware that the crew is working in the area. Ensure all block entrances have signage if there are multiple entrances/ 2-way traffic."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Ensure minimum distance of 3 meters or 1.5 tree lengths between workers in the field. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Maintain visual contact with other workers or ensure radio contact with an adequate check-in system. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Have both hands on the saw at all times when the chain is moving, and ensure continual thumb/finger contact. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Ensure you have good footing and balance prior to cutting."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Do not stand directly behind the saw and avoid cutting with the tip of the saw to reduce kickbacks. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Ensure you can see the end of your bar when cutting in dense vegetation – never cut where you can’t see. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Engage the chain brake when moving short distances and be sure the chain has stopped before moving to the next tree. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Shut the saw off when moving farther than from tree to tree, when hazardous conditions exist, slippery surfaces or heavy underbrush), and whenever moving more than 15 m."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Maximum dbh for brushing is 15 cm. Trees larger than this should be girdled or left. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Avoid “stump-jumping” trees close to the 15 cm limit.A single double or triple horizontal cut (kerf face) one-third the diameter of the tree may be used instead of an undercut. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "When directional felling is necessary, use a normal face cut (consisting of a horizontal and sloping cut or two sloping cuts). "}
                            },
                            SafetyMeasureListsWithHeadings = new List<SafetyMeasuresList>
                            {
                                new SafetyMeasuresList()
                                {
                                    // This is the only activity that fills both the flat
                                    // SafetyMeasures list and SafetyMeasureListsWithHeadings. A
                                    // renderer has to show both collections to present it fully.
                                    // The single group here holds nineteen entries. The general
                                    // cutting practices that follow the six listed situations also
                                    // sit in this same group, so all of them appear under this one
                                    // heading.
                                    Heading = "Situations where directional felling should be used include: ",
                                    SafetyMeasures = new List<SafetyMeasure>
                                    {
                                        new SafetyMeasure(){ SafetyMeasureDescription = "A potential barber-chair situation."},
                                        new SafetyMeasure(){ SafetyMeasureDescription = "A closed canopy."},
                                        new SafetyMeasure(){ SafetyMeasureDescription = "Tree defects."},
                                        new SafetyMeasure(){ SafetyMeasureDescription = "Side binds."},
                                        new SafetyMeasure(){ SafetyMeasureDescription = "Proximity to active roads."},
                                        new SafetyMeasure(){ SafetyMeasureDescription = "Anticipated environmental (felling trees into water bodies) or equipment damage."},
                                        new SafetyMeasure(){ SafetyMeasureDescription = "Avoid domino falling."},
                                        new SafetyMeasure(){ SafetyMeasureDescription = "Avoid pushing trees. If necessary, only the cutter should push, and only when they can do so safely and after looking up for overhead debris."},
                                        new SafetyMeasure(){ SafetyMeasureDescription = "Always escape the stump quickly, even when felling small diameter trees."},
                                        new SafetyMeasure(){ SafetyMeasureDescription = "LOOK UP for widow makers and other loose debris. Don’t cut under a hazard. Remove the hazard if it is safe to do so and you are qualified, or leave a no work zone of at least 1.5 tree lengths."},
                                        new SafetyMeasure(){ SafetyMeasureDescription = "Watch out for spring poles. Do not cut spring poles if you can avoid doing so. If you must cut a spring pole, make your release cut in the top side of the portion of the spring pole that will fall to the ground. Be careful not to stand in the path of the pole when tension is released. "},
                                        new SafetyMeasure(){ SafetyMeasureDescription = "Watch out for whipping limbs and branches when cutting smaller material. Cut close to the stem. Begin and complete cuts with a sharp chain and high chain speed. Use eye protection."},
                                        new SafetyMeasure(){ SafetyMeasureDescription = "Small trees can be limbed while they are standing. Limbing the bottom of small trees allows the sawyer to move in closer to the bole when felling trees and will help the sawyer watch the tip of the bar to prevent kickbacks."},
                                        new SafetyMeasure(){ SafetyMeasureDescription = "When cutting a heavy limb, consider using a small cut opposite the final cut to prevent the material from slabbing or peeling off. "},
                                        new SafetyMeasure(){ SafetyMeasureDescription = "Never cut with the chainsaw above shoulder height. Control is difficult when the saw’s weight is above your shoulders. In addition, a thrown chain could strike you in the face or upper body. "},
                                        new SafetyMeasure(){ SafetyMeasureDescription = "Cut limbs stems flush with the trunk and stumps close to the ground (maximum 15 cm long). Do not leave pointed stems that could cause injury during a fall or cause the sawyer to trip."},
                                        new SafetyMeasure(){ SafetyMeasureDescription = "Sawing close to the ground increases the chances of kickback and damage to the chain. Watch out for rocks and other debris. "},
                                        new SafetyMeasure(){ SafetyMeasureDescription = "Keep some distance between your legs and the guide bar. Bend down to maintain distance. Cut on one side, then the other to avoid moving the guide bar in front of you. "},
                                        new SafetyMeasure(){ SafetyMeasureDescription = "Remember, when you saw up from the bottom (using the top of the bar) the saw will push back rather than pull away. This increases the risk of kickback and loss of control. Be aware of signs of fatigue like more frequent kickbacks, bar pinches, and near misses. Take a break when you show signs of fatigue."}
                                    }
                                }
                            }
                        },
                        new JSBModel()
                        {
                            Activity = "Brushing, weeding and creek cleaning. ",
                            RiskLevel = "High",
                            PotentialHazard = "Cuts, struck by, kickbacks, severe injuries, slips and falls, drowning, over-exertion.",
                            SafetyMeasures = new List<SafetyMeasure>
                            {
                                new SafetyMeasure(){ SafetyMeasureDescription = "Work with a partner. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Plan out the day so everyone is aware of where their partner is working. Keep a safe distance between yourself and other workers. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Develop a procedure to periodically check on each other throughout the day."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Be extremely cautious to ensure firm footing before cutting."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Watch for hazards on the ground such as rocks, holes, wires, etc. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Use caution when cutting lower branches. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Sheath any manual tools when moving to and from treatment areas. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Assess tree edges or leave trees for potential danger trees. Do not work in an area where you may be struck."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "If brushing roadside areas, watch for traffic. Use temporary road signage in high traffic areas. Ensure signage visible to traffic from both directions."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "When you are removing debris, engage the chain brake or turn off the ignition. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Cut pieces small enough so they are easy to lift and handle. Use appropriate lifting techniques (use your legs, not your back and don’t twist). "}
                            }
                        },
                        new JSBModel()
                        {
                            Activity = "Operating Pole Pruners ",
                            RiskLevel = "High",
                            PotentialHazard = " Repetitive stress injuries, cuts, struck by, severe injuries.",
                            SafetyMeasures = new List<SafetyMeasure>
                            {
                                new SafetyMeasure(){ SafetyMeasureDescription = "Never wear loose clothing,scarves, and tie back long hair."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Always examine equipment prior to use to ensure it is in good working order. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Repair or replace any broken or defective parts before using. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Maintain a safe distance from other workers. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Have both hands on the saw at all times when the chain is moving. Maintain a firm, wrap around grip on the handles. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Do not stand directly behind the saw and avoid cutting with the tip of the saw to reduce kickbacks."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Keep a sturdy stance and balance before and during pruning."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Do not over reach."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Be sure to stand clear of what you are cutting down."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Test your chain brake before opeation and periodically throughout the day."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Sharpen and maintain the chain."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Take periodic breaks to rest hands to help prevent repetitive stress injuries."}
                            }
                        },
                        new JSBModel()
                        {
                            Activity = "Power brush saw operation. ",
                            RiskLevel = " Medium",
                            PotentialHazard = "Cuts, struck by,slip, trips, falls, fatigue, hearing damage.",
                            SafetyMeasures = new List<SafetyMeasure>
                            {
                                new SafetyMeasure(){ SafetyMeasureDescription = "Saws to be inspected daily – muffle, controls, blade condition, angle drive, harness."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Starting the saw: Position yourself away from others; position the blade so as not to contact anything; while the saw warms up, do a pre-work stretch. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Watch your footing and travel slowly over uneven ground. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Keep PPE on at all times while saw is running. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Maintain a safe working distance between workers – Workspace should be 2x the height of the vegetation or 10 meters, whichever is greater."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Hold the saw so the blade is parallel to the ground. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Cut with either the left or the right side of the blade. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "De-limb bushy trees or shrubs and work your way to the stem. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Clearing saws are not designed to cut trees greater than 4” in diameter. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Use directional falling techniques to fall trees into land that has already been cleared."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Maintenance: Let the saw cool down before attempting any maintenance."}
                            }
                        },
                        new JSBModel()
                        {
                            Activity = "Hand Girdling",
                            RiskLevel = "Low",
                            PotentialHazard = "Cuts, slip, trip, fall, ergonomic injury.",
                            SafetyMeasures = new List<SafetyMeasure>
                            {
                                new SafetyMeasure(){ SafetyMeasureDescription = "Always wear cut resistant gloves in addition to standard field work PPE."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Inspect girdling tool before each use to ensure adjustment is functioning, blade is secured and sharp."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Dull blades increase likelihood of cuts resulting from slipping tool, as well as ergonomic injury."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "All repetitive motion has the potential to cause ergonomic injury. Girdling may affect wrists and forearms. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Learn to use both hands to girdle, and switch hands periodically."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Take breaks."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "If you notice any signs of tendonitis, stop using that set of muscles and joints for the day."}
                            }
                        },
                        new JSBModel()
                        {
                            Activity = "Working with axes ",
                            RiskLevel = "High",
                            PotentialHazard = "Cuts, struck by, severe injuries",
                            SafetyMeasures = new List<SafetyMeasure>
                            {
                                new SafetyMeasure(){ SafetyMeasureDescription = "Stay alert and maintain a healthy respect for the axe. It is the most prevalent cause of engineering and forestry incidents. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Ensure axe is in good condition. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Keep your axe sharp. Dull axes, or axes with pronounced shoulders glance off the target more frequently. (On the other hand, an axe can be so sharp that it is dangerous. Use good judgement). "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Wear gloves when sharpening an axe. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Position yourself so that if you miss your target you will not strike yourself. Always cut away from your body. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Make sure you have stable footing and good balance."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Look up and around before blazing to ensure no overhead hazards. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "When swinging in close quarters with obstructions make sure the arc of swing is clear of brush or branches so that the axe is not deflected prior to striking the target."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "For short swings and when blazing, choke up on the handle. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "When brushing and head chaining, consider using a clip and eye to attach chain to axe. Then removing the chain is easily done so it doesn’t interfere with your swing. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Use two hands whenever possible."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Do not carry axe on your shoulder. Store axe in dry box or securely behind the back seat of vehicle."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Use axe sheath when storing or transporting axe."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "When cutting saplings or brush where one-handed blows are required, you should avoid using opposite hand, shorten up to grip on the axe to maximize control, do not swing too hard, and use proper gloves in cold weather to keep hands warm and maintain grip."}
                            }
                        },
                        new JSBModel()
                        {
                            Activity = "Bucking ",
                            RiskLevel = "High",
                            PotentialHazard = "Cuts, struck by, severe injuries",
                            SafetyMeasures = new List<SafetyMeasure>
                            {
                                new SafetyMeasure(){ SafetyMeasureDescription = "Before bucking a log check for hazards that may have been created by the yarding process. Take the time to remove suspected hazards before starting to buck. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Before starting to buck, assess the situation and decide what the log is likely to do when the cut is completed – drop, roll, pivot, etc. Ensure the log is stable or locked in so it will not roll unexpectedly. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Never stand directly behind the saw and always work from the side where you anticipate the least movement. "},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Ensure there are no loose, unsecured logs or other material i.e. root wads, rocks, etc. above work position prior to commencing bucking cuts."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Make sure that the log movement when the cut is completed will not dislodge material beside or behind you."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Be familiar with the cut lengths and alternative lengths to facilitate safe bucking."},
                                new SafetyMeasure(){ SafetyMeasureDescription = "Do not buck off limbs or broken off stubs that may cause a log to roll."}
                            }
                        }
                    }
            });
        }
    }
}
