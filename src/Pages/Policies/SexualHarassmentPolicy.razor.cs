/*
 * Renders a fixed sexual-harassment policy page as a Blazor component that writes its own render
 * tree instead of using Razor markup. The layout is a Bootstrap row with a six-unit text column
 * and a four-unit sticky table of contents. PageHistoryState is the one piece of shared state.
 * OnInitializedAsync adds this page's route to it, and the render then uses it to decide whether a
 * back link appears and where it points. The render builds only the wrapper and heading as
 * diffable elements. All policy text and the contents column are inserted as raw HTML, and the
 * contents buttons scroll to heading ids through inline browser script.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies;

/// <summary>
/// Must match the literal passed to AddPageToHistory below. Otherwise the history stores a path
/// that is not the one this page is served at.
/// </summary>
[Route("/policies/SHP")]
public class SexualHarassmentPolicy : ComponentBase
{
    /// <summary>
    /// Injected before initialization and used without null checks, so PageHistoryState must be
    /// registered with the container. The registered lifetime decides whether the history outlives
    /// a single page.
    /// </summary>
    [Inject]
    private PageHistoryState PageHistoryStates { get; set; }

    /// <summary>
    /// Called on every render. The numeric first argument of each builder call is a fixed sequence
    /// number that increases down the method. Blazor's diff pairs frames by these numbers across
    /// renders. Computing them or reusing a number makes the diff mismatch frames or rebuild more
    /// than needed.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Opens the outer container; the final CloseElement in the method ends it.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "container-fluid");
        builder.OpenElement(2, "div");
        // The row spaces its two children apart, putting any leftover width between the columns.
        builder.AddAttribute(3, "class", "row justify-content-between");

        builder.OpenElement(4, "div");
        // Unlike a breakpoint-specific column class, col-6 keeps this column at half width on
        // every screen. Together with the col-4 contents column it uses 6 + 4 = 10 of the 12 grid
        // units, and justify-content-between places the remaining 2 between them.
        builder.AddAttribute(5, "class", "col-6 policy");

        // The heading contains the optional back link, then the title.
        builder.OpenElement(6, "h3");
        builder.AddAttribute(7, "class", "mb-5 mt-2");
        // Evaluated against the shared history each time the page renders. If it returns false,
        // frames 8 to 10 are skipped entirely. That is acceptable because the numbers that follow
        // are unchanged literals.
        if (PageHistoryStates.CanGoBack())
        {
            builder.OpenElement(8, "a");
            // An ordinary href taken from GetGoBackPage, so clicking it navigates forward to that
            // URL rather than popping browser history.
            builder.AddAttribute(9, "href", PageHistoryStates.GetGoBackPage());
            // The icon is the anchor's only content and therefore its only click target.
            builder.AddMarkupContent(10, "<i class=\"bi bi-arrow-left-circle-fill\"></i>");
            // The close stays inside the branch so opens and closes balance on both paths.
            builder.CloseElement();
        }
        // The whitespace around the title collapses in the browser to one space after the icon.
        builder.AddMarkupContent(11, "                SEXUAL HARASSMENT POLICY\r\n            ");
        builder.CloseElement();

        // From here on, every block is a raw markup frame that Blazor inserts as HTML without
        // diffing its inside. Editing any of them replaces that whole block in the DOM.
        builder.AddMarkupContent(12, "\r\n            <hr>\r\n            ");
        // First scroll target. Its id policystatement is named by the first contents button.
        builder.AddMarkupContent(13, "<h5 class=\"text-decoration-underline\" id=\"policystatement\">Policy Statement</h5>\r\n            ");
        builder.AddMarkupContent(14, "<p>\r\n                Our sexual harassment policy aims to protect men and women in our company from unwanted sexual advances and give them guidelines to report incidents. We will also explain how we handle claims, discipline sexual harassment and help victims recover.\r\n            </p>\r\n            ");
        builder.AddMarkupContent(15, "<p>\r\n                We won’t tolerate sexual harassment in our workplace in any shape or form. Our culture is based on mutual respect and collaboration. Sexual harassment is a serious violation of those principles.\r\n            </p>\r\n\r\n            ");
        // The application id is the target of the second contents button.
        builder.AddMarkupContent(16, "<h5 class=\"text-decoration-underline\" id=\"application\">Application</h5>\r\n            ");
        builder.AddMarkupContent(17, "<p>\r\n                This policy applies to every person in our company regardless of gender, sexual orientation, ethnicity, level, function, seniority, status or other protected characteristics. We are all obliged to comply with this policy.\r\n            </p>\r\n            ");
        builder.AddMarkupContent(18, "<p>\r\n                Also, we won’t tolerate sexual harassment from inside or outside of the company. Employees, contractors, clients and everyone interacting with our company are covered by the present policy.\r\n            </p>\r\n            ");
        // The policyelements heading sits inside a paragraph in this markup. Its id is still in
        // the DOM, so the third button can find it.
        builder.AddMarkupContent(19, "<p><h5 class=\"text-decoration-underline\" id=\"policyelements\">Policy Elements</h5>\r\n                What is sexual harassment?\r\n            </p>\r\n            ");
        builder.AddMarkupContent(20, "<p>\r\n                Sexual harassment has many forms of variable seriousness. A person sexually harasses someone when they,\r\n            </p>\r\n            ");
        // A single markup frame holds the entire list, so changing one item still replaces the
        // whole list in the DOM.
        builder.AddMarkupContent(21, "<ul><li>Insinuate, propose or demand sexual favors of any kind.</li>\r\n                <li>Invade another person’s personal space (e.g. inappropriate touching).</li>\r\n                <li>Stalk, intimidate, coerce or threaten another person to get them to engage in sexual acts.</li>\r\n                <li>Send or display sexually explicit objects or messages.</li>\r\n                <li>Comment on someone’s looks, dress, sexuality or gender in a derogatory or objectifying manner or a manner that makes them uncomfortable.</li>\r\n                <li>Make obscene comments, jokes or gestures that humiliate or offend someone.</li>\r\n                <li>Pursue or flirt with another person persistently without the other person’s willing participation. Also, flirting with someone at an inappropriate time (e.g. in a team meeting) is considered sexual harassment, even when these advances would have been welcome in a different setting. This is because such actions can harm a person’s professional reputation and expose them to further harassment.</li></ul>\r\n            ");
        builder.AddMarkupContent(22, "<p>\r\n                The most extreme form of sexual harassment is sexual assault. This is a serious crime and our company will support employees who want to press charges against offenders\r\n            </p>\r\n            ");
        // The long id here must match the fourth button character for character. The heading text
        // and the button label are separate strings and do not need to match.
        builder.AddMarkupContent(23, "<p><h5 class=\"text-decoration-underline\" id=\"ourcompanysrulesonsexualharassment\">Our Company's Rules on Sexual Harassment'</h5></p>\r\n            ");
        builder.AddMarkupContent(24, "<ul><li>No one has the right to sexually harass our employees. Any person in our company who is found guilty of serious harassment will be terminated. Also, if representatives of our clients sexually harass our employees, we will demand that the company they work for takes disciplinary action and/or refuse to work with this person in the future.</li>\r\n                <li>Sexual harassment is never too minor to be dealt with. Any kind of harassment can wear down employees and create a hostile workplace. We will hear every claim and discipline offenders appropriately.</li>\r\n                <li>Sexual harassment is about how we make others feel. Many do not consider behaviors like flirting or sexual comments to be sexual harassment, thinking they are too innocent to be labeled that way. If something you do makes your colleagues uncomfortable, or makes them feel unsafe, you must stop.</li>\r\n                <li>We assume every sexual harassment claim is legitimate unless proven otherwise. We listen to victims of sexual harassment and always conduct our investigations properly. Occasional false reports do not undermine this principle</li>\r\n                <li>We will not allow further victimization of harassed employees. We will fully support employees who were sexually harassed and will not take any adverse action against them. For example, we will not move them to positions with worse pay or benefits or allow others to retaliate against them.</li>\r\n                <li>Those who support or overlook sexual harassment are as much at fault as offenders. Supervisors and Crew Leads especially are obliged to prevent sexual harassment and act when they have suspicions or receive reports. Letting this behavior go on or encouraging it will bring about disciplinary action. Anyone who witnesses an incident of sexual harassment or has other kinds of proof should report to the Safety Coordinator or their supervisor.</li></ul>\r\n\r\n            ");
        // Target of the fifth contents button.
        builder.AddMarkupContent(25, "<h5 class=\"text-decoration-underline\" id=\"reportingsexualharassment\">Reporting Sexual Harassment</h5>\r\n            ");
        builder.AddMarkupContent(26, "<p>\r\n                If you are being sexually harassed (or suspect another person is being harassed), please report it to your supervisor, management, or safety coordinator. In serious cases like sexual assault, please call the police and inform management that you plan to press charges. We acknowledge it’s often hard to come forward about these issues, but we need your help to build a fair and safe workplace for you and your colleagues.\r\n            </p>\r\n            ");
        builder.AddMarkupContent(27, "<p>\r\n                If you want to report sexual harassment within our company, there are two options:\r\n            </p>\r\n            ");
        // The list of the two reporting options is static text; the component has no link or
        // handler attached to it.
        builder.AddMarkupContent(28, "<ul><li>Ask for an urgent meeting with your supervisor or safety coordinator.  Once in the meeting, explain the situation in as much detail as possible. If you have any hard evidence (e.g. emails), forward it or bring it with you to the meeting.</li>\r\n                <li>Send your complaint via email. If you address it to your supervisor, please attach any evidence or information that can be used in the investigation. The safety coordinator and your supervisor will discuss the issue and contact you as soon as possible.</li></ul>\r\n            ");
        builder.AddMarkupContent(29, "<p>\r\n                If you report assault to the police, our company will provide any possible support until the matter is resolved. In any case, we will ensure you are not victimized and that you have access to relevant evidence admissible in court, like security video footage or emails (without revealing confidential information about other employees.)\r\n            </p>\r\n\r\n            ");
        // Target of the sixth contents button.
        builder.AddMarkupContent(30, "<h5 class=\"text-decoration-underline\" id=\"inadvertentharassment\">Inadvertent Harassment</h5>\r\n            ");
        builder.AddMarkupContent(31, "<p>\r\n                Sometimes, people who harass others do not realize that their behavior is wrong. We understand this is possible, but that doesn’t make the perpetrator any less responsible for their action\r\n            </p>\r\n            ");
        builder.AddMarkupContent(32, "<p>\r\n                If you suspect that someone doesn’t realize their behavior is sexual harassment under the definition of this policy, let them know and ask them to stop. Do so preferably via email so you can have records. Please do not use this approach when:\r\n            </p>\r\n            ");
        builder.AddMarkupContent(33, "<ul><li>Your supervisor or client is the perpetrator.</li>\r\n                <li>Sexual harassment goes beyond the boundaries of off-hand comments, flirting or jokes</li></ul>\r\n            ");
        builder.AddMarkupContent(34, "<p>\r\n                In the above cases, report to your Safety Coordinator as soon as possible.\r\n            </p>\r\n            ");
        // Target of the seventh button; the heading and the opening sentence share one paragraph
        // frame.
        builder.AddMarkupContent(35, "<p><h5 class=\"text-decoration-underline\" id=\"disciplinaryactionandrepeatoffenders\">Disciplinary Action and Repeat Offenders</h5>\r\n                Employees who are found guilty of sexual assault will be terminated after the first complaint and investigation.\r\n            </p>\r\n            ");
        builder.AddMarkupContent(36, "<p>\r\n                Employees who are found guilty of sexual harassment (but not assault) the first time may:\r\n            </p>\r\n            ");
        builder.AddMarkupContent(37, "<ul><li>Be reprimanded and fined.</li>\r\n                <li>May be terminated from their position.</li>\r\n                <li>Be moved to a different position within the company</li>\r\n                <li>Get a “below expectations” performance review.</li></ul>\r\n            ");
        builder.AddMarkupContent(38, "<p>\r\n                We may also transfer harassers or take other appropriate action to protect their victims. We apply these disciplinary actions uniformly. Employees of any sexual orientation or other protected characteristics will be penalized the same way for the same offenses.\r\n            </p>\r\n            ");
        // The managementresponsibilities id is the eighth button's target.
        builder.AddMarkupContent(39, "<p><h5 class=\"text-decoration-underline\" id=\"managementresponsibilities\">Management Responsibilities</h5>\r\n                First and foremost, management and supervisors should try to prevent sexual harassment by building a culture of respect and trust. But, when sexual harassment occurs and an employee makes a complaint, both supervisors and managers must act immediately.\r\n            </p>\r\n            ");
        builder.AddMarkupContent(40, "<p>\r\n                When Management receives a complaint that an employee harasses another employee, they will:\r\n            </p>\r\n            ");
        // The ordered steps of the complaint process exist only as displayed list items; the
        // component enforces none of them.
        builder.AddMarkupContent(41, "<ul><li>Ask for as many details and information as possible from the person or people making the complaint.</li>\r\n                <li>Keep copies of the report with dates, times and details of incidents and any possible evidence in a confidential file (separate from the personnel file.) Management should update this file with all future actions and conversations regarding this complaint.</li>\r\n                <li>Launch an investigation. If the matter is complex, the management person can defer to a more senior manager.</li>\r\n                <li>Check if there have been similar reports on the same person.</li>\r\n                <li>Inform the harassed employees of our company’s procedures and their options to take legal action if appropriate.</li>\r\n                <li>Consider the wishes of the harassed employee. Some might want the matter to be resolved informally and discreetly, while others might expect more radical actions (e.g. transferring the perpetrator.) Management should consider the circumstances and decide on appropriate action</li>\r\n                <li>Contact the harasser and set up a meeting to explain the complaint and explicitly ask for this behavior to stop, or,</li>\r\n                <li>Arrange for mediation sessions with the two employees (harasser and perpetrator) to resolve the issue, if the harassed employee agrees or,</li>\r\n                <li>Launch a disciplinary process depending on the severity of the harassment. In cases of sexual assault or coercing someone to sexual favors under threats, we will terminate the harasser immediately. We will terminate employees who are found guilty in a court of law of sexually assaulting another employee, even if management has not conducted its own investigation.</li></ul>\r\n            ");
        builder.AddMarkupContent(42, "<p>\r\n                Supervisor or managers must not, under any circumstances, blame the victim, conceal a report or discourage employees from reporting sexual harassment. If a supervisor or a manager behaves that way, please phone or send an email to Jordan Ellery.\r\n            </p>\r\n            ");
        builder.AddMarkupContent(43, "<p>\r\n                We welcome any feedback or complaints about our procedures and how our employees handled each case.\r\n            </p>\r\n            ");
        // The helpingharassmentvictims id is matched by the ninth button, whose label is written
        // separately in the contents markup.
        builder.AddMarkupContent(44, "<p><h5 class=\"text-decoration-underline\" id=\"helpingharassmentvictims\">Helpiing Harassment Victims</h5>\r\n\r\n                <ul><li>Talk to a friend that you trust.</li>\r\n                    <li>Asking your insurance provider whether they cover mental health services.</li></ul></p>\r\n\r\n            ");
        // Last scroll target. Its id speakupwelisten pairs with the tenth and final button.
        builder.AddMarkupContent(45, "<h5 class=\"text-decoration-underline\" id=\"speakupwelisten\">Speak Up We Listen</h5>\r\n            ");
        builder.AddMarkupContent(46, "<p>\r\n                Sexual harassment can exhaust those who endure it. Speaking up about this issue is often tough for fear of not being heard or upsetting others\r\n            </p>\r\n            ");
        builder.AddMarkupContent(47, "<p>\r\n                Please don’t let these fears deter you. Our company will do everything possible to stop sexual harassment and any other kind of harassment from happening, while supporting harassed employees. We need to know what’s going on so we can act on it. And by raising your voice on this issue, you help our company create a happy workplace and thrive\r\n            </p>\r\n            ");
        // The closing acknowledgement is displayed text only. Nothing in this component records or
        // submits agreement.
        builder.AddMarkupContent(48, "<p class=\"fst-italic\">\r\n                I confirm that I have read this policy and that I agree to adhere to the terms set out in the Policy.\r\n            </p>");
        // Closes the text column, so the contents column becomes its sibling in the row.
        builder.CloseElement();

        // Whitespace-only markup between the columns, with no layout effect.
        builder.AddMarkupContent(49, "\r\n        ");
        // Ten buttons, one for each of the ten heading ids above. Clicks run inline JavaScript
        // that smoothly scrolls the target to the top of the viewport, without any Blazor event
        // handling or re-render. If an id here has no matching heading, getElementById returns
        // null and that button throws a script error instead of scrolling.
        builder.AddMarkupContent(50, "<div class=\"col-4\"><div class=\"sticky-top toc\"><nav id=\"navbar\" class=\"h-100 flex-column align-items-stretch pe-4 border-end\"><nav class=\"nav nav-pills flex-column\"><button class=\"nav-link\" onclick=\"document.getElementById('policystatement').scrollIntoView({behavior:'smooth', block:'start'})\">Policy Statement</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('application').scrollIntoView({behavior:'smooth', block:'start'})\">Application</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('policyelements').scrollIntoView({behavior:'smooth', block:'start'})\">Policy Elements</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('ourcompanysrulesonsexualharassment').scrollIntoView({behavior:'smooth', block:'start'})\">Our Company's Rules on Sexual Harassment</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('reportingsexualharassment').scrollIntoView({behavior:'smooth', block:'start'})\">Reporting Sexual Harassment</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('inadvertentharassment').scrollIntoView({behavior:'smooth', block:'start'})\">Inadvertent Harassment</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('disciplinaryactionandrepeatoffenders').scrollIntoView({behavior:'smooth', block:'start'})\">Disciplinary Action and Repeat Offenders</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('managementresponsibilities').scrollIntoView({behavior:'smooth', block:'start'})\">Management Responsibilities</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('helpingharassmentvictims').scrollIntoView({behavior:'smooth', block:'start'})\">Helping Harassment Victims</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('speakupwelisten').scrollIntoView({behavior:'smooth', block:'start'})\">Speak Up We Listen</button></nav></nav></div></div>");

        // Closes the row; the next call closes the outer container. With the back link shown there
        // are five opens and five closes, and without it four of each.
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Runs once for each new component instance, before its first render. The method awaits
    /// nothing, so it completes synchronously and the first render already sees this page in the
    /// history.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // Uses the same literal as the Route attribute. Each new visit creates an instance that
        // calls this again, and PageHistoryState decides what happens to repeated entries.
        PageHistoryStates.AddPageToHistory("/policies/SHP");
    }
}
