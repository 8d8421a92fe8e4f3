/*
 * Renders the job safety page as a row with two columns: a wide one holding a heading, an optional
 * back arrow, introductory text, eleven section components and two images, and beside it a sticky
 * table of contents. Initialization records the route in the injected PageHistoryState, and
 * RenderBackLink draws the arrow only when that service reports a page to go back to. The table of
 * contents is plain HTML whose buttons use inline script to scroll to element ids. It therefore
 * depends on elements with those ids existing somewhere in the page, not on any C# reference.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;
using JalvoDor.Pages.Policies.Jsbcomponents;

namespace JalvoDor.Pages.Policies
{
    /// <summary>
    /// Page showing the Job Safety Breakdown.
    /// </summary>
    [Route("/policies/JSB")]
    public class JSB : ComponentBase
    {
        [Inject]
        private PageHistoryState PageHistoryStates { get; set; }

        /// <summary>
        /// Nothing here is awaited, so this runs to completion before the first render, and the
        /// back link check already sees this page in the history. The hard-coded route must stay
        /// equal to the Route attribute.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            PageHistoryStates.AddPageToHistory("/policies/JSB");
        }

        /// <summary>
        /// Sequence numbers are fixed literals that rise through the method, with 8 to 10 left to
        /// RenderBackLink so later frames keep their numbers whether or not the link renders.
        /// Components take a number just as elements do. Computing the numbers at runtime would
        /// defeat the diff's frame matching.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Page frame
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row justify-content-between");
            builder.OpenElement(4, "div");
            // This column takes half the grid on large screens and holds everything up to the
            // images. It is closed before the table of contents, so the contents column becomes
            // its sibling in the row.
            builder.AddAttribute(5, "class", "col-lg-6 policy");

            // Heading with optional back link
            builder.OpenElement(6, "h3");
            // The back arrow, when present, comes before the title inside this h3.
            builder.AddAttribute(7, "class", "mb-6 mt-2");
            RenderBackLink(builder);
            builder.AddMarkupContent(11, "                JOB SAFETY BREAKDOWN\r\n            ");
            builder.CloseElement();

            builder.AddMarkupContent(12, "\r\n            ");
            // Both fragments are raw HTML inserted without encoding. The statistics paragraph
            // carries an external link, so its href has to be edited as markup, not as plain text.
            builder.AddMarkupContent(13, IntroMarkup);
            builder.AddMarkupContent(14, StatisticsMarkup);

            // Sections
            builder.OpenComponent<JSB_General>(15);
            builder.CloseComponent();
            builder.AddMarkupContent(16, "\r\n\r\n            ");
            builder.OpenComponent<Burningdebrispiles>(17);
            builder.CloseComponent();
            builder.AddMarkupContent(18, "\r\n\r\n            ");
            builder.OpenComponent<Chainsawoperator>(19);
            builder.CloseComponent();
            builder.AddMarkupContent(20, "\r\n\r\n            ");
            builder.OpenComponent<Chemicalbrusher>(21);
            builder.CloseComponent();
            // A horizontal rule separates only the chemical brusher and shed worker sections; the
            // other gaps are plain whitespace.
            builder.AddMarkupContent(22, "\r\n           \r\n            <hr>\r\n            ");
            builder.OpenComponent<Shedworker>(23);
            builder.CloseComponent();
            builder.AddMarkupContent(24, "\r\n            ");
            builder.OpenComponent<Treeplanter>(25);
            builder.CloseComponent();
            builder.AddMarkupContent(26, "\r\n            ");
            builder.OpenComponent<Fireresponse>(27);
            builder.CloseComponent();
            builder.AddMarkupContent(28, "\r\n            ");
            builder.OpenComponent<Firstaidattendant>(29);
            builder.CloseComponent();
            builder.AddMarkupContent(30, "\r\n            ");
            builder.OpenComponent<Campsitehostmaintenanceworker>(31);
            builder.CloseComponent();
            builder.AddMarkupContent(32, "\r\n            ");
            builder.OpenComponent<Logsplitter>(33);
            builder.CloseComponent();
            builder.AddMarkupContent(34, "\r\n            ");
            builder.OpenComponent<Drivingonresourceroads>(35);
            builder.CloseComponent();
            // The images follow the last section inside the same column, and their relative paths
            // resolve against the page's base URL.
            builder.AddMarkupContent(36, ImagesMarkup);
            // Closes the content column only; the row and container stay open for the table of
            // contents.
            builder.CloseElement();

            // Table of contents
            builder.AddMarkupContent(37, "\r\n        ");
            // Inserted after the content column closes, so it lands as the row's second column.
            builder.AddMarkupContent(38, TableOfContentsMarkup);

            // Closes the row, then the container.
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Returns without writing anything when CanGoBack is false, which leaves only the title.
        /// Otherwise it builds a link whose href comes from GetGoBackPage at that render, using
        /// sequence numbers 8 to 10, between the heading's 7 and 11.
        /// </summary>
        private void RenderBackLink(RenderTreeBuilder builder)
        {
            if (!PageHistoryStates.CanGoBack())
            {
                return;
            }

            builder.OpenElement(8, "a");
            builder.AddAttribute(9, "href", PageHistoryStates.GetGoBackPage());
            builder.AddMarkupContent(10, "<i class=\"bi bi-arrow-left-circle-fill\"></i>");
            builder.CloseElement();
        }

        private const string IntroMarkup =
            "<p>\r\n                Do not accept the responsibility of operating or using a piece of equipment or tool that you are not familiar with. If instruction is not offered then request it. Do not do any task that you do not feel safe doing. Refuse unsafe work by reporting to your supervisor. New and young workers must have an orientation/ prework, and be knowledgeable of the JSB before commencing work on a new task.\r\n            </p>\r\n            ";

        private const string StatisticsMarkup =
            "<p>\r\n                WorkSafe BC: <a href=\"https://www.worksafebc.com/en/health-safety/industries/forestry/statistics\">Injury statistics rates</a></p>\r\n\r\n            ";

        /// <summary>
        /// Two images, each preceded by horizontal rules; w-100 stretches each image to the
        /// column's full width.
        /// </summary>
        private const string ImagesMarkup =
            "\r\n            <hr>\r\n            <img class=\"w-100\" src=\"css/HierarchyofControls.jpg\">\r\n            <hr>\r\n            <hr>\r\n            <img class=\"w-100\" src=\"css/A-5x5-Risk-Matrix-Table-What-is-Risk-Matrix-nd.png\">";

        /// <summary>
        /// Takes four of the twelve grid columns, and sticky-top keeps it in view while the content
        /// scrolls. Each of the twenty-eight buttons calls scrollIntoView, with smooth behaviour
        /// and block start, on the element whose id it names. getElementById returns null for an id
        /// that is absent from the page, so such a click raises a script error instead of
        /// scrolling. Renaming a section id means changing the matching string here.
        /// </summary>
        private const string TableOfContentsMarkup =
            "<div class=\"col-4\"><div class=\"sticky-top toc\"><nav id=\"navbar\" class=\"h-100 flex-column align-items-stretch pe-4 border-end\"><nav class=\"nav nav-pills flex-column\">"
            + "<button class=\"nav-link\" onclick=\"document.getElementById('section1jsbgeneral').scrollIntoView({behavior:'smooth', block:'start'})\">SECTION 1: General</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('preparationforfieldvisits').scrollIntoView({behavior:'smooth', block:'start'})\">Preparation for Field Visits</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('transportation').scrollIntoView({behavior:'smooth', block:'start'})\">Transportation (Motor Vehicles, Boats</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('airtransportation').scrollIntoView({behavior:'smooth', block:'start'})\">Air Transportation</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('floatplanes').scrollIntoView({behavior:'smooth', block:'start'})\">Float Planes</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('jobsitesafety').scrollIntoView({behavior:'smooth', block:'start'})\">Job Site Safety</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('section2jsbburningdebrispiles').scrollIntoView({behavior:'smooth', block:'start'})\">SECTION 2:  Burning Debris Piles</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('section3jsbchainsawoperator').scrollIntoView({behavior:'smooth', block:'start'})\">SECTION 3: Chainsaw Operator</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('section4jsbchemicalbrusher').scrollIntoView({behavior:'smooth', block:'start'})\">SECTION 4:  Chemical Brusher</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('section5jsbshedworkers').scrollIntoView({behavior:'smooth', block:'start'})\">SECTION 5:  Shed Workers</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('hazardousmaterialsstorage').scrollIntoView({behavior:'smooth', block:'start'})\">Hazardous Materials Storage</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('equipmentmaintenanceandservicing').scrollIntoView({behavior:'smooth', block:'start'})\">Equipment Maintenance and Servicing</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('oilwaterseparators').scrollIntoView({behavior:'smooth', block:'start'})\">Oil/ Water Separators</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('wastemanagement').scrollIntoView({behavior:'smooth', block:'start'})\">Waste Management</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('wastemanifestrequirements').scrollIntoView({behavior:'smooth', block:'start'})\">Waste Manifest Requirements</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('fueltransferprocedures').scrollIntoView({behavior:'smooth', block:'start'})\">Fuel Transfer Procedures</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('workingwithchemicals').scrollIntoView({behavior:'smooth', block:'start'})\">Working With Chemicals</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('vehicles').scrollIntoView({behavior:'smooth', block:'start'})\">Vehicles</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('section6treeplanter').scrollIntoView({behavior:'smooth', block:'start'})\">SECTION 6: Treeplanter</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('section7fireresponse').scrollIntoView({behavior:'smooth', block:'start'})\">SECTION 7: Fire Response</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('requiredppe').scrollIntoView({behavior:'smooth', block:'start'})\">Required PPE</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('personalresponsibility').scrollIntoView({behavior:'smooth', block:'start'})\">Personal Responsibility</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('basicfiresafety').scrollIntoView({behavior:'smooth', block:'start'})\">Basic Fire Safety</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('10standardfireorders').scrollIntoView({behavior:'smooth', block:'start'})\">10 Standard Fire Orders</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('section8firstaidattendant').scrollIntoView({behavior:'smooth', block:'start'})\">SECTION 8: First Aid Attendant</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('section9campsitehostmaintenanceworker').scrollIntoView({behavior:'smooth', block:'start'})\">SECTION 9: Campsite Host/Maintenance Worker</button>\r\n                        "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('section10logsplitter').scrollIntoView({behavior:'smooth', block:'start'})\">SECTION 10: Log Splitter</button>\r\n                         "
            + "<button class=\"nav-link\" onclick=\"document.getElementById('section11drivingonresourceroads').scrollIntoView({behavior:'smooth', block:'start'})\">SECTION 11: Driving on Resource Roads</button></nav></nav></div></div>";
    }
}
