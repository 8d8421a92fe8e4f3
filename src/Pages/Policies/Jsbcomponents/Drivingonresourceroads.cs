/*
 * Renders the resource-road driving section as fixed HTML: a heading, then three captioned bullet
 * lists for safe practices, radio use and parking, ending with two horizontal rules. The component
 * has no fields, parameters or lifecycle methods, so every render emits identical output.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JalvoDor.Pages.Policies.Jsbcomponents
{
    /// <summary>
    /// Holds no state, so any number of instances render the same content.
    /// </summary>
    public class Drivingonresourceroads : ComponentBase
    {
        /// <summary>
        /// Each call adds seven static markup frames numbered 0 to 6. Because their content never
        /// changes, re-renders produce no DOM updates.
        /// </summary>
        protected override void BuildRenderTree (RenderTreeBuilder __builder)
        {
// The id on the heading lets an in-page link with that fragment scroll to this section.
__builder.AddMarkupContent(0, "<h4 class=\"text-success\" id=\"section11drivingonresourceroads\"><strong>SECTION 11: Driving on Resource Roads</strong></h4>\r\n<hr>\r\n");
__builder.AddMarkupContent(1, "<p><strong>SAFE PRACTICES:</strong></p>\r\n");
// AddMarkupContent passes this string through as raw HTML, so the list tags and entities are
// interpreted by the browser rather than shown as text.
__builder.AddMarkupContent(2, @"<ul><li>
        Conduct a “pre-trip” vehicle check. Use a Vehicle Log to record pre-trip safety inspection.
    </li>
    <li>
        Report deficiencies and do not use if equipment is in unsafe condition.
    </li>
    <li>As the driver you are responsible for your passengers. Ensure that you and all your passengers are wearing seatbelts. No seatbelt – no driving</li>
    <li>
        No handheld cell phone use – get a passenger to make and receive your calls, use a Bluetooth device or let it go to message.
    </li>
    <li>
        Drive defensively.
    </li>
    <li>
        Do not exceed 60kph or  posted speed limits on resource roads.
    </li>
    <li>
        Drive to the road conditions. Lower speed as required. Consider: visibility, narrow roads, adverse grades, slippery road conditions, and other users.
    </li>
    <li>
        Use vehicle for intended use only (purpose and weight limitations).
    </li>
    <li>
        Drive with vehicle lights on at all times.
    </li>
    <li>
        Stay on your side of the road.
    </li>
    <li>
        Secure all heavy or sharp objects in the cab of the vehicle.
    </li>
    <li>
        Respect that loaded logging trucks have the right of way on single lane roads.
    </li>
    <li>
        Do not tailgate.
    </li>
    <li>
        Pass trucks or equipment only after you receive a clearly visible and/or audible signal from the operator.
    </li>
    <li>
        Switch drivers if you are becoming drowsy.
    </li>
    <li>
        Never chase a runaway vehicle.
    </li></ul>
");
__builder.AddMarkupContent(3, "<p><strong>RADIO USE:</strong></p>\r\n");
__builder.AddMarkupContent(4, @"<ul><li>
        Before starting on road with posted radio channel do a radio check to ensure correct frequency.
    </li>
    <li>
        Do not drive by the radio. Expect oncoming traffic on all corners.
    </li>
    <li>
        Call your position according to the local radio protocol and signage. Call “up” or “down”.
    </li>
    <li>
        Notify other radio equipped vehicles of oncoming non-radio equipped traffic.
    </li>
    <li>
        Do not use road radio channels for conversations, use only for road traffic protocols.
    </li>
    <li>Pull over and safely park when talking on the radio phone for an extended period of time.Remember – intense conversations are highly distracting.</li></ul>
");
__builder.AddMarkupContent(5, "<p><strong>PARKING:</strong></p>\r\n");
// The two rules at the end of this block close the section visually after the parking list.
__builder.AddMarkupContent(6, @"<ul><li>
        Park clear of traffic, away from active areas in pullouts or extra wide straight sections of road.
    </li>
    <li>
        If radio calling notify traffic that you are clear at <strong>X</strong> km.
    </li>
    <li>
        Park facing the direction of exit with access for service/towing activities.
    </li>
    <li>
        Ensure the parking brake is on and the transmission is in 1st gear or park before exiting vehicle.
    </li>
    <li>
        On steep grades, use wheel chocks and always turn the wheels towards the nearest ditch.
    </li>
    <li>
        Never park on a curve especially on the outside curve of a road.
    </li>
    <li>
        When turning around, back into the cut bank of the road and not towards the outside bank.
    </li>
    <li>Use flares/safety triangles/4 way flashers where required.</li></ul>
<hr>
<hr>");
        }
    }
}
