/*
 * Renders a fixed workplace violence policy page at /policies/VITWP as two side-by-side Bootstrap
 * columns. The left column holds a heading with an optional back arrow and the policy body, built
 * from a string array of HTML fragments. The right column holds a sticky table of contents whose
 * buttons scroll to headings inside that body. Initialization adds the route to the injected
 * PageHistoryState, and each render reads that same object for the back link. The element ids in
 * the fragments and the ids targeted by the table-of-contents buttons must stay in agreement. The
 * table's fixed sequence numbers 71 and 72 must also stay above those consumed by the body loop.
 */
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies
{
    /// <summary>
    /// The same literal appears in OnInitializedAsync, so a change of address has to be made in
    /// both places for the history entry to match.
    /// </summary>
    [Route("/policies/VITWP")]
    public class ViolenceInTheWorkplacePolicy : ComponentBase
    {
        /// <summary>
        /// Blazor assigns this injected property before OnInitializedAsync. Both the history write
        /// during initialization and the back-link reads during rendering use this instance.
        /// </summary>
        [Inject]
        PageHistoryState PageHistoryStates { get; set; }

        /// <summary>
        /// There are 59 HTML fragments, emitted in order by the loop in BuildRenderTree. Blazor
        /// inserts each one as raw markup without encoding, so each must be well-formed HTML on its
        /// own. Ten of the fragments carry the ids that the table of contents scrolls to:
        /// policystatement, application, definitions, responsibilitiesandexpectations,
        /// proceduresforaddressingaviolenceintheworkplacecomplaint, investigation,
        /// substantiatedcomplaint, privacyandconfidentiality, review and enquiries. Renaming or
        /// removing any of those ids leaves the matching button with nothing to scroll to. The 59
        /// entries occupy sequence numbers 12 through 70.
        /// </summary>
        private static readonly string[] PolicyMarkup =
        {
            "\r\n            <hr>\r\n            ",
            "<p><h5 class=\"text-decoration-underline\" id=\"policystatement\">Policy Statement</h5>\r\n                Dorvanix Resource Consultants is committed to fostering a violent-free workplace where all employees are treated with respect and dignity.\r\n            </p>\r\n            ",
            "<p>\r\n                Violence at Dorvanix Resource Consultants is not tolerated. Employees who are found to have been violent to another individual may be subject to disciplinary action. This includes any employee who;interferes with the resolution of a violence complaint, retaliates against an individual for filing a violence complaint, or files an unfounded violence complaint intended to cause harm.\r\n            </p>\r\n\r\n            ",
            "<h5 class=\"text-decoration-underline\" id=\"application\">Application</h5>\r\n            ",
            "<p>\r\n                This policy applies to all current employees of Dorvanix Resource Consultants, including full and part-time, casual, contract, permanent and temporary employees. This policy also applies to job applicants.\r\n            </p>\r\n            ",
            "<p>\r\n                This policy applies to all behaviour that is in some way connected to work, including during off-site meetings, training and on business trips.\r\n            </p>\r\n\r\n            ",
            "<h5 class=\"text-decoration-underline\" id=\"definitions\">Definitions</h5>\r\n            ",
            "<p>\r\n                “Workplace violence” refers to physical acts of violence or threats to harm a person or property. Abusive behaviours, whether verbal, psychological or physical, are also considered violence. More specifically:\r\n            </p>\r\n            ",
            "<ul><li>\r\n                    Verbal abuse can be using unwelcome, embarrassing, offensive,threatening, or degrading language.\r\n                </li>\r\n                <li>\r\n                    Psychological abuse is an act which provokes fear or diminishes a person’s dignity or self-esteem.\r\n                </li></ul>\r\n\r\n            ",
            "<p>\r\n                We cannot always predict violent acts, but we can ask managers and crew leads to be vigilant. Report any concerns or violent acts to the Safety Coordinator as soon as possible. Examples of violent behaviour among coworkers include but are not limited to:\r\n            </p>\r\n            ",
            "<ul><li>Intimidating or bullying others</li>\r\n                <li>Abusive language</li>\r\n                <li>Physical assault</li>\r\n                <li>Threatening behaviour</li>\r\n                <li>Concealing or using a weapon</li></ul>\r\n\r\n\r\n            ",
            "<h5 class=\"text-decoration-underline\" id=\"responsibilitiesandexpectations\">Responsibilites and Expectations</h5>\r\n            ",
            "<p><strong><i>Dorvanix Resource Consultants is responsible for:</i></strong></p>\r\n            ",
            "<p class=\"ms-3\">\r\n                • Providing all employees with a violence-free workplace.\r\n            </p>\r\n            ",
            "<p><strong><i>The Safety Coordinator is responsible for:</i></strong></p>\r\n            ",
            "<p class=\"ms-3\">\r\n                • Ensuring that this policy is applied in a timely, consistent and confidential manner\r\n\r\n            </p>\r\n            ",
            "<p class=\"ms-3\">\r\n                • Determining whether or not allegations of harassment are substantiated\r\n            </p>\r\n            ",
            "<p class=\"ms-3\">\r\n                • Determining what corrective action is appropriate where a violence in the workplace complaint has been substantiated.\r\n            </p>\r\n            ",
            "<p><strong><i>Jordan Ellis (Owner) is responsible for:</i></strong></p>\r\n            ",
            "<p class=\"ms-3\">\r\n                • The administration of this policy\r\n\r\n            </p>\r\n            ",
            "<p class=\"ms-3\">\r\n                • Reviewing this policy annually, or as required\r\n            </p>\r\n            ",
            "<p class=\"ms-3\">\r\n                • Making necessary adjustments to ensure that this policy meets the needs of the organization.\r\n            </p>\r\n            ",
            "<p><strong><i>Managers are responsible for:</i></strong></p>\r\n            ",
            "<p class=\"ms-3\">\r\n                • Fostering a violent-free work environment and setting an example about appropriate workplace behaviour\r\n            </p>\r\n            ",
            "<p class=\"ms-3\">\r\n                • Communicating the process for investigating and resolving violence complaints made by employees\r\n            </p>\r\n            ",
            "<p class=\"ms-3\">\r\n                • Dealing with violent situations immediately upon becoming aware of them, whether or not a violence complaint has been made.\r\n            </p>\r\n            ",
            "<p class=\"ms-3\">\r\n                • Taking appropriate action during a violence investigation, including separating the parties to the workplace complaint, when appropriate\r\n            </p>\r\n            ",
            "<p class=\"ms-3\">\r\n                • Ensuring violence in the workplace situations are dealt with in asensitive and confidential manner.\r\n            </p>\r\n            ",
            "<p><strong><i>Employees are responsible for:</i></strong></p>\r\n            ",
            "<p class=\"ms-3\">\r\n                • Treating others with respect in the workplace\r\n            </p>\r\n            ",
            "<p class=\"ms-3\">\r\n                • Reporting violence in the workplace to the Safety Coordinator or Owner\r\n            </p>\r\n            ",
            "<p class=\"ms-3\">\r\n                • Cooperating with a violence in the workplace investigation and respecting the confidentiality related to the investigation process.\r\n            </p>\r\n            ",
            "<p><strong><i>Employees can expect:</i></strong></p>\r\n            ",
            "<p class=\"ms-3\">\r\n                • To be treated with respect in the workplace.\r\n            </p>\r\n            ",
            "<p class=\"ms-3\">\r\n                • That reported violence in the workplace will be dealt with in a timely,confidential and effective manner.\r\n            </p>\r\n            ",
            "<p class=\"ms-3\">\r\n                • To have their rights to a fair process and to confidentiality respected during a violence investigation.\r\n            </p>\r\n            ",
            "<p class=\"ms-3\">\r\n                • To be protected against retaliation for reporting violence or cooperating with a violence in the workplace investigation.\r\n            </p>\r\n\r\n            ",
            "<h5 class=\"text-decoration-underline\" id=\"proceduresforaddressingaviolenceintheworkplacecomplaint\">Procedures for Addressing a Violence in the Workplace Complaint</h5>\r\n            ",
            "<p><strong><i>Filing a Complaint</i></strong></p>\r\n            ",
            "<p>\r\n                An employee may file a violence in the workplace complaint by contacting the Safety Coordinator or Owner. The complaint may be verbal or in writing. If the complaint is made verbally, the Safety Coordinator or Owner will record the details provided by the employee, and the police may be contacted.\r\n            </p>\r\n            ",
            "<p>\r\n                The employee should be prepared to provide details such as what happened; when it happened; where it happened; how often and who else was present (if applicable).\r\n            </p>\r\n            ",
            "<p>\r\n                Complaints should be made as soon as possible but no later than within one year of the last incident of perceived violence, unless there are circumstances that prevented the employee from doing so.\r\n            </p>\r\n            ",
            "<p>\r\n                The Owner will tell the complainee, (in writing) that a violence in the workplace complaint has been filed. The letter will also provide details of the allegations that have been made against him or her.\r\n            </p>\r\n            ",
            "<p>\r\n                Every effort will be made to resolve violence in the workplace complaints within 30 days. The Safety Coordinator will advise both parties of the reasons why, if this is not possible.\r\n            </p>\r\n            ",
            "<p>\r\n                If either party to a violence complaint believes that the complaint is not being handled in accordance with this policy, he or she should contact a JOHSC Representative.\r\n            </p>\r\n\r\n            ",
            "<h5 class=\"text-decoration-underline\" id=\"investigation\">Investigation</h5>\r\n            ",
            "<p>\r\n                If violence in the workplace occurs an investigation will be conducted. All investigations will be handled by an individual who has the necessary training and experience. In some cases, an external consultant may be engaged for this purpose.\r\n            </p>\r\n            ",
            "<p>\r\n                The investigator will interview the person who made the complaint, the person the complaint was made against and any witnesses that have been identified. All people who are interviewed will have the right to review their statement, as recorded by the investigator, to ensure its accuracy.\r\n            </p>\r\n            ",
            "<p>\r\n                The investigator will prepare a report that will include:a description of the allegations,the response of the person the complaint was made against,a summary of information learned from witnesses (if applicable),a decision about whether, on a balance of probabilities, violence did occur\r\n            </p>\r\n            ",
            "<p>\r\n                This report will be submitted to the Safety Coordinator. Both parties to the complaint will be given a copy.\r\n            </p>\r\n\r\n            ",
            "<h5 class=\"text-decoration-underline\" id=\"substantiatedcomplaint\">Substantiated Complaint</h5>\r\n            ",
            "<p>\r\n                If a violence in the workplace complaint is substantiated, the Safety Coordinator and Owner will decide what action is appropriate, up to and including contacting the police. Corrective action for the employee found to have engaged in violence may include a dismissal from employment with Dorvanix Resource Consultants Ltd. Both parties to the complaint will be advised, in writing, of the decision.\r\n            </p>\r\n\r\n            ",
            "<h5 class=\"text-decoration-underline\" id=\"privacyandconfidentiality\">Privacy and Confidentiality</h5>\r\n            ",
            "<p>\r\n                All parties to a violence complaint are expected to respect the privacy and confidentiality of all other parties involved and to limit the discussion of a violence complaint to those that need to know.\r\n            </p>\r\n            ",
            "<p>\r\n                Dorvanix Resource Consultants and all individuals involved in the violence complaint process will comply with all requirements of the <i>Personal Information Protection Act</i> (PIPA) to protect personal information.\r\n            </p>\r\n\r\n            ",
            "<h5 class=\"text-decoration-underline\" id=\"review\">Review</h5> \r\n            ",
            "<p>\r\n                Dorvanix Resource Consultants will review this policy and procedures on an annual basis, or as required, and will make necessary adjustments to ensure that it meets the needs of all employees.\r\n            </p>\r\n\r\n            ",
            "<h5 class=\"text-decoration-underline\" id=\"enquiries\">Enquiries</h5>\r\n            ",
            "<p>\r\n                Enquiries about this policy and related procedures can be made to Jordan Ellis (Owner) or the Safety Coordinator.\r\n            </p>"
        };

        /// <summary>
        /// A single markup block that becomes the right-hand column. It contains ten buttons, each
        /// with an inline onclick that calls document.getElementById on one section id and then
        /// scrollIntoView with smooth behaviour and start alignment. These handlers are plain DOM
        /// attributes inside raw markup, not Blazor event bindings, so clicking a button runs only
        /// in the browser and never calls component code. The outer div uses sticky-top, so the
        /// navigation stays visible while the policy body scrolls past.
        /// </summary>
        private const string TableOfContentsMarkup =
            "<div class=\"col-4\"><div class=\"sticky-top toc\"><nav id=\"navbar\" class=\"h-100 flex-column align-items-stretch pe-4 border-end\"><nav class=\"nav nav-pills flex-column\"><button class=\"nav-link\" onclick=\"document.getElementById('policystatement').scrollIntoView({behavior:'smooth', block:'start'})\">Policy Statement</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('application').scrollIntoView({behavior:'smooth', block:'start'})\">Application</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('definitions').scrollIntoView({behavior:'smooth', block:'start'})\">Definitions</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('responsibilitiesandexpectations').scrollIntoView({behavior:'smooth', block:'start'})\">Responsibilities and Expectations</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('proceduresforaddressingaviolenceintheworkplacecomplaint').scrollIntoView({behavior:'smooth', block:'start'})\">Procedures for Addressing a Violence in the Workplace Complaint</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('investigation').scrollIntoView({behavior:'smooth', block:'start'})\">Investigation</button>\r\n\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('substantiatedcomplaint').scrollIntoView({behavior:'smooth', block:'start'})\">Substantiated Complaint</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('privacyandconfidentiality').scrollIntoView({behavior:'smooth', block:'start'})\">Privacy and Confidentiality</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('review').scrollIntoView({behavior:'smooth', block:'start'})\">Review</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('enquiries').scrollIntoView({behavior:'smooth', block:'start'})\">Inquiries</button></nav></nav></div></div>";

        /// <summary>
        /// Builds container, row and a left column holding the heading and policy body. It then
        /// closes that column and places the table of contents as a second child of the row before
        /// closing the row and container. The order of the CloseElement calls decides which element
        /// each later piece of markup lands in.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequences 0 to 11 are literals fixed to their source position so Blazor's diff can
            // match frames between renders.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid");
            // justify-content-between spreads spare row width between the columns. Here col-6 plus
            // col-4 fill 10 of Bootstrap's 12 grid columns, so the remaining 2 columns' width
            // becomes the gap between the body and the table of contents.
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row justify-content-between");
            builder.OpenElement(4, "div");
            // col-6 has no breakpoint suffix, so the body keeps half the row width at every screen
            // size, next to the four-column table of contents.
            builder.AddAttribute(5, "class", "col-6 policy");
            builder.OpenElement(6, "h3");
            builder.AddAttribute(7, "class", "mb-5 mt-2");
            // When there is no earlier page, the anchor, its href and its icon (sequences 8 to 10)
            // are left out. The title at sequence 11 is emitted either way.
            if (PageHistoryStates.CanGoBack())
            {
                builder.OpenElement(8, "a");
                // The link target is read from the history service on each render, so it reflects
                // the history as it stands at that moment.
                builder.AddAttribute(9, "href", PageHistoryStates.GetGoBackPage());
                // The icon is the anchor's only content, so the arrow is the whole clickable area
                // of the back link.
                builder.AddMarkupContent(10, "<i class=\"bi bi-arrow-left-circle-fill\"></i>");
                // This closes the anchor but leaves the h3 open, so the title text that follows
                // shares the heading with the arrow.
                builder.CloseElement();
            }
            builder.AddMarkupContent(11, "                VIOLENCE IN THE WORKPLACE POLICY\r\n            ");
            // Ends the heading. The policy fragments that follow become siblings of the h3 inside
            // the left column.
            builder.CloseElement();

            // The loop uses sequence numbers 12 + i for i from 0 to 58, which is 12 through 70.
            // Sequence numbers within this render tree must stay distinct. Because the table of
            // contents starts at 71, adding a fragment to PolicyMarkup moves the loop's top value
            // onto 71, and the literals below would need to move up with it.
            for (var i = 0; i < PolicyMarkup.Length; i++)
            {
                // For example, index 0 (the rule) gets 12 and index 58 (the closing enquiries
                // paragraph) gets 70.
                builder.AddMarkupContent(12 + i, PolicyMarkup[i]);
            }

            // Closes only the left column. The row div is still open, so the whitespace and table
            // of contents that follow become the row's second column rather than part of the
            // policy body.
            builder.CloseElement();
            // Whitespace between the two columns inside the row. Its sequence number sits directly
            // above the loop's last value of 70.
            builder.AddMarkupContent(71, "\r\n        ");
            // Emits the whole table-of-contents column as one raw markup frame. The browser parses
            // it directly, and its buttons work only while the policy body contains the matching
            // ids.
            builder.AddMarkupContent(72, TableOfContentsMarkup);
            // These two closes end the row and then the container opened at sequences 2 and 0,
            // balancing the three divs opened above.
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Blazor calls this once per component instance before the first render. The body contains
        /// no await, so the route is already recorded when BuildRenderTree first checks CanGoBack.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Records this page's route in the shared history. Every new instance of the component
            // repeats this call with the same route.
            PageHistoryStates.AddPageToHistory("/policies/VITWP");
        }
    }
}
