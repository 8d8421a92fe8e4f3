/*
 * Renders a fixed accommodation policy page from two constant HTML strings and records each visit
 * in an injected page history. OnInitializedAsync adds this page's route to PageHistoryState
 * before the first render, and BuildRenderTree then asks that same object whether to show a back
 * link and where it should point. The layout has two columns: the left holds the heading and the
 * policy text, and the right is a sticky table of contents whose buttons scroll to anchors inside
 * that text. The two strings are linked only by matching element ids, so editing one usually means
 * checking the other.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JalvoDor.Pages.Policies {
    /// <summary>
    /// The route template must stay identical to the string passed to AddPageToHistory in
    /// OnInitializedAsync; if the two drift apart, the history records a path that does not lead
    /// back here.
    /// </summary>
    [Route("/policies/AP")]
    public class AccommodationPolicy : ComponentBase {
        /// <summary>
        /// The framework injects this before any lifecycle method runs, so it is already set when
        /// OnInitializedAsync and BuildRenderTree call it; a missing service registration fails
        /// when the component is created, not at first use.
        /// </summary>
        [Inject]
        private JalvoDor.Models.PageHistoryState PageHistoryStates { get; set; }

        /// <summary>
        /// The policy text as raw HTML. AddMarkupContent inserts it without encoding, so its tags
        /// and entities reach the browser as markup, and each doubled quote is a verbatim-string
        /// escape for one quote. Each h5 carries an id that a button in TableOfContents scrolls to,
        /// so adding a section needs a matching button there and renaming an id breaks its button.
        /// The leading hr draws the rule under the heading that BuildRenderTree emits just before
        /// this string.
        /// </summary>
        private const string PolicyBody = @"
            <hr>

            <p>
                Dorvanix Resource Consultants is committed to fostering an inclusive workplace where all employees are treated with respect and dignity
            </p>
            <p>
                Dorvanix Resource Consultants will act in a manner consistent with its obligations under the <i>Canadian Human Rights Act</i> and the <i>BC Human Rights Code</i>.
            </p>
            <p>
                Dorvanix Resource Consultants will provide a workplace that ensures equal opportunity free from discrimination based on race, national or ethnic origin, colour, religion, age, sex, sexual orientation, marital status, family status, disability or pardoned conviction
            </p>
            <p>
                Dorvanix Resource Consultants will provide reasonable workplace accommodation, short of undue hardship. The purpose of accommodation is to ensure that individuals who are otherwise able to work are not unfairly excluded from doing so when working conditions can be adjusted without causing undue hardship to the employer.
            </p>

            <h5 class=""text-decoration-underline"" id=""application"">Application</h5>
            <p>
                This policy applies to all current employees of Dorvanix Resource Consultants, including full and part-time, casual, contract, permanent, and temporary employees. This policy also applies to employees on approved leave, including short and long-term disability leave, and job applicants.
            </p>
            <p>
                This policy applies to all aspects of employment including, but not limited to recruitment, selection, training, promotion, transfers, work arrangements, compensation and benefits, and termination of employment.
            </p>

            <h5 class=""text-decoration-underline"" id=""definitions"">Definitions</h5>
            <p>
                Accommodation means taking steps to eliminate the different and negative treatment of individuals or groups, protected under the <i>Canadian Human Rights Act</i> and the <i>BC Human Rights Code</i>.
            </p>
            <p>
                Undue Hardship occurs when accommodation adjustments to the workplace would cost too much, or create risks to health or safety. There is no precise legal definition of undue hardship or a standard formula for determining undue hardship. Each situation will be viewed as unique and assessed individually.
            </p>
            <h5 class=""text-decoration-underline"" id=""responsibilities"">Responsibilities and Expectations</h5>
            <p>
                Accommodation is a shared responsibility between employees, supervisors and Dorvanix Resource Consultants, as the employer.
            </p>
            <p><strong><i>Dorvanix Resource Consultants is Responsible for:</i></strong>
                <ul><li>Eliminating barriers that prevent people from accessing, or being included in the workplace</li>
                    <li>Minimizing the need for individual accommodation by regularly reviewing rules, policies, by-laws and practices to ensure that they are not discriminatory</li>
                    <li>Ensuring that all employees and job applicants are advised of their right to be accommodated.</li>
                    <li>Dealing with requests for accommodation in a timely, confidential and sensitive manner.</li>
                    <li>Providing individual accommodation to the point of undue hardship.</li>
                    <li>Ensuring that this policy is effectively implemented</li></ul></p>
            <p><strong><i>Supervisors are Responsible for:</i></strong></p>
            <ul><li>Fostering an inclusive work environment by treating all employees and job applicants with respect and dignity.</li>
                <li>Identifying and eliminating barriers that prevent people from accessing, or being included in the workplace.</li>
                <li>Dealing with requests for accommodation in a timely, confidential and sensitive manner.</li>
                <li>Involving individuals requiring accommodation in the search for accommodation.</li>
                <li>Informing individuals requiring accommodation what information they need to provide to be accommodated.</li>
                <li>initiating a discussion about accommodation when they are aware that an employee or job applicant may have a need for accommodation, but is unable, for any reason, to articulate that need.</li></ul>
            <p><strong><i> Employees and Job Applicants are Responsible for:</i></strong></p>
            <p><ul><li>Making their accommodation needs known, to the extent that they are able</li>
                    <li>Helping to identify potential accommodation options</li>
                    <li>Providing documentation in support of their request for accommodation, including information about any restrictions or limitations.</li>
                    <li>Accepting an offer of accommodation that meets their needs, even if it is not their preferred accommodation option.</li></ul></p>

            <strong><i>Employees and Job Applicants can Expect:</i></strong>
            <ul><li>To be treated with respect and dignity</li>
                <li>To have their needs accommodated up to the point of undue hardship</li>
                <li>To be informed of the reasons, if their accommodation request is denied</li></ul>
            <h5 class=""text-decoration-underline"" id=""procedures"">Procedures for Accommodation </h5>
            <p>
                Job Applicants:
                When contacted for an interview, job applicants will be advised that Dorvanix Resource Consultants has an accommodation policy and asked whether he or she requires accommodation to participate in the hiring and selection process.
            </p>
            <p>
                Morgan Tellwright (Owner) will evaluate the job applicant’s request for accommodation and may request more information from the applicant to facilitate the accommodation.
            </p>
            <p>
                If a request for accommodation is denied, the reasons why will be clearly communicated to the job applicant.
            </p>
            <h5 class=""text-decoration-underline"" id=""employees"">Employees</h5>
            <p>
                An employee may request accommodation by notifying his or her supervisor.
                The supervisor will document the request, including the employee’s name, position and date of the request, any details provided by the employee and any accommodation options suggested by the employee.
            </p>
            <p>
                The supervisor may request additional supporting documentation from the
                employee in order to identify accommodation options (e.g. details of restrictions
                or limitations).
            </p>
            <p>
                The supervisor will consider accommodation options including, but not limited to: workstation adjustments, reassignment of job tasks, changes to scheduling or
                hours of work, leaves of absence, and temporary or permanent reassignment.
            </p>
            <p>
                The supervisor will discuss available accommodation options with the employee.
                The accommodation preferences of the employee will be taken into account.
                However, the supervisor may proceed with an option that is less costly or easier
                to provide, when it meets the employee’s accommodation needs. The supervisor
                will clearly communicate the reasons for his or her decision to the employee.
            </p>
            <p>
                The supervisor will review the accommodation measures with the employee on a
                regular basis to confirm they continue to be necessary and effective.
            </p>
            <p>
                If the available accommodation options raise the likelihood of causing undue
                hardship, the supervisor will refer the matter to the Safety
                Coordinator for decision.
            </p>
            <p>
                The Safety Coordinator will ensure that all accommodation options
                short of undue hardship have been considered prior to refusing accommodation.
                If a request for accommodation is denied, the Safety Coordinator
                will clearly communicate the reasons why to the employee.
            </p>
            <h5 class=""text-decoration-underline"" id=""appeals"">Appeals</h5>
            <p>
                If an employee or applicant has been denied accommodation, is not satisfied with
                the accommodation offered, or believes that his or her request has not been
                handled in accordance with this policy, he or she may request a second opinion
                from a JHSC representative.
            </p>
            <p>
                An employee or applicant may also file a discrimination complaint with the <i>
                    BC
                    Human Rights Tribunal
                </i> in accordance with section 21 of the <i>
                    BC Human Rights
                    Code
                </i>.
            </p>
            <h5 class=""text-decoration-underline"" id=""privacy"">Privacy and Confidentiality </h5>
            <p>
                All records associated with accommodation requests will be maintained in a
                secure location, separate from employees’ personnel files and will only be shared
                with persons who need the information.
            </p>
            <p>
                Dorvanix Resource Consultants and all individuals involved in the
                accommodation process will comply with the requirements of the <i>
                    Personal
                    Information Protection Act
                </i> (PIPA) to protect personal information.
            </p>
            <h5 class=""text-decoration-underline"" id=""review"">Review </h5>
            <p>
                Morgan Tellwright (Owner) will review this policy and related procedures on an annual basis, or as required, and will make adjustments as necessary to ensure that it continues to meet the needs of all employees.
            </p>
            <p>
                Enquiries: Enquiries about this policy and related procedures can be made to Morgan Tellwright (Owner) or the Safety Coordinator.
            </p>";

        /// <summary>
        /// The right-hand column, also emitted as raw markup. Each button's onclick is a plain HTML
        /// attribute run by the browser, not a Blazor event, so clicks never reach the component or
        /// cause a re-render. 'policystatement' is the id of the h3 set in BuildRenderTree, and the
        /// other eight ids are the h5 ids in PolicyBody. If getElementById finds nothing, it
        /// returns null and the scrollIntoView call throws in the browser, so every id here must
        /// exist on the rendered page.
        /// </summary>
        private const string TableOfContents = @"<div class=""col-4""><div class=""sticky-top toc""><nav id=""navbar"" class=""h-100 flex-column align-items-stretch pe-4 border-end""><nav class=""nav nav-pills flex-column"">
                        <button class=""nav-link"" onclick=""document.getElementById('policystatement').scrollIntoView({behavior:'smooth', block:'start'})"">Policy Statement</button>
                        <button class=""nav-link"" onclick=""document.getElementById('application').scrollIntoView({behavior:'smooth', block:'start'})"">Application</button>
                        <button class=""nav-link"" onclick=""document.getElementById('definitions').scrollIntoView({behavior:'smooth', block:'start'})"">Definitions</button>
                        <button class=""nav-link"" onclick=""document.getElementById('responsibilities').scrollIntoView({behavior:'smooth', block:'start'})"">Responsibilities</button>
                        <button class=""nav-link"" onclick=""document.getElementById('procedures').scrollIntoView({behavior:'smooth', block:'start'})"">Procedures for Accommodation</button>
                        <button class=""nav-link"" onclick=""document.getElementById('employees').scrollIntoView({behavior:'smooth', block:'start'})"">Employees</button>
                        <button class=""nav-link"" onclick=""document.getElementById('appeals').scrollIntoView({behavior:'smooth', block:'start'})"">Appeals</button>
                        <button class=""nav-link"" onclick=""document.getElementById('privacy').scrollIntoView({behavior:'smooth', block:'start'})"">Privacy and Confidentiality</button>
                        <button class=""nav-link"" onclick=""document.getElementById('review').scrollIntoView({behavior:'smooth', block:'start'})"">Review</button></nav></nav></div></div>";

        /// <summary>
        /// Builds the page by hand with sequence numbers instead of Razor markup. The numbers must
        /// stay fixed for each source position and rise in source order, because the renderer diffs
        /// successive renders by them; reusing or reordering them can make it patch the wrong
        /// nodes. Each OpenElement needs a matching CloseElement in reverse order: five elements
        /// open here, and one of them opens only when a back link is shown.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row justify-content-between");

            // The left column, holding the heading followed by the whole policy body.
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col-lg-6 policy");
            builder.OpenElement(6, "h3");
            builder.AddAttribute(7, "class", "mb-5 mt-2");
            // This id is the scroll target of the first table of contents button, so it has to
            // stay 'policystatement'.
            builder.AddAttribute(8, "id", "policystatement");
            // This check runs on every render, so the arrow appears or disappears as the history
            // changes. Numbers 9 to 11 stay reserved even when the branch is skipped, so the title
            // that follows keeps number 12 in both cases.
            if (PageHistoryStates.CanGoBack())
            {
                builder.OpenElement(9, "a");
                // The href is used exactly as GetGoBackPage returns it; the anchor wraps only the
                // icon, so the title text after it is not part of the link.
                builder.AddAttribute(10, "href", PageHistoryStates.GetGoBackPage());
                // This renders as an empty i element unless a stylesheet on the page defines those
                // icon classes.
                builder.AddMarkupContent(11, "<i class=\"bi bi-arrow-left-circle-fill\"></i>");
                builder.CloseElement();
            }
            // The leading space separates the title from the arrow; this line sits outside the if,
            // so the title shows with or without the link.
            builder.AddMarkupContent(12, " ACCOMMODATION POLICY");
            builder.CloseElement();
            // Inserted into the left column after the h3 is closed, so the policy sections sit
            // below the heading in the same column.
            builder.AddMarkupContent(13, PolicyBody);
            builder.CloseElement();

            // Added after the left column closes but before the row closes, so the table of
            // contents becomes the row's second column; the row's justify-content-between class
            // pushes the two columns apart.
            builder.AddMarkupContent(14, TableOfContents);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Runs once, before the first render. Nothing here is awaited, so the method completes
        /// synchronously, and the history already holds this route when BuildRenderTree first calls
        /// CanGoBack. The string must match the Route attribute exactly.
        /// </summary>
        protected override async Task OnInitializedAsync() {
            PageHistoryStates.AddPageToHistory("/policies/AP");
        }
    }
}
