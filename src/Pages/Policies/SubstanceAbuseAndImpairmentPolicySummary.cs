/*
 * Renders a fixed policy summary and acknowledgement page at /policies/SAIP as a Blazor component
 * built by hand in BuildRenderTree rather than from a Razor template. The page text lives in a
 * static array of HTML fragments, written out in order inside a Bootstrap grid column. An injected
 * page-history service is shared by the two lifecycle methods: initialization records this route,
 * and rendering asks the same service whether a back link can be shown and where it should point.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies
{
    [Route("/policies/SAIP")]
    public class SubstanceAbuseAndImpairmentPolicySummary : ComponentBase
    {
        /// <summary>
        /// Each entry becomes one paragraph, in array order, and is inserted as raw markup rather
        /// than as text, which is why inline strong tags render the numbers in bold. Any text added
        /// here is parsed as HTML, so a literal less-than sign or ampersand must be written as an
        /// entity.
        /// </summary>
        private static readonly string[] Paragraphs =
        {
            "It is important to know that Dorvanix Resource Consultants Ltd. (“the Company” or “Dorvanix”) has a legal obligation to " +
            "ensure that our Employees work in a safe environment. This Policy is intended to help ensure safety but also to " +
            "help Employees whose use of Drugs or Alcohol represents a threat to their health and to the safety of others. This " +
            "Policy, in conjunction with education, training, testing, and Employee Assistance, will help us to meet our " +
            "obligations and our objective of helping those in need.",

            "The attached Substance Abuse and Impairment Policy, including Appendix “A” (hereinafter referred to as the “Policy”) " +
            "sets out the expectations, processes and procedures relative to our program. This Summary is designed to provide a " +
            "snapshot of the program for your referral and is being provided to you along with a complete Policy. Interpretation of this " +
            "Summary is subject to the provisions of the Policy and if a conflict should arise, the words and meanings in the Policy shall " +
            "prevail.",

            "I understand that as a condition of employment, or continued employment, with the Company that I must be part of this " +
            "program and I consent to, among other measures, Drug and Alcohol testing under certain, specified, circumstances as set " +
            "out in the Policy.",

            "<strong>1.</strong>  I acknowledge that I have been informed of the Policy including information concerning the effects of " +
            "Alcohol and Drugs on an individual’s health, work, and personal life, including signs and symptoms and where to " +
            "get help for myself or a co-worker if needed.",

            "<strong>2.</strong>  I acknowledge that I have been informed that the Company’s testing program includes Post Incident, Return to " +
            "Duty, Follow Up and Reasonable Cause Drug and Alcohol testing as set out in the Policy and I confirm that I " +
            "understand the different testing scenarios.",

            "<strong>3.</strong>  I understand and agree that I must abide by the terms of the Policy to ensure my health and safety, the safety of " +
            "my fellow workers, protection of the environment and protection of the Company’s reputation.",

            "<strong>4.</strong>  I understand that, while the Policy is remedial in nature, if I breach the Policy I may be subject to corrective " +
            "action up to and including termination.",

            "<strong>5.</strong>  Subject only to specific exceptions set out in the Policy, I understand that I am not allowed to transport, possess, " +
            "consume or sell Alcohol or Drugs (prescription or otherwise) which may impair my motor or cognitive skills at any " +
            "time while on duty or while on Company Property and that a Search may be carried out where there are " +
            "reasonable and probable grounds to believe that I have acted contrary to this provision.",

            "<strong>6.</strong> I understand and agree that I must report to work, and while at work remain, Fit for Duty and must be free from " +
            "impairment from the use of Drugs or Alcohol (including Medications) or any other cause.",

            "<strong>7.</strong>  I understand that I must immediately report any suspension of my driver’s license to my Supervisor if having a " +
            "driver’s license is required for my job, or I am operating a Company Vehicle (or a Vehicle owned by a client) at the " +
            "time that the suspension is issued.",

            "<strong>8.</strong> I understand that if I am involved in a Triggering Incident that I must report the Triggering Incident to my " +
            "supervisor immediately and that failure to do so may result in disciplinary action up to and including termination. I " +
            "further understand that I am not to consume any Alcohol or Drug, including Medications unless prescribed by a " +
            "doctor, prior to being notified of the decision to test – such decision to be made and notification of same provided " +
            "as soon as is practicable.",

            "<strong>9.</strong> I understand that the Policy may be changed from time to time and that proper notification through existing " +
            "procedures will be provided to me if and when such changes are made.",

            "<strong>10.</strong>I acknowledge and agree that if I engage in Prohibited Conduct that I will, as a condition of continued employment, " +
            "and if I am requested to do so, execute the Notice of Suspension  and that I will abide " +
            "by the terms set out therein. I understand and agree that I may refuse to execute the Notice of Suspension but " +
            "that doing so may have the same effect as tendering my immediate resignation and that I will not be entitled to " +
            "further compensation or claim.",

            "<strong>11.</strong> Due to the nature of our operations on client worksites and projects, the Company may be obligated to " +
            "advise clients of any Employee who has engaged in Prohibited Conduct on the client’s worksite or while " +
            "carrying out client business and share the results of any testing stemming from application of this Policy " +
            "with the client. This provision specifically applies to SoldeRio and Harbour Woodlands LP but other " +
            "clients may develop similar requirements in the future. Such information will be shared with clients on a " +
            "need to know basis so that the client’s supervisors and managers may, where necessary, more closely " +
            "monitor Employees who have engaged in Prohibited Conduct. I also acknowledge that test results will be " +
            "provided to a Company representative and shared with the Company’s Substance Abuse Professional, if I " +
            "am referred to the same.",

            "I agree to adhere to the terms set out in the Policy and as reflected in this Summary."
        };

        /// <summary>
        /// Filled in by dependency injection before initialization runs, and read by both methods
        /// below, so a PageHistoryState service has to be registered for this page to work.
        /// </summary>
        [Inject]
        PageHistoryState PageHistoryStates { get; set; }

        /// <summary>
        /// Builds the element tree directly. Each OpenElement is paired with a CloseElement, and
        /// the sequence numbers are fixed literals so the renderer's diff can match frames from one
        /// render to the next.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Uses Bootstrap layout classes: a fluid container holds a row whose single
            // eight-column cell carries the policy styling.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row justify-content-between");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col-8 policy");

            builder.OpenElement(6, "h3");
            builder.AddAttribute(7, "class", "mb-5 mt-2");
            // Emits the back arrow only when the history service reports an earlier page. When it
            // is skipped, sequence numbers 8 to 10 are absent and the title still uses 11, so
            // positions stay stable in both cases.
            if (PageHistoryStates.CanGoBack())
            {
                builder.OpenElement(8, "a");
                // Sets the link target to whatever earlier route the service returns, so going
                // back is a plain anchor href.
                builder.AddAttribute(9, "href", PageHistoryStates.GetGoBackPage());
                builder.AddMarkupContent(10, "<i class=\"bi bi-arrow-left-circle-fill\"></i>");
                builder.CloseElement();
            }
            // The leading space separates the title from the icon. The br tag forces the line
            // break, while the CRLF in the string is only whitespace in HTML.
            builder.AddMarkupContent(11, " SUBSTANCE ABUSE AND IMPAIRMENT POLICY SUMMARY<br>\r\nAcknowledgement of Receipt:");
            // Closes the h3, so the rule and the paragraphs sit below the heading inside the
            // column.
            builder.CloseElement();

            builder.AddMarkupContent(12, "<hr>");

            // Every iteration shares sequence number 13 because all come from one source position.
            // The diff then matches paragraphs by their order, which holds because the shown code
            // never changes the array.
            foreach (var paragraph in Paragraphs)
            {
                // The p wrapper is added here rather than inside the strings, so entries should
                // hold only inline content.
                builder.AddMarkupContent(13, "<p>" + paragraph + "</p>");
            }

            // Closes, in order, the col-8 column, the row and the fluid container opened at the
            // top.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Passes this page's route to the history service before the first render. The string must
        /// match the Route attribute for the history to point back here. The method contains no
        /// await, so it completes synchronously.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            PageHistoryStates.AddPageToHistory("/policies/SAIP");
        }


    }
}
