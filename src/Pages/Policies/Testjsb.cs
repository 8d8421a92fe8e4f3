/*
 * Serves a fixed job-safety policy page at one route by writing two constant HTML strings into the
 * render tree as raw markup. The first string adds a style rule, and the second holds the whole
 * page. The page has a wide left column of sectioned policy text, lists and one table, and a
 * narrow right column with a scrollable table of contents. The component has no parameters, fields
 * or lifecycle logic, so BuildRenderTree is its only code path and emits the same output on every
 * render. Scrolling from the table of contents runs as inline browser script inside the markup,
 * not as .NET event handlers.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JalvoDor.Pages.Policies
{
    /// <summary>
    /// The router matches this literal path to the component. The template has no parameters, so
    /// nothing from the URL reaches the page, and the page looks the same however it is reached.
    /// Another component declaring the same template would make the route ambiguous.
    /// </summary>
    [Route("/policies/Testjsb")]
    public class Testjsb : ComponentBase
    {
        /// <summary>
        /// Style block rendered ahead of the body. Its only rule gives the scrollable-container
        /// class a fixed 400px height with scrolling always on, so the table-of-contents column
        /// scrolls inside its own box instead of growing with the page. The wrapper div in
        /// BodyMarkup uses this class name, so renaming it here means renaming it there. Because
        /// the style element is part of this component's output, the rule is in the DOM only while
        /// the page is rendered.
        /// </summary>
        private const string HeadMarkup = @"<head>
    <style>
        .scrollable-container {
            height: 400px; 
            overflow: scroll;
        }
    </style>
</head>
";

        /// <summary>
        /// Entire page body as one verbatim string, where each doubled quote becomes a single quote
        /// in the output. Text is inserted as HTML, not encoded, so an added less-than sign or
        /// ampersand is parsed as markup. Each entry in the right-hand table of contents calls
        /// getElementById with an id that must match an id attribute on an h4 or h5 heading in the
        /// left column. If a heading's id is renamed without also changing its link, the lookup
        /// returns null and the click throws in the browser. The anchors have no href, so a click
        /// scrolls the page but does not change the URL.
        /// </summary>
        private const string BodyMarkup = @"<body>
    <div class=""container"">
        <div class=""row"">
            <div class=""col-8"">
            <h3 class=""mb-6 mt-2"">
                JOB SAFETY BREAKDOWN
            </h3>
            <p>
                Do not accept the responsibility of operating or using a piece of equipment or tool that you are not familiar with. If instruction is not offered then request it. Do not do any task that you do not feel safe doing. Refuse unsafe work by reporting to your supervisor. New and young workers must have an orientation/ prework, and be knowledgeable of the JSB before commencing work on a new task.
            </p>
            <p>
                WorkSafe BC: <a href=""https://www.worksafebc.com/en/health-safety/industries/forestry/statistics"">Injury statistics rates</a></p>
            <hr>
            <h4 class=""text-success"" id=""section1jsb-general"">SECTION 1: JSB-General</h4>
            <hr>

            <h5 class=""text-success"" id=""preparationforfieldvisits"">Preparation for Field Visits</h5>
            <hr>
            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Pre-Planning
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Low </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span> Becoming lost or not being familiar with hazards in the area.</div>

            <div class=""mt-0""><span class=""text-secondary""><i>Safety Measures:</i></span></div>

            <ul>
                <li>Gather maps and/or aerial photos of the area you plan to work in.</li>
                <li>Review the maps/photos for known hazards.</li>
                <li>In rainy season, follow the Safety Related Rainfall Shutdown standard operating procedures.</li>
                <li>Check for any blasting or work activities in the area.</li>
                <li>Plan more than one escape route in case of fire.</li>
                <li>Ensure that you are mentally and physically capable of performing your field duties.</li>
            </ul>
            <hr>
            <div class=""mt-0""><span class=""text-secondary""><i>Activity:</i></span> Check clothing
            </div>

            <div class=""mt-0""><span class=""text-secondary""><i>Risk Level:</i></span> Low </div>
            <div class=""mt-0""><span class=""text-secondary""><i>Potential Hazards:</i></span> Heat exhaustion, hypothermia</div>

            <div class=""mt-0""><span class=""text-secondary""><i>Safety Measures:</i></span></div>


            <ul>
                <li>Wear proper clothing for the season, in good repair</li>
                <li>Layering recommended.</li>
                <li>No rolled up pant cuffs.</li>
                <li>Have gloves to protect hands and/or keep them warm.</li>
            </ul>
            <hr>
            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Check Footwear
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Low </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Slips and falls, strains and sprains.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>


            <ul>
                <li>Wear proper boots in good repair and properly laced.</li>
                <li>Use rubber soled caulk boots in snow or slippery condition: ensure caulks are in good shape.</li>
            </ul>
            <hr>
            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Check Personal Gear
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Low </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Dehydration, encounters with wildlife, becoming lost or delayed.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>


            <ul>
                <li>Carry water and suitable supply of non-perishable food items.</li>
                <li>Carry personal medication if required.</li>
                <li>Carry a watch.</li>
                <li>Carry a knife.</li>
                <li>Carry bear spray in season (optional)</li>
            </ul>
            <hr>
            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Check PPE (wear/use as required)
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Low </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Struck by, objects in eye, noise, encounters with wildlife, medical emergencies.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>


            <ul>
                <li>Approved hard hat (less than 5 years old).</li>
                <li>Whistle</li>
                <li>Eye protection</li>
                <li>Hearing protection</li>
                <li>High visibility vest</li>
                <li>Power saw pants or chaps</li>
                <li>Charged radio</li>
                <li>Flare or other signalling device.</li>
            </ul>
            <p>
                OHS Regulation Part 8: Personal Protective Clothing and Equipment <a href=""https://www.worksafebc.com/en/law-policy/occupational-health-safety/searchable-ohs-regulation/ohs-regulation/part-08-personal-protective-clothing-and-equipment""> WorkSafeBC</a></p>
            <hr>
            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Check First Aid Supplies (wear/use as required)
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Low </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Injuries requiring first aid.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>


            <ul>
                <li>Personal first aid kit MUST contain: 1 pressure dressing, 6 assorted band-aids, 6 antiseptic wipes, 1 wallet-sized instruction card re calling for assistance and reporting injuries.</li>
                <li>Also recommended for field personnel: surgical gloves,butterfly, fingertip & knuckle bandages, pocket mask, rolls of gauze & tape, scissors & tweezers, safety pins, eyepad, sting stop/after bite, ‘space’ blanket, small flashlight,waterproof matches.</li>
                <li>Each vehicle or point of departure/arrival MUST contain a level one first aid kit.</li>
            </ul>
            <hr>
            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Check in and out
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Moderate </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Emergency aid unable to find you</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>


            <ul>
                <li>Check in/out from the shed (block, crew, vehicle) using crew app. Use inReach to check in/out from block and mid-day.</li>
            </ul>
            <hr>
            <h5 class=""text-success"" id=""transportation"">Transportation (Motor Vehicles, Boats)</h5>
            <hr>
            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Check you vehicle
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Low </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Flat tires, accidents</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>


            <ul>
                <li>
                    Ensure that a spare tire, jack & tire iron, fire extinguisher and first aid kit are in the vehicle and in working order.
                </li>
                <li>
                    When changing a tire: Turn on your hazard signal, Wear your PPE (high-vis vest, gloves, hard hat), ensure vehicle is on a flat surface and pulled over to a safe location.
                </li>
                <li>
                    Complete a vehicle and equipment inspection form weekly.
                </li>
                <li>
                    Complete a vehicle repair form if maintenance is required.
                    Follow a regular maintenance program.
                </li>
            </ul>
            <hr>
            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Check communication equipment
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Low </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Inability to contact you.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Check that your radio and inReach are working.
                </li>
                <li>Keep your cell phone on while in your vehicle and in range.</li>
            </ul>
            <hr>
            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Tire changing
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Low </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Struck by, vehicle accident</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>Select an area to change tire.</li>
                <li>
                    Turn on hazard signal, wear PPE, use wheel blocks.  PPE: hard hat, high-vis, safety glasses, gloves, boots must be worn.
                </li>
                <li>
                    Passengers must exit vehicle and stand off the road.
                </li>
                <li>
                    Use a spotter/ traffic controller.
                </li>
                <li>
                    Loosen lug nuts on flat tire, and remove spare tire prior to raising the vehicle.
                </li>
                <li>Clean lug nuts prior to removing them.</li>
                <li>Ensure lug nuts are fully tightened and check after 2km and when returned home.</li>
            </ul>
            <hr>
            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Using tow ropes
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Low </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Struck by</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Ensure no one is between the two vehicles when extracting.
                </li>
                <li>
                    All by-standers must be two tow lengths away from both vehicles.
                </li>
                <li>
                    Ensure no one is on the downside of a leaning vehicle.
                </li>
                <li>Use tow hooks on bottom side of the vehicle.</li>
            </ul>
            <hr>
            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Check your boat
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Low </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Drowning, slips, falls, hypothermia</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Inform others of your destination, return plans, check ins at end of the day. Write down the coordinates of destination.
                </li>
                <li>Never carry more than allowed for boat size.</li>
                <li>
                    Plan for all types of weather, ensure you have appropriate clothing.
                </li>
                <li>
                    Know where your survival kits are and ensure they are fully equipped.
                </li>
                <li>
                    Ensure a pre-departure safety briefing/ orientation is given to all passengers by the boat operator and that the location of safety equipment is known.
                </li>
                <li>Do a pre trip inspection of boat and ensure it is fully operational.</li>
            </ul>
            <hr>
            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Follow safe driving habits
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Accidents causing injury or death.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>Headlights on (not just running lights)</li>
                <li>Seat belts on</li>
                <li>The use of handheld devices is prohibited</li>
                <li>Drive by road conditions, not by the radio.</li>
                <li>Follow posted speed limits (60km or less if not posted)</li>
                <li>Maintain safe distances when following other vehicles.</li>
                <li>Use extreme caution when overtaking vehicles.</li>
                <li>Do not cut corners.</li>
                <li>Pull over and stop for logging trucks and low beds.</li>
                <li>
                    When passing logging trucks, low beds, graders, etc. make sure the Operator is aware of your intentions and signals you verbally or visually to pass; then pass only when visibility permits.
                </li>
                <li>Block wheels before jacking or when parking on any incline.</li>
                <li>Vehicle should be parked in the appropriate gear and with wheels turned so that the vehicle will roll towards the bank.</li>
                <li>
                    Use 4-wheel drive on steep slopes to maintain road integrity for other users (i.e. logging trucks).
                </li>
                <li>
                    Use 4-wheel drive “from the gate” – engage 4WD when leaving pavement/turning on to lesser mainline (i.e.from North Shore to McKay.
                </li>
                <li>
                    Make sure that equipment carried in the cab is stored securely. Dogs are not allowed in the crew cab, they must be secured in a crate in the back of the truck.
                </li>
                <li>
                    Prior to operating a vehicle, ensure that you are mentally alert and physically able to do so – otherwise, have someone else drive.
                </li>
                <li>
                    Always park vehicle facing to home, leaving enough space for another vehicle to pass and turn around safely.
                </li>
                <li>
                    When turning around, it is generally safest to back towards bank.
                </li>
                <li>
                    When turning around or backing up, always use a spotter when you have another person in the vehicle.
                </li>
            </ul>
            <hr>
            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Traveling by boat
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Drowning, slip and falls, hypothermia.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>Certification required for boats under 4 metres long.</li>
                <li>Wear approved floatation equipment.</li>
                <li>If you are uncomforatble traveling by boat when weather conditions or forecasts are unfavorable, you may elect not to go.</li>
                <li>Watch your foot ing on decks, docks, rocks, and logs.</li>
            </ul>
            <hr>
            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Traveling by boat
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Emergencies</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>Pre-trip orientations by boat operator must include location of first aid kit, fire extinguishers, extra life jackets, flares and all other relevant emergencies communication devices or equipment.</li>
            </ul>
            <h5 class=""text-success"" id=""airtransportation"">Air Transportation</h5>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Pre-flight Planning
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span> Air crashes, becoming stranded due to weather.</div>

            <div class=""mt-0""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Know safety procedures & precautions before your flight.
                </li>
                <li>Check weather forecasts for flight area.</li>
                <li>Don't encourage a flight in questionable conditions.</li>
                <li>Use common sense.</li>
                <li>Discuss flight plans and cooperate with the pilot.</li>
                <li>
                    Pre-arrange alternate plans in case pick-up flights have to be cancelled.
                </li>
                <li>If you are uncomfortable travelling by air when weather conditions or forecasts are unfavorable, you may elect not to go.</li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Pre-boarding the aircraft.
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span> Struck by moving blades or flying objects.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>Keep helipads clear of loose objects that can be blown around by prop wash; make sure that hard hat, clothing, bags, etc. are secure when approaching aircraft.</li>
                <li>All personal belongings and other loose objects left at the pad during the workday must be well secured. Place large boulders or heavy wood debris on them in case the helicopter returns to the pad unexpectedly.</li>
                <li>
                    Keep clear of landing areas, shield eyes but keep helicopter in sight at all times.
                </li>
                <li>
                    Approach helicopter only after it has firmly settled, you have made eye contact with the pilot and pilot has signaled you to do so.
                </li>
                <li>
                    On sloping or irregular terrain, approach and depart from side with greatest clearance under rotor. Always remain within pilot's normal field of vision, forward of mid-section of helicopter. Never approach from the rear or from the uphill side. Never go under the tail boom to cross from one side to the other for any reason.
                </li>
                <li>
                    Walk in crouched position when approaching aircraft, as blade tips may reach within 5 feet of the ground.
                </li>
                <li>
                    Estimate weight of crew and equipment and inform pilot prior to loading.
                </li>
                <li>Helicopter safety video is available for new employees.</li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Boarding the aircraft
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span> Fire, struck by flying objects, cuts, chemical burns.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>Embark only with pilots consent.</li>
                <li>
                    Open doors only with pilot's consent; close doors firmly without slamming.
                </li>
                <li>
                    Check with pilot to see if caulk boots may be worn in the aircraft
                </li>
                <li>No smoking.</li>
                <li>Stow axes, power saws, shovels, etc. in separate compartment or securely cover the blades.</li>
                <li>
                    Notify pilot for instructions if you carry bear spray.
                </li>
                <li>Keep loose objects in the cabin to a minimum.</li>
                <li>
                    Load cargo with care; carry fuel in approved containers.
                </li>
                <li>Discuss with pilot any special instructions, personnel, or assistance required before using helicopter sling. Never ride in sling or basket below helicopter.</li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> In flight.
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span> Air crashes.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>Once aboard, immediately hook-up your seat belt and slip on the headphones and microphone.</li>
                <li>
                    The seat belt must be worn at all times when traveling and may be only released when the pilot gives the OK signal after landing.
                </li>
                <li>
                    Familiarize yourself with location of First Aid Kit, life rafts, life jackets, radio and the emergency equipment as soon as boarded.
                </li>
                <li>Never change seats in flight without receiving permission from the Pilot. Never open the doors, release the seat belts, or prepare to disembark until the Pilot gives his permission.</li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span>During an emergency
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span> Air crashes,struck by flying objects, drowning.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>Follow the pilots instructions.</li>
                <li>Don't panic.'</li>
                <li>Do not distract the pilot.</li>
                <li>Remove eye glasses and put into your pocket (you might need them later).</li>
                <li>
                    Over water locate and hold onto the life jacket, remove tie, loosen collar, remove shoes/boots. (Do not inflate life jacket prior to helicopter ditching).
                </li>
                <li>
                    Assume brace position, tighten seatbelt.
                </li>
                <li>With shoulder straps, tighten strap, sit upright, knees together, arms folded across.</li>
                <li>Without shoulder straps, bend forward so chest is on your lap, head on knees, arms folded under thighs.</li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span>Landing
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span> Crash landings, struck by rotors or flying objects.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    The Pilot must make radio contact with all ground crews whenever attempting to land in any work area where Heli Landings are not normally made.
                </li>
                <li>
                    When accessing helicopter pads, Pilots must get clearance from the adjacent faller(s) before landing.
                </li>
                <li>
                    Wait for Pilot’s OK before disembarking helicopter. Leave one at a time (not to affect aircraft’s balance) and keep in visual contact of pilot.
                </li>
                <li>
                    Transfer your weight from the helicopter to the pad slowly and gently. Ensure that all doors are closed, and seat belts are tucked inside.
                </li>
                <li>Care must be taken when walking on the pad stringers especially on steep terrain, where the pads can be quite high off the ground.</li>
            </ul>

            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span>After an emergency landing.
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span> Struck by, strains and sprains, slips and falls, confusion and disorientation.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Wait for instructions to exit, or until rotor stops turning.
                </li>
                <li>
                    Assist others to evacuate well clear of the aircraft.
                </li>
                <li>
                    Remove first aid kit and other emergency equipment after no threat of fire.
                </li>
                <li>
                    Administer first aid if required.
                </li>
                <li>
                    Locate and turn off emergency fuel shut-off switch.
                </li>
                <li>
                    Remove ELT, read instructions and activate.
                </li>
                <li>
                    Set up camp or triage area to be as comfortable as possible.
                </li>
                <li>
                    Make the site as conspicuous as possible from the air.
                </li>
                <li>
                    Stay near the aircraft – don’t leave the site.
                </li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span>Helipad construction.
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Medium </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span> Unstable construction leading to unsafe landing causing injury.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    No helipad construction until approval received from a staff representative.
                </li>
                <li>
                    Ensure site is large enough for safe approaching and landings, with clear approach path.
                </li>
                <li>
                    Avoid skid logs if possible. When skid construction is required ensure, pad is large enough for Heli skids and securely attached with spikes.
                </li>

                <li>
                    Discuss site with pilots.
                </li>
                <li>
                    Keep walking pathways clear and free of obstacles.
                </li>
                <li>
                    Paint stumps and landing zone with high visibility paint.
                </li>
            </ul>
            <hr>

            <h5 class=""text-success"" id=""floatplanes"">Float Planes</h5>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Aircraft ditching underwater egress.
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span> Drowning, hypothermia, confusion, shock, struck by objects.</div>

            <div class=""mt-0""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <p>
                Stay Calm:
            </p>
            <ul>
                <li>Wait for the motion to stop.</li>
                <li>Be prepared for the possiblity of cold shock if the in-rush of water taht floods the cabin is ice cold.</li>
                <li>
                    Don’t release your seat belt and shoulder harness until you are ready to exit. If released prematurely, the in-rush of water may push you around and contribute to disorientation.
                </li>
            </ul>
            <p>
                Open/ Identify Your Exit:
            </p>
            <ul>
                <li>
                    Have a plan or mental roadmap of how you’re going to locate your exit. To find the exit handle, put your hand on your knee, place your knee against the cabin wall, feel your way along until you find something you recognize like the armrest or a door seam, and work up from there to the exit handle.
                </li>
                <li>
                    Be familiar with your exits and door handles and know how to use them beforehand.
                </li>
            </ul>
            <p>
                Grab Hold of a Reference Point:
            </p>
            <ul>
                <li>Grab a reference point that you are familiar with in the direction of your exit. Don’t release your belt without having hold of a reference point.</li>
            </ul>
            <p>
                Release Your Seat-Belt Harness:
            </p>
            <ul>
                <li>Once the exit is open, keep a hold on that reference point, release your belt with the other hand and pull yourself through your exit. Never let go until you are out.</li>
            </ul>
            <p>
                Pull Yourself Out:
            </p>
            <ul>
                <li>Resist the urge to frantically kick as you may become entangled in any loose wires or debris. If you're stuck, don't panic, try backing up a bit and rotating a little before proceeding.</li>
            </ul>
            <p>
                Once You Are Clear of the Aircraft:
            </p>
            <ul>
                <li>
                    Find a way to the surface. If you are able to release air bubbles, even if it's dark, you may be able to sense which way the bubbles are going. If you feel increased pressure on your ears, this may indicate that you're swimming in the wrong direction.
                </li>
                <li>
                    If you're wearing a life vest, inflate it. As you'll be rising rapidly in the water, hold one hand above your head as you surface to make sure you don't come in contact with any wreckage and/or debris.
                </li>
                <li>ALWAYS REMEMBER THAT HELP IS ON THE WAY!</li>
            </ul>
            <hr>

            <h5 class=""text-success"" id=""jobsitesafety"">Job Site Safety</h5>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Working Alone
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Low </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Becoming lost or injured, no communication.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <p>
                DO NOT WORK ALONE IF:
            </p>
            <ul>
                <li>
                    You do not feel comfortable with the situation.
                </li>
                <li>
                    The area is isolated, and you do not have a person who can come to your aid.
                </li>
                <li>
                    You and your contact do not have an agreed upon procedure if you are not contacted at check in time.
                </li>
                <li>
                    You are on medication or have a medical condition that may affect your safety.
                </li>
            </ul>
            <p>
                WHEN WORKING ALONE:
            </p>
            <ul>
                <li>
                    Wear high visibility apparel and make sure you have your whistle.
                </li>
                <li>
                    Have a radio that is fully charged and monitor the check in channel.
                </li>
                <li>
                    Use caution when working in rough terrain.
                </li>
                <li>
                    Make noise to warn potentially dangerous wildlife, hunters or others of your presence.
                </li>
                <li>
                    Agree on a procedure to be implemented if you are not contacted at check-in time. Ensure all involved know exactly what to do.
                </li>
            </ul>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Working around equipment: General
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Medium </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Struck by</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>Check in with the appropriate personnel.</li>
                <li>Make sure operators are aware of your activities and vice versa.</li>
                <li>Wear a Hi Vis vest when working around or passing through an active landing</li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Working around equipment: Yarding and loading.
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Stuck by, slips and falls.</div>

            <div class=""mt-0""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>Use caution when approaching yarding equipment.</li>
                <li>When working around or attempting to walk past an active piece of machinery, make sure the operator is clearly aware of your activities and intentions. Either contact him by radio or make visual and/or verbal contact before making your approach. Do not approach without the Operator’s permission. </li>
                <li>Stay out of the bight / keep away from moving lines.</li>
                <li>Watch out for the log striking objects which may in turn strike you.</li>
                <li>Ensure you know the audible call signals for cable logging if within hazard zone of yarding</li>
                <li>Use extreme caution around log piles – they may shift. </li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Working Around Equipment: Blasting area
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Getting caught in a blast fly rock.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>When working around an active blasting area, check with blasting crew, agree on a plan and contact crew again when leaving the blasting area</li>
                <li>Remember blasting signals – 12 short prior to blast and, 1 long for all clear. </li>
                <li>Beware that fly rock can carry a long distance. Be sure you are not beneath a blast area and stay clear by at least 500 meters</li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Working Around Equipment: Subgrade and ballasting.
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Struck by, slips and falls.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>Let the Operators know that you are working in the area and get confirmation before walking by any equipment</li>
                <li>Let the grade crew know if and when you plan to return to their work site.</li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Working Around Fallers
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Struck by</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    If you are in an area where there is active falling, contact the Bullbucker prior to entering an active falling area and find out when, where, and how many fallers are working.
                </li>
                <li>
                    Make sure you obtain visual clearance and permission from each faller before passing through his work area.
                </li>
                <li>
                    The general rule is not to approach closer than two tree lengths from a faller. This does not apply on a steep side hill where logs can run downhill.
                </li>
                <li>Approach from uphill direction and do not startle the faller.</li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> General Field Duties
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Low </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Struck by, slips, trips and falls.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Don't take unnecessary risks.
                </li>
                <li>
                    Be aware of your footing.
                </li>
                <li>
                    Minimize jumping. If you must jump, look before you leap.
                </li>
                <li>
                    Always know your location and your partner’s.
                </li>
                <li>
                    Walk far enough away from your partner to avoid whiplash from branches &/or loose rock.
                </li>
                <li>Do not exceed a safe walking speed, especially downhill</li>
                <li>
                    When possible, avoid hazards such as rotten logs, rock bluffs, gullies, etc. If necessary, take a longer, safer route.
                </li>
                <li>
                    Be alert for sink holes in limestone areas.
                </li>
                <li>
                    Avoid standing under snags or broken limbs.
                </li>
                <li>
                    Beware of saplings that are bent over in the snow.
                </li>
                <li>
                    Protect your eyes from branches.
                </li>
                <li>Make noise to alert wildlife of your presence.</li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Working with wildlife
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Low </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Being attacked, stung</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Avoid dangerous encounters with wildlife. Recognize the risk and act accordingly.
                </li>
                <li>
                    Make noise while you work.
                </li>
                <li>
                    Stay alert and aware of your surroundings.
                </li>
                <li>
                    Listen for and watch out for in-ground and hanging wasp nests. If you encounter a nest stay away and flag the area around it.
                </li>
                <li>
                    Leave the area if an animal appears bold, or aggressive and inform others in the area.
                </li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Walking rock bluffs or steep grade cuts.
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Medium </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Slips, trips and falls/ sprains and strains/ struck by</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Avoid if possible.
                </li>
                <li>
                    Stay away from edge of break.
                </li>
                <li>
                    Take care to avoid dislodging rocks or debris.
                </li>
                <li>Don’t ascend anything that you can’t safely descend.</li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Walking logs
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Low </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Slips, trips and falls/ sprains and strains</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Stay off steeply inclined logs.
                </li>
                <li>
                    If falling off will result in a serious injury, then find another route.
                </li>
                <li>
                    Use your own judgement -- just because your partner can do it is not a good reason for you to take a risk.
                </li>
                <li>Wait for partner to cross. Watch for loose bark and branch stubs.</li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Working in dangerous tree areas.
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Struck by</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Review all boundaries prior to commencing field activities.
                </li>
                <li>
                    Ensure locations where vehicles are parked or locations where lunch breaks are taken, etc. are free of dangerous trees.
                </li>
                <li>
                    Look up frequently for possible overhead hazards.
                </li>
                <li>
                    Don’t linger around a dangerous tree (and avoid bumping it).
                </li>
                <li>
                    Avoid blazing dangerous snags.
                </li>
                <li>
                    Report any potentially dangerous trees along any built road or active falling boundary.
                </li>
                <li>Restrict work to where required when wind is high.</li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Crossing creeks and streams
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Medium </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Slips and falls, drowning, vehicle breakdowns.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Find a safe crossing or don’t cross. (Do not ford streams if the stream is flowing swiftly and the water is deeper than 0.5 meters).
                </li>
                <li>
                    Consider what you will do if you fall in.
                </li>
                <li>
                    Do not ford streams with a vehicle if the water is higher than the vehicle’s axle.
                </li>
                <li>
                    Avoid walking on logs suspended over creeks where a fall may cause injury.
                </li>
                <li>
                    Keep in mind that water levels may change through the day.
                </li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Brushing and weeding and creek cleaning
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Medium </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Slips and falls, drowning, cuts</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Work with a partner.
                </li>
                <li>
                    Plan out the day so everyone is aware of where their partner is working. Keep a safe distance between yourself and other workers.
                </li>
                <li>
                    Develop a procedure to periodically check on each other throughout the day.
                </li>
                <li>
                    Be extremely cautious to ensure firm footing before cutting.
                </li>
                <li>
                    Watch for hazards on the ground such as rocks, holes, wires, etc.
                </li>
                <li>
                    Use caution when cutting lower branches.
                </li>
                <li>
                    Sheath any manual tools when moving to and from treatment areas.
                </li>
                <li>
                    Assess tree edges or leave trees for potential danger trees. Do not work in an area where you may be struck.
                </li>
                <li>
                    If brushing roadside areas, watch for traffic. Use temporary road signage in high traffic areas. Ensure signage visible to traffic from both directions.
                </li>
                <li>
                    Use appropriate lifting techniques (use your legs, not your back and don’t twist).
                </li>
            </ul>
            <hr>
            <h4 class=""text-success"" id=""section2jsbburningdebrispiles"">SECTION 2: JSB Burning Debris Piles</h4>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Assessing the worksite.
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Worksite hazards</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <p>
                Assess the area by considering the following:
            </p>
            <ul>
                <li>
                    Location of people, structures, power-lines, and other obstacles.
                </li>
                <li>
                    Roads and travel in the area.
                </li>
                <li>Topography and steep ground.</li>
                <li>
                    Primary and secondary escape routes and safety zones.
                </li>
                <li>
                    Wind direction and velocity, such as steady versus gusting and/or changing directions.
                </li>
                <li>Tree species, both live and dead.</li>
                <li>Moisture (rain, snow, or ice).</li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Burning Debris
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Slips and falls, cuts, struck by, </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Work with a partner.
                </li>
                <li>
                    Plan out the day so everyone is aware of where their partner is working. Keep a safe distance between yourself and other workers.
                </li>
                <li>
                    Develop a procedure to periodically check on each other throughout the day.
                </li>
                <li>
                    Be extremely cautious to ensure firm footing before working.
                </li>
                <li>
                    Watch for hazards on the ground such as rocks, holes, wires, etc.
                </li>
                <li>
                    Sheath any manual tools when moving to and from treatment areas.
                </li>
                <li>
                    If working near roadside areas, watch for traffic. Use temporary road signage in high traffic areas. Ensure signage visible to traffic from both directions.
                </li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Burning Debris Piles with Flash 21 Gasoline
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Medium </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Burns, irritation to lungs, eyes, skin.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:Equipment</i></span></div>
            <ul>
                <li>Two 5lb fire extinguishers (ABC) maintained on-site.</li>
                <li> Fire fighting tools on-site</li>
                <li>Spill kit</li>
                <li>Adequate tie straps to secure the mixing barrel and any other fuel codntainers while transporting.</li>
                <li>
                    Ensure containers used to transport Surefire gasoline mix are sealable. No metal handles.
                </li>
                <li>Fuel containers with appropriate WHMIS and product ID labels.</li>
                <li>Plastic bags and small disposable containers int he event piles need to be relit.</li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Burning Debris Piles
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Medium </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Burns, irritation to lungs, eyes, skin.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:Working Conditions</i></span></div>
            <ul>
                <li>
                    This work requires a high level of awareness and attention to detail with respect to worker safety. Workers need to be aware of their personal safety, and the safety of their partners at all times.
                </li>
                <li>
                    Pre-mix Flash 21 and gasoline at the pump as mixture is more stable for transport than gasoline alone. Refer to mixing instructions located in the MSDS section of your safety binder.
                </li>
                <li>
                    Prior to commencement, develop a plan for the work site. Plan the burning in a manner to avoid driving within close vicinity of burning piles with the mixing barrels.
                </li>
                <li>
                    No smoking or use of a cell phone around flammables.
                </li>
                <li>
                    Avoid getting petroleum products on your skin, clothes, or in your eyes.
                </li>
            </ul>

            <p><i>Mixing Flash 21 Mix and Gasoline:</i></p>

            <ul>
                <li>
                    Mix in a well-ventilated area.
                </li>
                <li>
                    When pumping gas into the mixing barrel from a portable metal container/barrel ensure proper grounding.
                </li>
                <li>
                    Mix to the manufacturer’s specifications (not too thin).
                </li>
                <li>
                    If mixture breaks down after storage, remix to ensure correct consistency
                </li>
                <li>
                    Use solvent (diesel) for any clean-up. DO NOT USE GASOLINE!
                </li>
            </ul>
            <p><i>Lighting Burn Piles with Flash 21 Mix:</i></p>
            <ul>
                <li>
                    Know where your partner or crew members are at all times and do not light piles below them.
                </li>
                <li>
                    Light downwind and be aware of topography- fumes from the flash 21 mix travel downhill.
                </li>
                <li>
                    Apply mixture to area with dry fines.
                </li>
                <li>
                    Dip a stick into the flash 21 to use as lighting torch---do not light directly. Stand a safe distance from the piles and throw the torch or use a long stick to light.
                </li>
                <li>If torching is unsuccessful, do not add more flash 21! It may ignite and travel back to the worker. Leave the pile for another day or if absolutely necessary, fill a plastic bag or small container with Surefire and throw it into the pile.</li>
            </ul>
            <hr>
            <h4 class=""text-success"" id=""section3jsbchainsawoperator"">SECTION 3: JSB Chainsaw Operator</h4>
            <p>
                Personal Protective Equipment: WorkSafeBC - <a href=""https://www.worksafebc.com/en/health-safety/tools-machinery-equipment/personal-protective-equipment-ppe"">PPE Requirements</a></p>
            <p>
                Do not accept the responsibility of running a chainsaw without prior training and certification. All chainsaw operators must have OFA Level 1 First Aid.  Operators must demonstrate sawing ability to a qualified supervisor and have regular assessments done (every two weeks).
            </p>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Transporting Chainsaws
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Medium </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Slips, trips, falls, cuts, abrasions</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>Carry the saw by the handle with the bar facing the rear on the downhill side of your body.</li>
                <li>Cover the bar if carrying on your shoulder.Prevent injury from cutters, dogs, and muffler.</li>
                <li>Shut down the saw when carrying farther thantree to tree, or when slippery surfaces or brushcreate additional hazards.</li>
                <li>Activate the chain brake when walking.</li>
                <li>Do not carry saws or fuel (including empty fuelcontainers) in the passenger compartment.</li>
                <li>Do not store fuel and food together.</li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Chainsaw Maintenance and Filing
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Ergonimic injury, fatigue</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <p><strong>Required Chainsaw Features:</strong></p>
            <ul>
                <li>Throttle interlock</li>
                <li>Felling and bucking spikes (dogs) for felling and bucking operations (full set of two).</li>
                <li>Antivibration system</li>
                <li>Chain brake, fully functional</li>
                <li>Proper saw for the job, fully operational (fullwraparound handle bar for felling operations isrequired, three-quarter handlebars are allowedfor bucking and limbing only).</li>
                <li>Proper bar length for the specific work projector activity.</li>
                <li>Full house or safety chain, inspected and filedregularly.</li>
            </ul>
            <p><strong>General Equipment:</strong></p>
            <ul>
                <li>Personal first-aid kit including pressure bandage.</li>
                <li> ABC fire extinguisher</li>
                <li>Chainsaw wrench</li>
                <li>chain file with handle and guard</li>
                <li>
                    Approved safety container for fuel clearly labelled with WHMIS labels and “Mixed Gas” tags.
                </li>
                <li>Chain and bar oil container, clearly marked.</li>
            </ul>
            <p>
                Supervisors will regularly and randomly check the crews chainsaws to ensure proper equipment maintenance.
            </p>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Refueling Chainsaws, Pole Pruners, and Power Brush Cutters.
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Medium </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Spills, fire</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    All employees must be trained in WHMIS.
                </li>
                <li>Never handle hazardous chemicals that do not have an MSDS. An MSDS is required for each chemical used onsite and shall be readily accessible to employees</li>
                <li>
                    A hazardous-chemical inventory shall be maintained and shall be readily accessible to all employees.
                </li>
                <li>
                    Store and handle fuel in well-ventilated areas.
                </li>
                <li>
                    Ensure the area is free from all ignition sources.
                </li>
                <li>
                    Use safety glasses when refuelling; fuel on hands should be washed off promptly.
                </li>
                <li>
                    Fuel mixing – 50:1, Gasoline:Engine oil – use at least mid-grade fuel (not regular - less than 10%Ethanol), only 2-stroke engine oil, never marine oil.
                </li>
                <li>
                    Start saws at least 3m away from refueling.
                </li>
                <li>Be aware of heat shutdown and spark watch criteria in fire season.</li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Basic Chainsaw Operation
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Kickback, bind, cuts</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Do not drop start chainsaws. Start on the ground or between the legs.
                </li>
                <li>
                    Have both hands on the saw at all times when the chain is moving, and ensure continual
                    thumb/finger contact.
                </li>
                <li>Know where the tip of the bar is.</li>
                <li>
                    Anticipate log tensions (binds) and compressions and plan mitigation.
                </li>
                <li>
                    Use wedges and/or the pie cut. Initiate the cut slowly to observe the bind.
                </li>
                <li>
                    Use caution when cutting limbs supporting the log off the ground. Do not saw from the downhill side.
                </li>
                <li>
                    On steep ground, prevent bucked sections from rolling or sliding. Limb from the top of large logs to reduce the chance that the log will roll over on the operator if they cut a supporting limb.
                </li>
                <li>Watch for and reduce tension carefully on saplings and limbs, using a series of small cuts on the tensioned side.</li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Manual Brushing and Weeding with Chainsaws
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Cuts, struck by, kickbacks, severe injuries.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>Place signage near the worksite to ensure other crews, hunters, and ATV users are aware that the crew is working in the area. Ensure all block entrances have signage if there are multiple entrances/2-way traffic.</li>
                <li>
                    Ensure minimum distance of 3 meters or 1.5 tree lengths between workers in the field.
                </li>
                <li>
                    Maintain visual contact with other workers or ensure radio contact with an adequate check-in system.
                </li>
                <li>
                    Have both hands on the saw at all times when the chain is moving, and ensure continual thumb/finger contact.
                </li>
                <li>
                    Ensure you have good footing and balance prior to cutting.
                </li>
                <li>
                    Do not stand directly behind the saw and avoid cutting with the tip of the saw to reduce kickbacks.
                </li>
                <li>
                    Ensure you can see the end of your bar when cutting in dense vegetation – never cut where you can’t see.
                </li>
                <li>
                    Engage the chain brake when moving short distances and be sure the chain has stopped before moving to the next tree.
                </li>
                <li>Shut the saw off when moving farther than from tree to tree, when hazardous conditions exist, slippery surfaces or heavy underbrush), and whenever moving more than 15 m</li>
                <li>
                    Maximum dbh for brushing is 15 cm. Trees larger than this should be girdled or left.
                </li>
                <li>
                    Avoid “stump-jumping” trees close to the 15 cm limit. A single double or triple horizontal cut (kerf face) one-third the diameter of the tree may be used instead of an undercut.
                </li>
                <li>
                    When directional felling is necessary, use a normal face cut (consisting of a horizontal and sloping cut or two sloping cuts).
                </li>
            </ul>
            <p>
                Situations where directional felling should be used include:
            </p>
            <ul>
                <li>A potential barber-chair situation.</li>
                <li>A closed canopy.</li>
                <li>Tree defects</li>
                <li>Side binds</li>
                <li>Porximity to active roads</li>
                <li>Anticipated environmental (felling trees into water bodies) or equipment damage.</li>
            </ul>
            <ul>
                <li>Avoid domino falling.</li>
                <li>
                    Avoid pushing trees. If necessary, only the cutter should push, and only when they can do so safely and after looking up for overhead debris.
                </li>
                <li>
                    Always escape the stump quickly, even when felling small diameter trees.
                </li>
                <li><strong>LOOK UP</strong>for widow makers and other loose debris. Don’t cut   under a hazard. Remove the hazard if it is safe to do so and you are qualified, or leave a no work zone of at least 1.5 tree lengths.
                </li>
                <li>
                    Watch out for spring poles.  Do not cut spring poles if you can avoid doing so. If you must cut a spring pole, make your release cut in the top side of the portion of the spring pole that will fall to the ground. Be careful not to stand in the path of the pole when tension is released.
                </li>
                <li>
                    Watch out for whipping limbs and branches when cutting smaller material. Cut close to the stem. Begin and complete cuts with a sharp chain and high chain speed. Use eye protection.
                </li>
                <li>
                    Small trees can be limbed while they are standing. Limbing the bottom of small trees allows the sawyer to move in closer to the bole when felling trees and will help the sawyer watch the tip of the bar to prevent kickbacks.
                </li>
                <li>
                    When cutting a heavy limb, consider using a small cut opposite the final cut to prevent the material from slabbing or peeling off.
                </li>
                <li>
                    Never cut with the chainsaw above shoulder height. Control is difficult when the saw’s weight is above your shoulders. In addition, a thrown chain could strike you in the face or upper body.
                </li>
                <li>
                    Cut limbs stems flush with the trunk and stumps close to the ground (maximum 15 cm long). Do not leave pointed stems that could cause injury during a fall or cause the sawyer to trip.
                </li>
                <li>
                    Sawing close to the ground increases the chances of kickback and damage to the chain. Watch out for rocks and other debris.
                </li>
                <li>
                    Keep some distance between your legs and the guide bar. Bend down to maintain distance. Cut on one side, then the other to avoid moving the guide bar in front of you.
                </li>
                <li>Remember, when you saw up from the bottom (using the top of the bar) the saw will push back rather than pull away.  This increases the risk of kickback and loss of control. Be aware of signs of fatigue like more frequent kickbacks, bar pinches, and near misses. Take a break when you show signs of fatigue.</li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Brushing, weeding and creek cleaning.
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Cuts, struck by, kickbacks, severe injuries, slips and falls, drowning, overexertion.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Work with a partner.
                </li>
                <li>
                    Plan out the day so everyone is aware of where their partner is working.  Keep a safe distance between yourself and other workers.
                </li>
                <li>
                    Develop a procedure to periodically check on each other throughout the day.
                </li>
                <li>
                    Be extremely cautious to ensure firm footing before cutting.
                </li>
                <li>
                    Watch for hazards on the ground such as rocks, holes, wires, etc.
                </li>
                <li>
                    Use caution when cutting lower branches.
                </li>
                <li>
                    Sheath any manual tools when moving to and from treatment areas.
                </li>
                <li>Assess tree edges or leave trees for potential danger trees.  Do not work in an area where you may be struck.</li>
                <li>If brushing roadside areas, watch for traffic.  Use temporary road signage in high traffic areas. Ensure signage visible to traffic from both directions.</li>
                <li>
                    When you are removing debris, engage the chain brake or turn off the ignition.
                </li>
                <li>
                    Cut pieces small enough so they are easy to lift and handle. Use appropriate lifting techniques (use your legs, not your back and don’t twist).
                </li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Operating Pole Pruners
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Repetitive stress injuries, cuts, struck by, severe injuries.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>Never wear loose clothing,scarves, and tie back long hair.</li>
                <li>
                    Always examine equipment prior to use to ensure it is in good working order.
                </li>
                <li>
                    Repair or replace any broken or defective parts before using.
                </li>
                <li>
                    Maintain a safe distance from other workers.
                </li>
                <li>
                    Have both hands on the saw at all times when the chain is moving. Maintain a firm, wrap around grip on the handles.
                </li>
                <li>
                    Do not stand directly behind the saw and avoid cutting with the tip of the saw to reduce kickbacks.
                </li>
                <li>Keep a sturdy stance and balance before and during pruning.</li>
                <li>Do not over reach.</li>
                <li> Be sure to stand clear of what you are cutting down.</li>
                <li>Test your chain brake before opeation and periodically throughout the day.</li>
                <li>Sharpen and maintain the chain.</li>
                <li>Take periodic breaks to rest hands to help prevent repetitive stress injuries.</li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Power brush saw operation.
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Medium </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Cuts, struck by,slip, trips, falls, fatigue, hearing damage.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Saws to be inspected daily – muffle,
                    controls, blade condition, angle drive,
                    harness.
                </li>
                <li>
                    Starting the saw: Position yourself away from others; position the blade so as not to contact anything; while the saw warms up, do a pre-work stretch.
                </li>
                <li>
                    Watch your footing and travel slowly over uneven ground.
                </li>
                <li>
                    Keep PPE on at all times while saw is running.
                </li>
                <li>
                    Maintain a safe working distance between workers – Workspace should be 2x the height of the vegetation or 10 meters, whichever is greater.
                </li>
                <li>
                    Hold the saw so the blade is parallel to the ground.
                </li>
                <li>
                    Cut with either the left or the right side of the blade.
                </li>
                <li>
                    De-limb bushy trees or shrubs and work your way to the stem.
                </li>
                <li>
                    Clearing saws are not designed to cut trees greater than 4” in diameter.
                </li>
                <li>
                    Use directional falling techniques to fall trees into land that has already been cleared.
                </li>
                <li>
                    Maintenance: Let the saw cool down before attempting any maintenance.
                </li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Hand Girdling
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Low </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Cuts, slip, trip, fall, ergonomic injury.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Always wear cut resistant gloves in addition to standard field work PPE.
                </li>
                <li>Inspect girdling tool before each use to ensure adjustment is functioning, blade is secured and sharp</li>
                <li>Dull blades increase likelihood of cuts resulting from slipping tool, as well as ergonomic injury.</li>
                <li>
                    All repetitive motion has the potential to cause ergonomic injury. Girdling may affect wrists and forearms.
                </li>
                <li>
                    Learn to use both hands to girdle, and switch hands periodically.
                </li>
                <li>Take breaks.</li>
                <li>If you notice any signs of tendonitis, stop using that set of muscles and joints for the day.</li>
            </ul>
            <hr>
            <h4 class=""text-success"" id=""section4jsbchemicalbrusher"">SECTION 4: JSB Chemical Brusher</h4>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Physical activity
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Low </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Injuries, lifting and bending, ergonomic injuries, dehydration</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>All repetitive motion has the potential to cause injury.</li>
                <li>Take breaks and learn to be ambidectrous and switch periodically.</li>
                <li>
                    Be in suitable physical condition at the beginning of the season.
                </li>
                <li>
                    Warm up at the start of each day. Stretch periodically throughout the day, especially the back, shoulders and legs.
                </li>
                <li>
                    Learn to apply appropriate techniques when spraying to reduce the risk of injuries.
                </li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Spraying, mixing,transporting and carrying chemicals.
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Inhalation, ingestion, spills, burns, irriation, explosion, prolonged exposure, severe injuries.</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Refer to MSDS for chemical specific safety precautions.
                </li>
                <li>
                    Locate spill kit and make sure it is complete.
                </li>
                <li>
                    Identify dangerous characteristics of the material prior to use (i.e. corrosive, reactive, flammable, explosive).
                </li>
                <li>
                    Label all containers properly to avoid confusion.
                </li>
                <li>Wear appropriate PPE when handling and spraying chemicals. Eye protection must be worn.</li>
                <li>
                    When spraying, avoid abrupt movements to lessen the possibility of spill.
                </li>
                <li>
                    In the event of a spill, turn off ignition or heat sources and follow Spill SOP.
                </li>
                <li>
                    Mix chemicals with caution and avoid inhalation.
                </li>
                <li>
                    Do not open containers close to the face to avoid inhalation.
                </li>
                <li>
                    Avoid wearing contact lenses in case of eye irritation.
                </li>
                <li>
                    Do not smoke while using chemicals.
                </li>
                <li>
                    Store properly when not in use.
                </li>
                <li>
                    Wash hands before eating, smoking.
                </li>
                <li>
                    Transport with caution when using ATVs. The risk of flipping increases when a large load is attached to the ATV.
                </li>
                <li>
                    Thoroughly wash clothing and body after work to prevent skin irritation.
                </li>
                <li>
                    Seek medical help immediately if injury occurs.
                </li>
                <li>
                    Do not spray near  any water sources or bodies).
                </li>
            </ul>
            <hr>
            <h4 class=""text-success"" id=""section5jsbshedworkers"">SECTION 5: JSB Shed Workers</h4>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Arriving at the shed
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Low </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Vehicles</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>Personal Protective Equipment (PPE) To Be Worn When Required: HiVis and closed toe footwear.</li>
            </ul>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Working around equipment
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Low </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Struck by</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Check in with the appropriate personnel.
                </li>
                <li>
                    Make sure operators are aware of your activities and vice versa (i.e. tractors delivering or picking up boxed trees).
                </li>
                <li>
                    Make eye contact with machine operator when passing.
                </li>
            </ul>
            <hr>
            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Operating a power jack
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Struck by,crash, crushed, severe injuries</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>  Know how to operate your lift truck safely. Become familiar         with the sections of the WCB Regulation that apply to the safe operation and maintenance of your lift truck</li>
                <li>Keep an itemized safety checklist on the safe operation of your machine. Review this safety checklist often so that it becomes a part of your regular work routine</li>
                <li>
                    Consult the manufacturer’s handbook, and follow its specific maintenance instructions.
                </li>
                <li>
                    Inspect the truck thoroughly before starting your shift. Check the battery, brakes, steering, hydraulics, and lifting components.
                </li>
                <li>
                    Have any defect affecting safe operation
                    corrected immediately.
                </li>
                <li>
                    Carry forks at the lowest possible position.
                </li>
                <li>
                    Keep load low at all times when not stacking.
                </li>
                <li>
                    Move only when you are sure the load is stable. Re-stack the load if necessary.
                </li>
                <li>
                    Operate the truck in reverse if the load obstructs
                    your forward view.
                </li>
                <li>
                    Keep the mast tilted back to ensure load stability.
                </li>
                <li>
                    Keep steering wheels aligned with the running lines of the truck when picking up or setting down a load.
                </li>
                <li>
                    Back down all grades when loaded.
                </li>
                <li>
                    Operate at a speed that will permit a safe stop.
                </li>
                <li>
                    Keep to the right when traveling.
                </li>
                <li>
                    Before driving into a parked trailer, make certain that the trailer’s wheels are chocked, the front end is properly supported, and dock plates have stop bolts installed to prevent their being dislodged. Be cautious when entering short trailers. The weight of your forklift may make the trailer unstable and cause the trailer to tip on its end.
                </li>
                <li>Never use a match or open flame to check fuel or battery fluid levels.</li>
                <li>
                    Never operate a truck with faulty warning signals or devices.
                </li>
                <li>
                    Never permit an unauthorized person to operate the truck.
                </li>
                <li>
                    Never stand or pass under an elevated load or permit others to do so.
                </li>
                <li>
                    Never work under a truck unless it is securely blocked.
                </li>
                <li>
                    Never leave the truck unattended unless the equipment has been secured against inadvertent movement. If you are leaving a lift truck unattended, turn off the motor, lower forks to the floor, set the brakes, put the controls in low gear (or the “park” position if it has an automatic transmission), and remove the key. If the truck is parked on an incline, chock or block the wheels.
                </li>
                <li>
                    Never block emergency exits, passageways, or
                    equipment with the truck, and don’t deposit a load
                    that would block access to these.
                </li>
                <li>
                    Never overload the truck, even for short distances.
                </li>
                <li>
                    Never make sudden turns or turns at high speed with a lift truck.
                </li>
                <li>
                    Never indulge in stunt driving or horseplay.
                </li>
                <li>
                    Never elevate workers on forks, pallets, or loads.
                </li>
                <li>Never make turns on sloped surfaces (inclines, declines).</li>
            </ul>
            <hr>
            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Receiving and loading tree boxes
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Medium </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Back strain</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Handle seedlings with care.
                </li>
                <li>
                    Have an approved power pallet jack operator unload pallets. Alternatively a non-power pallet jack can be used by qualified personnel.
                </li>
                <li>
                    Work with someone for spotting and/or unloading pallets.
                </li>
            </ul>
            <hr>
            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Plant Skydd/Bobex application
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Low </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Inhalation</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>Personal Protective Equipment (PPE) To Be Worn When Required: Rubber or impermeable gloves, boots, plastic apron, eye protection.</li>
                <li>
                    Be in suitable physical condition at the beginning of the shift.
                </li>
                <li>
                    Warm-up at the start of each day.  Stretch periodically throughout the day, especially the back, shoulders and hands.
                </li>
                <li>
                    Review the Material Safety Data Sheet (MSDS) for specific safety precautions.
                </li>
                <li>
                    Do not open bags of dried Bobbex close to the face to avoid inhalation.
                </li>
                <li>
                    Store properly when not in use.
                </li>
                <li>
                    Wash work clothes and gloves regularly.
                </li>
                <li>
                    Do not store contaminated clothing with personal or family clothing.
                </li>
                <li>
                    Wear impermeable gloves (rubber, nitrite, or vinyl: may be leather or cloth with disposable impermeable liner or barrier cream.)
                </li>
                <li>
                    Do not leave Plantskydd or Bobbex exposed to elements (i.e. sun, rain, open air).
                </li>
                <li>
                    Never use seedling boxes to store food or clothing.
                </li>
                <li>
                    Do not overload the boxes with seedlings and maintain proper weight distribution.
                </li>
                <li>
                    Do not stack boxed trees more than four boxes high onto pallet.
                </li>
                <li>
                    Do not lift boxed trees above your comfort level.  Handling heavy load can be dangerous. All workers have the right to refuse unsafe work. (BC’s Occupational Health and Safety Regulation does not specify a maximum weight that a person can lift. The Regulation does, however, require employers to perform a risk assessment to determine the risk level associated with a task.)
                </li>
                <li>
                    Do not bend, twist or reach while lifting loaded boxes or trees.
                </li>
                <li>
                    Learn and apply proper techniques when dipping or boxing to reduce the risk of a repetitive motion injury.
                </li>
                <li>
                    Learn to recognize the early signs of a strain or injury: numbness, tingling, swelling, redness, and pain in the wrists, shoulders and back.  Seek First Aid or medical attention.
                </li>
            </ul>
            <hr>
            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Applying Netting
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Low </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Lifting, strain</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Personal Protective Equipment (PPE) To Be Worn When Required: HiVis and Closed toe footwear.
                </li>
                <li>
                    Be in suitable physical condition at the beginning of the shift.
                </li>
                <li>
                    Warm-up at the start of each day.  Stretch periodically throughout the day, especially the back, shoulders and hands.
                </li>
                <li>
                    Do not overload the boxes with seedlings and maintain proper weight distribution.
                </li>
                <li>
                    Do not stack boxed trees more than six boxes high onto pallet.
                </li>
                <li>
                    Do not lift boxed trees above your comfort level.  Handling heavy load can be dangerous. All workers have the right to refuse unsafe work. (BC’s Occupational Health and Safety Regulation does not specify a maximum weight that a person can lift. The Regulation does, however, require employers to perform a risk assessment to determine the risk level associated with a task.)
                </li>
                <li>
                    Do not bend, twist or reach while lifting loaded boxes or trees.
                </li>
                <li>
                    Adjust table height as to not be hunched over while working.
                </li>
                <li>
                    Learn to recognize the early signs of a strain or injury: numbness, tingling, swelling, redness, and pain in the wrists, shoulders and back.  Seek First Aid or medical attention.
                </li>
                <li>
                    Leave adequate space to staple seedling netting while rolled.
                </li>
            </ul>
            <hr>
            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Cone Packaging
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> Low </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span>Lifting, strain</div>

            <div class=""mt-1""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Check for wast nests and animals within the cone storage area.
                </li>
                <li>Separate cone columns into manageable amounts for moving to process are</li>
                <li>
                    When stacking processed cones always group the same type of cones together on pallets with a 4 wide base and then alternating 3 stacks no m0re than 8 high.
                </li>
            </ul>
            <hr>

            <h5 class=""text-success"" id=""generalprocedures"">General Procedures</h5>
            <hr>
            <p>
            <ul>
                <li>
                    Store, transfer and utilize petroleum products and hazardous materials in designated areas only.
                </li>
                <li>
                    Fuel storage and fuel handling (including equipment maintenance/ servicing) must take place at least 30 m away from any stream, lake or wetland (this includes storage/ parking of equipment and trucks with tidy tanks), unless approved by the Ridgeview Forest Lands Representative.
                </li>
                <li>
                    Supervisors must ensure crews have appropriate education and training prior to working with petroleum products or other hazardous materials.
                </li>
                <li>
                    All hazardous material containers and storage areas at the work site must be labelled/identified properly and have the appropriate safety data sheets (SDS) readily available.
                </li>
                <li>
                    Persons transporting Petroleum Products or other Hazardous Materials in quantities over the minimum levels must have a valid Transportation of Dangerous Goods (TDG) certificate on their persons and have WHMIS training (refer to applicable Fuel Handling Tables below).
                </li>
                <li>
                    Replace any leaking fuel or oil jugs, or out of date.(5 years)
                </li>
                <li>During inspections of petroleum tanks, be aware that entering a tank may require personnel to take precautions specified for Confined Spaces under the Occupational Health and Safety Regulation; refer to applicable JSBs for safety procedures before entering a confined space.</li>
            </ul>
            </p>
            <hr>
            <h5 class=""text-success"" id=""equipmentmaintenanceandservicing"">Equipment Maintenance and Servicing</h5>
            <hr>
            <p>
            <ul>
                <li>
                    Inspect equipment for signs of excessive wear or leaks, as part of a daily maintenance routine. Repair all damage as soon as possible.
                </li>
                <li>
                    Maintain equipment to a standard such that it does not leak any more than the normal operation of a well-maintained machine.
                </li>
                <li>
                    Ensure measures to contain and capture fluids are in place (e.g., pads, drip pans).
                </li>
                <li>
                    Do not wash or service equipment near streams, lakes or wetlands. Use designated truck wash stations that have water and sediment management plans in place.
                </li>
                <li>
                    All tanks and equipment taken out of use and being stored in the yards are to be drained.
                </li>
                <li>
                    Take appropriate measures to prevent fire when cutting, grinding or welding (in some cases a Hot Work Permit may be required). Be aware of the current forest fire danger rating during fire season.
                </li>
                <li>Equipment maintenance, repairs and replacements should be documented in diaries, logbooks or checklists.</li>
            </ul>
            </p>
            <h5 class=""text-success"" id=""oilwaterseparators"">Oil/ Water Separators</h5>
            <hr>
            <p>
            <ul>
                <li>
                    Oil/ water separators may be homemade or prefabricated.
                </li>
                <li>
                    Oil/ water separators should be installed near fuelling facilities, tank farms, shops, equipment wash areas, etc. where there is potential for petroleum product run-off to contaminate the environment.
                </li>
                <li>
                    Ensure that boom boat bilge water and water collected in sumps from equipment washing areas, pits and containment areas are processed through an oil/ water separator before discharging water to the waste water system or adjacent water body.
                </li>
                <li>
                    Oil/ water separators must be regularly maintained to ensure proper function and to prevent release of petroleum product residuals.
                </li>
                <li>
                    If the oil/water separator is pumped out for servicing, it must be refilled with clean water prior to being returned to service.
                </li>
                <li>
                    Clean separators on a regular basis.
                </li>
                <li>Inspect oil/ water separators on a regular basis (monthly is recommended) or after processing any spill greater than 4 L. Inspections must be documented using the Facility Inspection Checklist (TMS Forms & Checklists). Note that for facilities that store more than 100,000 L of fuel on site, oil/ water separators must be inspected weekly.</li>
            </ul>
            </p>
            <h5 class=""text-success"" id=""wastemanagement"">Oil/ Waste Management</h5>
            <hr>
            <p>
            <ul>
                <li>
                    Keep your work area litter free.
                </li>
                <li>
                    Return all wastes (e.g., litter, oil jugs, filters, cable, used spill pads etc.) to the shop for proper disposal or recycling.
                </li>
                <li>
                    Ensure waste storage areas are organized, contain collision protection, restricted access where required, and appropriate signage.
                </li>
                <li>
                    Oil contaminated materials are considered hazardous waste if the concentration of oil and grease is confirmed by laboratory analysis to be greater than 3%, by weight. It is likely more cost-effective to consider all oil-contaminated materials as hazardous waste, rather than complete lab analysis. Due to costs and administrative requirements, consider disposing of contaminated soils with an approved waste management provider, prior to establishing a biocell.
                </li>
                <li>
                    It is recommended that written records be maintained for all hazardous waste material. leaving
                    an operation or facility, including used petroleum products.
                </li>
                <li>
                    The following documentation is required when shipping wastes and hazardous substances (Bills of Lading and Waste Manifests must be retained on file for two years):
                </li>
            </ul>
            <ol>

                <li>
                    When shipping WHMIS related goods, a declaration must be made using a Bill of
                    Lading or Waste Manifest.
                </li>
                <li>
                    When shipping dangerous goods, a Shipping Document is generally required for
                    quantities over 500 L/ kg (except for class 3 products, the limit is 2,000 L/ kg).
                </li>
                <li>
                    When shipping dangerous goods, a Shipping Document is generally required for
                    quantities over 500 L/ kg (except for class 3 products, the limit is 2,000 L/ kg).
                </li>
            </ol>
            </p>
            <h5 class=""text-success"" id=""wastemanifestrequirements"">Waste Manifest Requirements</h5>
            <hr>
            <table class=""table table-bordered table-success"">
                <thead>
                    <tr>
                        <th>Hazardous Waste Type</th>
                        <th>Quantity requiring Waste Manifests</th>
                        <th>Waste Generator Number Required</th>
                    </tr>
                </thead>
                <tbody>
                    <tr>
                        <td>Aerosol Cans</td>
                        <td>5 L/kg</td>
                        <td>500 L/kg (class 2.1)</td>
                    </tr>
                    <tr>
                        <td>Antifreeze</td>
                        <td>5 L/kg</td>
                        <td>500 L/kg (class 3)</td>
                    </tr>
                    <tr>
                        <td>Waste Batteries</td>
                        <td>1000 L/kg</td>
                        <td>2000 L/kg</td>
                    </tr>
                    <tr>
                        <td>Herbicides/Pesticides</td>
                        <td>5 L/kg</td>
                        <td>Containers 500 L/kg Product 100 L/kg</td>
                    </tr>
                    <tr>
                        <td>Paint</td>
                        <td>210 L/kg</td>
                        <td>500 L/kg (leachable toxic waste)</td>
                    </tr>
                    <tr>
                        <td>Solvents</td>
                        <td>5 L/kg</td>
                        <td>500 L/kg (leachable toxic waste)</td>
                    </tr>
                    <tr>
                        <td>Waste Oil</td>
                        <td>210 L/kg</td>
                        <td>5000 L/kg</td>
                    </tr>
                    <tr>
                        <td>Solid or liquid hazardous waste (eg., contaaminated soil, oil rags, oil filters)</td>
                        <td>5 L/kg</td>
                        <td>500 L/kg (leachable toxic waste).</td>
                    </tr>
                </tbody>
            </table>
            <h5 class=""text-success"" id=""fueltransferprocedures"">Fuel Transfer Procedures</h5>
            <hr>
            <p>
            <ol>
                <li>
                    Transfer fuel in designated areas only. Do not transfer fuel within 30 m of a stream, lake or wetland.
                </li>
                <li>
                    Prior to Fuel Transfer, ensure:
                </li>
                <ul class=""list-unstyled nested-dash-points"">
                    <li>
                        - Emergency equipment is adequate and readily available (Spill Response Equipment, Spill Plan, Fire Extinguishers, etc.).
                    </li>
                    <li>
                        - All fuel transfer equipment components (i.e., tanks, lines, valves, hoses, etc.) are in good working order. Check for signs of possible leakage.
                    </li>
                    <li>
                        - The tank truck, heavy equipment, barge or boat is secured (i.e., cleats or bollards).
                    </li>
                    <li>
                        - Shut off all engines when fuelling and greasing (unless otherwise specified for the equipment requirements).
                    </li>
                    <li>
                        - Always ground tanker truck (i.e., to the ground) and bond to equipment receiving fuel (e.g., touch nozzle to metal on equipment).
                    </li>
                    <li>
                        - All possible sources of ignition are eliminated, including cell phones and sources of static electricity. No smoking!
                    </li>
                    <li>
                        - Sufficient space is available in tank to accept the intended volume.
                    </li>
                </ul>
                <li>
                    Monitor the fuel transfer continuously, do not leave unattended.
                </li>
                <li>
                    Conduct fuel transfers such that spills are avoided or minimized.
                </li>
                <li>After completion of fuel transfe</li>
                <ul>
                    <li>
                        - Ensure all valves are closed and hoses disconnected, as required.
                    </li>
                    <li>
                        − Examine fuelling areas for signs of spilled fuel or fuel seepage
                        (including water surface where applicable).
                    </li>
                </ul>
                <li>
                    Report all spills to the supervisor immediately.
                </li>
                <li>
                    Clean up drips and spills according to the Emergency Preparedness and Response Procedures - Spills. Dispose of soiled cleanup materials in the approved manner.
                </li>
                <li>
                    Secure equipment, containers, tanks, nozzles, valves, etc. when not in use.
                </li>
                <li>Lock up fuelling facilities as required.</li>

            </ol>
            </p>
            <h5 class=""text-success"" id=""workingwithchemicals"">Working With Chemicals</h5>
            <hr>

            <div class=""mt-1""><span class=""text-secondary""><i>Activity:</i></span> Spraying, mixing, transporting and carrying chemicals
            </div>

            <div class=""mt-1""><span class=""text-secondary""><i>Risk Level:</i></span> High </div>
            <div class=""mt-1""><span class=""text-secondary""><i>Potential Hazards:</i></span> Inhalation, ingestion, spills, burns, irriatation, expolsion, prolonged exposure severe injuries.</div>

            <div class=""mt-0""><span class=""text-secondary""><i>Safety Measures:</i></span></div>
            <ul>
                <li>
                    Refer to MSDS for chemical specific safety precautions.
                </li>
                <li>
                    Locate spill kit and make sure it is complete.
                </li>
                <li>
                    Identify dangerous characteristics of the material prior to use (i.e. corrosive, reactive, flammable, explosive).
                </li>
                <li>
                    Label all containers properly to avoid confusion.
                </li>
                <li>
                    Wear appropriate PPE when handling and spraying chemicals. Eye protection must be worn at all times.
                </li>
                <li>
                    When spraying, avoid abrupt movements to lessen the possibility of spill.
                </li>
                <li>
                    In the event of a spill, turn off ignition or heat sources and follow Spill SOP.
                </li>
                <li>
                    Mix chemicals with caution and avoid inhalation.
                </li>
                <li>
                    Do not open containers close to the face to avoid inhalation.
                </li>
                <li>
                    Avoid wearing contact lenses in case of eye irritation.
                </li>
                <li>
                    Do not smoke while using chemicals.
                </li>
                <li>
                    Store properly when not in use.
                </li>
                <li>
                    Wash hands before eating, smoking.
                </li>
                <li>
                    Transport with caution when using ATVs. The risk of flipping increases when a large load is attached to the ATV.
                </li>
                <li>
                    Thoroughly wash clothing and body after work to prevent skin irritation.
                </li>
                <li>
                    Seek medical help immediately if injury occurs.
                </li>
                <li>
                    Do not spray, mix or fill near (less than 15 metres) any water sources or bodies).
                </li>
            </ul>
            <p><strong>EXAMPLE FOR GLYPHOSATE</strong></p>
            <p><i>First Aid Measures:</i></p>
            <ul>
                <li><strong>First Aid Facilities:</strong> Ensure an eye bath and safety shower available and ready for use. If not, ensure a local water source or container of clean water is at hand for emergencies </li>
                <li><strong>If in eyes:</strong>Hold eye open and rinse slowly and gently with water 15 – 20 minutes. Remove contact lenses, if present, after the first 5 minutes, then continue rinsing eye. Call a poison control center or doctor for treatment advice. </li>
                <li><strong>Swallowed:</strong>Call a poison control center or doctor immediately for treatment advice. Have a person sip a glass of water if able to swallow. Do not induce vomiting unless told to do so by the poison control center or doctor. Do not give anything by mouth to an unconscious person.</li>
                <li><strong>Skin or Clothing</strong> Take off contaminated clothing. Rinse skin immediately with plenty of water for 15 – 20 minutes. Call a poison control center or doctor for treatment advice</li>
                <li><strong>Inhaled</strong> Move person to fresh air. If person, call 911 or an ambulance, then give artificial respiration, preferably mouth to mouth, if possible. Call a poison control center or doctor for further treatment advice</li>
            </ul>
            <p><i>Fire Fighting Measures:</i></p>
            <p>
                General Information: As in any fire, wear full protective
                gear. Extinguishing Media: Use agent most appropriate
                to extinguish fire.
            </p>
            <p><i>Accidental Release Measures:</i></p>
            <p>
                General Information: Use proper personal protective equipment as indicated in Section 8. Spills/Leaks: Vacuum or sweep up material and place into a suitable disposal container.
            </p>
            <p><i>Handling and Storage:</i></p>
            <p>
                Handling: Avoid breathing dust, vapor, mist, or gas. Avoid contact with skin and eyes. Storage: Store in a cool, dry place. Do not store in direct sunlight. Store in a tightly closed container.
            </p>
            <p><i>Exposure Controls, Personal Protection:</i></p>
            <p><strong>Exposure Standards: </strong>
                TLV: 10 mg/m3.
                (Threshold limit value: level of chemical that workers can have prolonged exposure to (over a lifetime) without adverse health effects)
            </p>
            <p><strong>Engineering Controls: </strong>
                Ensure adequate ventilation to keep airborne concentrations below exposure standard.
            </p>
            <p><strong>Personal Protection: </strong>
                Wear long plastic gloves, protective glasses, and regular work protective
                clothing. Respiratory protection required - use appropriate NIOSH/MSHA
                approved respirator. Adapted from MEY Corporation 2011.
            </p>
            <hr>
            <h5 class=""text-success"" id=""vehicles"">Vehicles</h5>
            <hr>
            <p><strong>Working Around Vehicles</strong></p>
            <p>
                Moving vehicles are a potential source of serious harm to people. Incidents associated with moving vehicles and equipment can cause costly damage. All workers are required by law to identify potential hazards in their work environment, and to minimize the potential for harm by using controls that will reduce risk.
                Hazard identification, risk assessment, and risk control are dynamic processes. The level of risk to which workers are exposed is constantly changing.
                For example
            </p>
            <ul>
                <li>
                    New drivers and workers have different levels of knowledge or experience.
                </li>
                <li>Personnel from different companies may use different work procedures.</li>
                <li>
                    Toward the end of a workday, attention and awareness levels may wane.
                </li>
                <li>
                    As work sites change, so may congestion points or traffic management plans.
                </li>
                <li>
                    Some people may be unaware of the risk of serious injury from being struck by a vehicle.
                </li>
                <li>
                    An unforeseen or unplanned event may occur.
                </li>
                <li>
                    Vehicles may develop faults.
                </li>
            </ul>
            <p>
                Co-operation and clear, consistent communication between drivers and guides can minimize the potential for harm or damage.
            </p>
            <p><strong>Responsibilities:</strong></p>
            <p>
                The driver is ultimately responsible for the safe operation and movement of the vehcle.
            </p>
            <ul>
                <li>
                    Whenever possible, the vehicle shall be positioned to minimize movement in reverse.
                </li>
                <li>
                    Extreme caution shall be exercised when moving a vehicle. Whenever possible, a guide should assist the driver.
                </li>
                <li>
                    The driver takes direction and guidance from the guide.
                </li>
                <li>
                    The guide must always be fully visible to the driver. If the guide is not fully visible, the driver must stop.
                </li>
                <li>
                    Guides shall wear high-visibility clothing (e.g., reflective striping). See CAN/CSA Z96 High Visibility Safety Apparel Standard.
                </li>
                <li>
                    Drivers shall not permit anyone to ride on the running boards, fenders, or any other part of the vehicle except on the seats provided with a seatbelt.
                </li>
                <li>
                    No one should cross or step behind a vehicle when the backup warning device is
                    activated.
                </li>
            </ul>
            <p><strong>On the Job Hazard Ientification, Risk Assessment, and Control </strong></p>
            <p>
                Before moving a vehicle:
            </p>
            <ul>
                <li>
                    Plan a path that minimizes the need to drive in reverse.
                </li>
                <li>
                    Conduct a visual inspection of the desired path.
                </li>
                <li>
                    Identify potential hazards in the path of the vehicle, such as overhead lines, ruts, wellhead, or personnel.
                </li>
                <li>
                    Once you identify the hazards, assess the risk of harm and implement control
                    measures.
                </li>
            </ul>
            <p><strong>General Guidelines</strong></p>
            <p>
                When backing up drivers should do the following:
            </p>
            <ul>
                <li>
                    Use a guide whenever possible.
                </li>
                <li>
                    Stop backing up immediately under any of these conditions:
                </li>
                <ol>
                    <li>
                        - The guide is not fully visible.
                    </li>
                    <li>
                        - Visual contact with other workers is lost.
                    </li>
                    <li>
                        An emergency stop signal is received from anyone in the area.
                    </li>
                </ol>
                <li>
                    Resume backing up only after visual contact with the guide or workers on foot is restored and acknowledged.
                </li>
                <li>
                    Sound the horn before starting to move the vehicle.
                </li>
                <li>
                    Stop all vehicle movement while the guide is repositioning.
                </li>
            </ul>
            <p><strong>Guides should do the following:</strong></p>
            <ul>
                <li>
                    Remain visible to the driver.
                </li>
                <li>
                    Wear high-visibility clothing. See CAN/CSA Z96 High Visibility Safety Apparel Standard.
                </li>
                <li>
                    Establish and maintain eye contact with the driver.
                </li>
                <li>
                    Position yourself to maintain as clear a view as possible of the intended path of the vehicle.
                </li>
                <li>
                    Stay clear of the path of the vehicle.
                </li>
                <li>
                    Never stand behind a reversing vehicle.
                </li>
                <li>
                    Avoid walking backward.
                </li>
                <li>Use standard hand signals to communicate with the driver.</li>
                <li>
                    Be sure that no one is riding on the outside of the vehicle before signalling to the driver to begin moving.
                </li>
                <li>
                    Immediately signal to the driver to stop if any person or object enters the vehicles intended path.
                </li>
                <li>
                    Signal to the driver to stop if you must change position. Reposition, and when ready, signal to the driver to continue.
                </li>
                <li>
                    Use distinct and deliberate body movements.
                </li>
                <li>
                    Be aware of blind spots.
                </li>
                <li>
                    Protect yourself, and be aware of crush points.
                </li>
            </ul>
            <p><strong>Other workers should do the following:</strong></p>
            <ul>
                <li>
                    Remember that large vehicles have significant blind spots.
                </li>
                <li>
                    Remain clear of the vehicle unless acting as a guide.
                </li>
                <li>
                    Make eye contact with the driver to ensure he or she knows that you are there.
                </li>
                <li>
                    Never cross or step behind the vehicle when it is backing up or when its backup signals are on.
                </li>
            </ul>
            <p><strong>Signals</strong></p>
            <p>
                When it’s necessary to move a vehicle, everyone must understand exactly what is going to be done. This will help preserve the safety of everyone involved in the operation. There should be no confusion about the hand signals to be used
            </p>
            <p>
                Make sure that all workers involved understand who is directing the move and the procedures to be followed. Review all the hazards associated with the move and the control measures being used to minimize or eliminate the risk of potential harm.
            </p>
            <p>
                Designate one guide, so there is no confusion in the signalling procedures.
            </p>
        </div>
        <div class=""col-4"">
            <div class=""scrollable-container"">
                <div class=""sticky-top toc"">
                    <nav id=""navbar"" class=""h-100 flex-column align-items-stretch pe-4 border-end overflow-auto"">
                        <ul class=""nav nav-pills flex-column"">
                            <li class=""nav-item"">
                                <a class=""nav-link"" onclick=""document.getElementById('section1jsb-general').scrollIntoView({behavior:'smooth', block:'start'})"">SECTION 1: JSB-General</a></li>
                             <li class=""nav-item"">
                                <a class=""nav-link"" onclick=""document.getElementById('preparationforfieldvisits').scrollIntoView({behavior:'smooth', block:'start'})"">Preparation for Field Visits</a></li>
        <li class=""nav-item"">
            <a class=""nav-link"" onclick=""document.getElementById('transportation').scrollIntoView({behavior:'smooth', block:'start'})"">Transportation (Motor Vehicles, Boats)</a></li>
        <li class=""nav-item""><a class=""nav-link"" onclick=""document.getElementById('airtransportation').scrollIntoView({behavior:'smooth', block:'start'})"">Air Transportation</a></li>
        <li class=""nav-item""><a class=""nav-link"" onclick=""document.getElementById('floatplanes').scrollIntoView({behavior:'smooth', block:'start'})"">Float Planes</a></li>
        <li class=""nav-item""><a class=""nav-link"" onclick=""document.getElementById('jobsitesafety').scrollIntoView({behavior:'smooth', block:'start'})"">Job Site Safety</a></li>
        <li class=""nav-item""><a class=""nav-link"" onclick=""document.getElementById('section2jsbburningdebrispiles').scrollIntoView({behavior:'smooth', block:'start'})"">SECTION 2: JSB Burning Debris Piles</a></li>
        <li class=""nav-item""><a class=""nav-link"" onclick=""document.getElementById('section3jsbchainsawoperator').scrollIntoView({behavior:'smooth', block:'start'})"">SECTION 3: JSB Chainsaw Operator</a></li>
        <li class=""nav-item""><a class=""nav-link"" onclick=""document.getElementById('section4jsbchemicalbrusher').scrollIntoView({behavior:'smooth', block:'start'})"">SECTION 4: JSB Chemical Brusher</a></li>
        <li class=""nav-item""><a class=""nav-link"" onclick=""document.getElementById('section5jsbshedworkers').scrollIntoView({behavior:'smooth', block:'start'})"">SECTION 5: JSB Shed Workers</a></li>
        <li class=""nav-item""><a class=""nav-link"" onclick=""document.getElementById('generalprocedures').scrollIntoView({behavior:'smooth', block:'start'})"">General Procedures</a></li>
        <li class=""nav-item""><a class=""nav-link"" onclick=""document.getElementById('equipmentmaintenanceandservicing').scrollIntoView({behavior:'smooth', block:'start'})"">Equipment Maintenance and Servicing</a></li>
        <li class=""nav-item""><a class=""nav-link"" onclick=""document.getElementById('oilwaterseparators').scrollIntoView({behavior:'smooth', block:'start'})"">Oil/Water Separators</a></li>
        <li class=""nav-item""><a class=""nav-link"" onclick=""document.getElementById('wastemanagement').scrollIntoView({behavior:'smooth', block:'start'})"">Waste Management</a></li>   
           <li class=""nav-item""><a class=""nav-link"" onclick=""document.getElementById('wastemanifestrequirements').scrollIntoView({behavior:'smooth', block:'start'})"">Waste Manifest Requirements</a></li> 
           <li class=""nav-item""><a class=""nav-link"" onclick=""document.getElementById('fueltransferprocedures').scrollIntoView({behavior:'smooth', block:'start'})"">Fuel Transfer Procedures</a></li>
            <li class=""nav-item""><a class=""nav-link"" onclick=""document.getElementById('workingwithchemicals').scrollIntoView({behavior:'smooth', block:'start'})"">Working With Chemicals</a></li>
           <li class=""nav-item""><a class=""nav-link"" onclick=""document.getElementById('vehicles').scrollIntoView({behavior:'smooth', block:'start'})"">Vehicles</a></li></ul>
                    </nav>
                </div>
            </div>
        </div>
        </div>
    </div>
</body>";

        /// <summary>
        /// The framework calls this override each time the component renders. It reads no state and
        /// takes no input, so a re-render writes the same two frames, and the diff against the
        /// previous render finds nothing to change in the DOM.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence number 0 marks this call site. Sequence numbers must be constant literals
            // that increase through the method, because the diff uses them to pair frames across
            // renders. Replacing them with computed values would stop frames from matching
            // reliably. Emitting the style first puts the rule in the DOM before the content that
            // uses it.
            builder.AddMarkupContent(0, HeadMarkup);
            // Sequence 1 adds the full body as one opaque markup frame. The framework hands it to
            // the browser to parse and does not model its elements individually. For that reason
            // no C# event handler can be attached to anything inside it, and the table-of-contents
            // clicks work only through the inline onclick attributes in the string.
            builder.AddMarkupContent(1, BodyMarkup);
        }
    }
}
