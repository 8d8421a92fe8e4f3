/*
 * Renders a fixed drug and alcohol policy page as a hand-built Blazor render tree inside three
 * nested Bootstrap layout divs. The policy text is static HTML markup; the only runtime logic
 * decides whether a back link appears in the heading. An injected page-history service ties the
 * two methods together. OnInitializedAsync records this page's path in that history before the
 * first render. BuildRenderTree then asks the same service whether to show a back link and where
 * it should point.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies
{
    /// <summary>
    /// The route template here and the path literal passed to AddPageToHistory are the same string.
    /// Changing one without the other would record a path that differs from the address this page
    /// is served at.
    /// </summary>
    [Route("/policies/DA")]
    public class Drugandalcoholpolicy : ComponentBase
    {
        /// <summary>
        /// Blazor assigns this from dependency injection before any lifecycle method runs, so both
        /// BuildRenderTree and OnInitializedAsync can use it without a null check.
        /// </summary>
        [Inject]
        PageHistoryState PageHistoryStates { get; set; }

        /// <summary>
        /// The sequence numbers are literals from 0 to 38, written in source order. The renderer
        /// uses them to match frames between renders, so each call site keeps a fixed number rather
        /// than one counted at runtime. New content needs numbers that follow its position in the
        /// code.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // This is the outermost of three nested divs, whose classes give a full-width
            // Bootstrap container, then a row, then a column. The three CloseElement calls at the
            // end close them in reverse order.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row justify-content-between");

            builder.OpenElement(4, "div");
            // col-lg-6 limits the policy column to half the row width on large screens. The health
            // and safety page uses col-lg-8 instead.
            builder.AddAttribute(5, "class", "col-lg-6 policy");

            // The h3 holds the optional back link followed by the title text. It is closed before
            // any body markup, so the body becomes a sibling of the heading inside the column div.
            builder.OpenElement(6, "h3");
            builder.AddAttribute(7, "class", "mb-5 mt-2");
            // OnInitializedAsync runs before the first render, so this check already sees a
            // history that includes the current page. When it returns false, frames 8 to 10 are
            // skipped and only the title is emitted. The renderer accepts such gaps because each
            // number stays tied to its place in the code.
            if (PageHistoryStates.CanGoBack())
            {
                builder.OpenElement(8, "a");
                // The link target is read from the history service on every render, so it reflects
                // whatever that service holds at the moment of rendering.
                builder.AddAttribute(9, "href", PageHistoryStates.GetGoBackPage());
                // The icon is inserted as raw markup. Its classes come from Bootstrap Icons, and
                // the anchor has no text of its own.
                builder.AddMarkupContent(10, "<i class=\"bi bi-arrow-left-circle-fill\"></i>");
                // This closes the anchor only. It sits inside the if, so it pairs only with the
                // OpenElement on the true branch.
                builder.CloseElement();
            }
            // The leading spaces and the CRLF are part of the text node. Browsers collapse this
            // whitespace when displaying the heading.
            builder.AddMarkupContent(11, "                DRUG AND ALCOHOL POLICY\r\n            ");
            builder.CloseElement();

            // This starts the body content, which is placed after the heading closes but still
            // inside the column div.
            builder.AddMarkupContent(12, "\r\n            <hr>\r\n            ");
            // AddMarkupContent inserts each string as raw HTML without encoding. Attribute quotes
            // must therefore be escaped as \" in C#, and any text containing < or & must already
            // be valid HTML.
            builder.AddMarkupContent(13, "<p><strong>SECTION 1: POLICY CONSIDERATIONS</strong></p>\r\n            ");
            builder.AddMarkupContent(14, "<p>1.1   PURPOSE  \r\n            </p>\r\n            ");
            // Each numbered clause uses the same grid: a col-md-1 cell holding the right-aligned
            // clause number and a col-md-10 cell holding the text. Each clause sits in its own
            // container and row, so every clause starts a new grid row.
            builder.AddMarkupContent(15, "<div class=\"container\"><div class=\"row\"><div class=\"col-md-1\"><p class=\"text-right\">1.2</p></div>\r\n                    <div class=\"col-md-10\"><p>The Company has a legal obligation to ensure that Employees work in a safe environment. This legal duty encompasses a wide variety of concerns and Employees who engage in substance abuse constitute an increased risk to fellow Employees, to themselves, to the public, to the environment, to our reputation and property, and to our customers. For these reasons, the Company has adopted this Policy which, in conjunction with education, training, testing, and assistance, will help us to meet our obligations and help us to protect all of our Employees and the Company from the consequences of impairment due to substance use or abuse. The Company is committed to helping those Employees who, as a result of administration of this Policy, disclose a health issue related to Drug or Alcohol use through Employee and Family Assistance Program and other means.</p></div></div></div>\r\n            ");
            builder.AddMarkupContent(16, "<div class=\"container\"><div class=\"row\"><div class=\"col-md-1\"><p class=\"text-right\">1.3</p></div>\r\n                    <div class=\"col-md-10\"><p>\r\n                            While this policy is remedial in nature, and the intent of the Policy is to ensure work place health and safety, Employees breaching this policy may be subject to corrective action, up to and including termination of employment or contract as the case may be.\r\n                        </p></div></div></div>\r\n            ");
            // Section headings such as this one are plain paragraphs outside the clause grid, so
            // they span the full column width.
            builder.AddMarkupContent(17, "<p>2.1    SCOPE AND APPLICATION\r\n                </p>\r\n            ");
            builder.AddMarkupContent(18, "<div class=\"container\"><div class=\"row\"><div class=\"col-md-1\"><p class=\"text-right\">2.2</p></div>\r\n                    <div class=\"col-md-10\"><p>\r\n                            This Policy applies to all Employees including management and Supervisors. Drug and Alcohol testing will be carried out on the basis of Post Incident, Reasonable Cause, and Return to Duty and Follow Up Drug and Alcohol testing. In addition to any testing that may be required, Employees reasonably believed to be in possession of Alcohol or Drugs, or Drug Paraphernalia, or reasonably believed to be using Drugs or Alcohol on the job, may be subject to a Search as defined in the Policy.\r\n                        </p></div></div></div>\r\n            ");
            builder.AddMarkupContent(19, "<p>3.1    COMMUNICATION AND DISTRIBUTION\r\n\r\n            </p>\r\n            ");
            builder.AddMarkupContent(20, "<div class=\"container\"><div class=\"row\"><div class=\"col-md-1\"><p class=\"text-right\">3.2   </p></div>\r\n                    <div class=\"col-md-10\"><p>\r\n                            Each Employee will receive a copy of the Policy and will be asked to sign and return the Acknowledgment of Receipt to his or her Supervisor or as otherwise directed. Employees who have concerns or questions regarding the policy should speak to their supervisor or others as set out in the Policy.\r\n                        </p></div></div></div>\r\n            ");
            // The heading's text is wrapped in CRLFs and spaces inside the paragraph. As with the
            // title, browsers collapse them.
            builder.AddMarkupContent(21, "<p>\r\n                4.1   FREQUENTLY ASKED QUESTIONS\r\n            </p>\r\n            ");
            // The question in each FAQ entry is italicised with an i element, and the answer
            // follows in the same paragraph.
            builder.AddMarkupContent(22, "<div class=\"container\"><div class=\"row\"><div class=\"col-md-1\"><p class=\"text-right\">4.2   </p></div>\r\n                    <div class=\"col-md-10\"><p><i>Are all Employees subject to testing?</i>  Yes.  Participation in the Drug and Alcohol testing is a requirement of all Employees including management and supervisors. Employees may choose not to participate in the program by resigning their position or refusing their offer of employment as the case may be.\r\n                        </p></div></div></div>\r\n            ");
            builder.AddMarkupContent(23, "<div class=\"container\"><div class=\"row\"><div class=\"col-md-1\"><p class=\"text-right\">4.3   </p></div>\r\n                    <div class=\"col-md-10\"><p><i>Where do I go for more information or help if I need it?</i> Jordan Reyes 555-010-0199  email:safety.contact@example.com. You may also wish to see your family doctor to arrange a medical leave of absence should it be needed or for help with substance abuse problems or other emotional or psychological counseling.\r\n                        </p></div></div></div>\r\n            ");
            builder.AddMarkupContent(24, "<div class=\"container\"><div class=\"row\"><div class=\"col-md-1\"><p class=\"text-right\">4.4   </p></div>\r\n                    <div class=\"col-md-10\"><p><i>Are contractors subject to our policy?</i> Yes.  Contractors and their sub-contractors must comply with the Company’s Contractor Requirements document which sets out our expectations with regard to substance abuse and impairment. Contractors who refuse to comply will not be allowed on Company Property or allowed to carry out Dorvanix Business.\r\n                        </p></div></div></div>\r\n            ");
            // This paragraph introduces the list of prohibited conduct. Clauses 5.1 to 5.12 below
            // each render as a separate grid row using the same pattern.
            builder.AddMarkupContent(25, "<p>\r\n                5.0   PROHIBITED CONDUCT - the following actions constitue Prohibited Conduct for the purpose of this policy:\r\n            </p>\r\n            ");
            // The breath-alcohol limits in clauses 5.1 to 5.3 and in the note are display text
            // only. No code on this page reads or compares them.
            builder.AddMarkupContent(26, "<div class=\"container\"><div class=\"row\"><div class=\"col-md-1\"><p class=\"text-right\">5.1  </p></div>\r\n                    <div class=\"col-md-10\"><p>\r\n                            Providing a breath sample equal to or greater than 0.04 BAC at any time while at work or reporting for work; or\r\n                        </p></div></div></div>\r\n            ");
            builder.AddMarkupContent(27, "<div class=\"container\"><div class=\"row\"><div class=\"col-md-1\"><p class=\"text-right\">5.2  </p></div>\r\n                    <div class=\"col-md-10\"><p>\r\n                            Providing a breath sample between 0.020 BAC and 0.039 BAC for a second time within any 12-month period; or\r\n                        </p></div></div></div>\r\n            ");
            builder.AddMarkupContent(28, "<div class=\"container\"><div class=\"row\"><div class=\"col-md-1\"><p class=\"text-right\">5.3  </p></div>\r\n                    <div class=\"col-md-10\"><p>\r\n                            Providing a breath sample in excess of 0.000 BAC if under the order of a Substance Abuse Professional to abstain from consumption of Alcohol; or\r\n                        </p></div></div></div>\r\n            ");
            builder.AddMarkupContent(29, "<div class=\"container\"><div class=\"row\"><div class=\"col-md-1\"><p class=\"text-right\">5.4  </p></div>\r\n                    <div class=\"col-md-10\"><p>\r\n                            Providing a urine or oral fluid sample which is confirmed positive by way of laboratory analysis for Drugs; or\r\n                        </p></div></div></div>\r\n            ");
            builder.AddMarkupContent(30, "<div class=\"container\"><div class=\"row\"><div class=\"col-md-1\"><p class=\"text-right\">5.5  </p></div>\r\n                    <div class=\"col-md-10\"><p>\r\n                            Refusing to submit to an Alcohol Drug test or refusing to allow a Search. (See “Refusal to Test” and\r\n                            “Search” as defined in the Definition section below); or,\r\n                        </p></div></div></div>\r\n            ");
            builder.AddMarkupContent(31, "<div class=\"container\"><div class=\"row\"><div class=\"col-md-1\"><p class=\"text-right\">5.6  </p></div>\r\n                    <div class=\"col-md-10\"><p>\r\n                            Possessing or using Alcohol or Drugs contrary to this Policy; or\r\n                        </p></div></div></div>\r\n            ");
            builder.AddMarkupContent(32, "<div class=\"container\"><div class=\"row\"><div class=\"col-md-1\"><p class=\"text-right\">5.7  </p></div>\r\n                    <div class=\"col-md-10\"><p>\r\n                            Consuming Alcohol or Drugs, or Medication not prescribed by a physician, after a Triggering Incident and before being notified that testing will not take place (such notice to be provided within a reasonable time after a Triggering Incident); or,\r\n                        </p></div></div></div>\r\n            ");
            builder.AddMarkupContent(33, "<div class=\"container\"><div class=\"row\"><div class=\"col-md-1\"><p class=\"text-right\">5.8  </p></div>\r\n                    <div class=\"col-md-10\"><p>\r\n                            Subject only to that set out herein, possessing or consuming Drugs, including prescribed Drugs, while on duty is prohibited. Employees who have been prescribed Medication which may impair their cognitive function or motor skills must notify their caregiver of the nature of their work with the Company and confirm that they will be Fit for Duty at all times; or\r\n                        </p></div></div></div>\r\n            ");
            // Clause 5.9 lists its exceptions as inline i), ii), iii) text within one paragraph
            // rather than as a list element.
            builder.AddMarkupContent(34, "<div class=\"container\"><div class=\"row\"><div class=\"col-md-1\"><p class=\"text-right\">5.9 </p></div>\r\n                    <div class=\"col-md-10\"><p>\r\n                            Subject only the specific exceptions set out herein, Employees are not allowed to transport, possess or consume Alcohol while on Company or client Property, including Company or client Vehicles, at any time. Specific exceptions include an allowance for possession of Alcohol when: i) it is stored in a personal Vehicle, in a factory sealed container which is kept out of sight; or, ii) a “camp exception” applies as determined on a site by site basis; or, iii) when it is transported from the point of purchase to a camp which has an exception and the Alcohol remains in a factory sealed container at all times until arrival at the camp.\r\n                        </p></div></div></div>\r\n            ");
            builder.AddMarkupContent(35, "<div class=\"container\"><div class=\"row\"><div class=\"col-md-1\"><p class=\"text-right\">5.10 </p></div>\r\n                    <div class=\"col-md-10\"><p>\r\n                            Tampering with or obstructing the testing and sample collection procedure; or,\r\n                        </p></div></div></div>\r\n            ");
            builder.AddMarkupContent(36, "<div class=\"container\"><div class=\"row\"><div class=\"col-md-1\"><p class=\"text-right\">5.11 </p></div>\r\n                    <div class=\"col-md-10\"><p>\r\n                            Operating a Company Vehicle or a client’s Vehicle after consuming any amount of Alcohol; or\r\n                        </p></div></div></div>\r\n             ");
            builder.AddMarkupContent(37, "<div class=\"container\"><div class=\"row\"><div class=\"col-md-1\"><p class=\"text-right\">5.12 </p></div>\r\n                    <div class=\"col-md-10\"><p>\r\n                            Failure to immediately report a driver’s license suspension or limitation to a Company Supervisor when the employee has submitted an Approved Driver form or where the license suspension was issued while operating a Company Vehicle or a Vehicle owned, leased or controlled by a client.\r\n                        </p></div></div></div>\r\n            ");
            // The note is the final markup frame and ends with an empty paragraph. The elements
            // that follow are all closing calls.
            builder.AddMarkupContent(38, "<p>\r\n                NOTE: Employees who provide a breath sample equal to or in excess of 0.02 BAC but below 0.04 in the first instance will be subject to investigation and may be suspended without pay for up to 24 hours. Such Employees will require a Return to Duty breath Alcohol test prior to returning to Safety Sensitive duties. Employees exhibiting signs of impairment, regardless of their breath sample results, will be subject to a Drug Screen or Certified Laboratory testing as determined on a case by case basis and will be suspended until the results are known.  See below for details\r\n            </p>\r\n            <p></p>");

            // These three calls close the column, the row and the container-fluid div. Together
            // with the anchor and h3 closes, they balance the five OpenElement calls on the true
            // branch, or the four on the false branch.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// This runs once per component instance, before the first BuildRenderTree call. Its only
        /// work is recording this page in the shared history.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // The literal must equal the route template above, so that the history holds the
            // address this page is reached at.
            PageHistoryStates.AddPageToHistory("/policies/DA");
        }
    }
}
