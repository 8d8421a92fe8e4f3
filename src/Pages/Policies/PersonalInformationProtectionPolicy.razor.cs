/*
 * Renders a fixed personal information protection policy page as a Blazor component whose render
 * tree is built by hand. Initialization records the page's route in the injected history object.
 * Each render then builds a Bootstrap container and row holding two columns. The left column holds
 * a heading with an optional back link followed by the 48 constant HTML fragments in Sections,
 * written in array order. The right column is a sticky table of contents whose buttons scroll to
 * heading ids inside those fragments. Apart from the back link, which reads the history at render
 * time, the output comes entirely from constants, so every render yields the same tree.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies;

[Route("/policies/PIP")]
public class PersonalInformationProtectionPolicy : ComponentBase
{
    /// <summary>
    /// Back arrow markup placed inside the optional link; it is passed through AddMarkupContent, so
    /// its tags reach the browser unescaped.
    /// </summary>
    private const string BackIcon = "<i class=\"bi bi-arrow-left-circle-fill\"></i>";

    /// <summary>
    /// Title text with leading spaces and a trailing line break kept as literal markup; the browser
    /// collapses the whitespace inside the h3.
    /// </summary>
    private const string Title = "                 PERSONAL INFORMATION PROTECTION POLICY\r\n            ";

    /// <summary>
    /// The policy body as ordered HTML fragments, one render frame each. Every h5 heading is
    /// followed by the paragraphs and lists belonging to it, so reordering entries moves text
    /// between sections on the page. The ten h5 entries that carry an id are the targets of the ten
    /// buttons in TableOfContents. There are 48 entries, so with the 12 + i numbering in
    /// BuildRenderTree they occupy sequence numbers 12 through 59.
    /// </summary>
    private static readonly string[] Sections =
    {
        "\r\n            <hr>\r\n            ",
        "<h5 class=\"text-decoration-underline\" id=\"policystatement\">Policy Statement</h5>\r\n            ",
        "<p>\r\n                At Dorvanix Resource Consultants, we are committed to providing our employees with a safe and respectful working environment. As providing this environment involves the collection, use and disclosure of some personal information about our employees, protecting their personal information is one of our highest priorities.\r\n            </p>\r\n            ",
        "<p>\r\n                While we have always respected our employees privacy and safeguarded their personal information, we have strengthened our commitment to protecting personal information as a result of <i>British Columbia’s Personal Information Protection Act</i> (PIPA). PIPA, which came into effect on January 1, 2004, sets out the ground rules for how B.C. businesses and not-for-profit organizations may collect, use and disclose personal information.\r\n            </p>\r\n            ",
        "<p>\r\n                We will inform our employees of why and how we collect, use and disclose their personal information, obtain their consent where required, and only handle their personal information in a manner that a reasonable person would consider appropriate in the circumstances.\r\n            </p>\r\n            ",
        "<p>\r\n                This Personal Information Protection Policy, in compliance with PIPA, outlines the principles and practices we will follow in protecting employees’ personal information. Our privacy commitment includes ensuring the accuracy, confidentiality, and security of our employees’ personal information and allowing our employees to request access to, and correction of, their personal information.\r\n            </p>\r\n\r\n            ",
        "<h5 class=\"text-decoration-underline\" id=\"definitions\">Definitions</h5>\r\n            ",
        "<p><i>Personal Information</i> –means information about an identifiable individual, including name, age, home address\r\n                and phone number, social insurance number, medical information, education, employment information.  Personal information does not include contact information (described below).\r\n            </p>\r\n            ",
        "<p><i>Contact information</i> – means information that would enable an individual to be contacted at a place of business and includes name, position name or title, business telephone number, business address, business email or business fax number.  Contact information is not covered by this policy or PIPA.\r\n            </p>\r\n            ",
        "<p><i>Privacy Officer</i> – means the individual designated responsibility for ensuring that Dorvanix Resource Consultants complies with this policy and PIPA.\r\n            </p>\r\n            ",
        "<h5 id=\"policy1collectingpersonalinformation\">Policy 1 – Collecting Personal Information:</h5>\r\n            ",
        "<p>\r\n                Unless the purposes for collecting personal information are obvious and the employee voluntarily provides his or her personal information for those purposes, we will communicate the purposes for which personal information is being collected, either orally or in writing, before or at the time of collection.\r\n            </p>\r\n            ",
        "<p class=\"ms-3\"><i>1.1</i> - We will only collect employee information that is necessary to fulfill the following purposes:\r\n            </p>\r\n            ",
        "<ul><li>To verify identity eg. Name, Telephone number, home address and birthdate</li>\r\n                <li>For payroll eg. SIN number, Direct Deposit banking information</li>\r\n                <li>Proof of training & certification eg. Drivers license and abstract</li>\r\n                <li>Medical info for emergencies eg. allergies, previous injuries</li>\r\n                <li>To meet regulatory requirements</li></ul>\r\n\r\n            ",
        "<h5 class=\"text-decoration-underline\" id=\"policy2consent\">Policy 2 - Consent</h5>\r\n            ",
        "<p class=\"ms-3\"><i>2.1</i> - We will obtain employee consent to collect, use or disclose personal information (except where, as noted below, we are authorized to do so without consent).\r\n            </p>\r\n            ",
        "<p class=\"ms-3\"><i>2.2</i> - Consent can be provided orally, in writing, or electronically, through an authorized representative,  or it can be implied where the purpose for collecting using or disclosing the personal information would be considered obvious and the employee voluntarily provides personal information for that purpose.\r\n            </p>\r\n            ",
        "<p class=\"ms-3\"><i>2.3</i> - Consent may also be implied where a employee is given notice and a reasonable opportunity to opt-out of his or her personal information being used for mail-outs, the marketing of new services or products, fundraising and the employee does not opt-out.\r\n            </p>\r\n            ",
        "<p class=\"ms-3\"><i>2.4</i> - Subject to certain exceptions (e.g., the personal information is necessary to provide the service or product, or the withdrawal of consent would frustrate the performance of a legal obligation), employees can withhold or withdraw their consent for Dorvanix Resource Consultants to use their personal information in certain ways.  An employee’s decision to withhold or withdraw their consent to certain uses of personal information may restrict our ability to provide a particular service or product.  If so, we will explain the situation to assist the employee in making the decision.\r\n            </p>\r\n            ",
        "<p class=\"ms-3\"><i>2.5</i> - We may collect, use or disclose personal information without the employee’s knowledge or consent in compliance with sections 12, 15 and 18 of PIPA. Some examples include:\r\n            </p>\r\n            ",
        "<ul><li>When the collection, use or disclosure of personal information is permitted or required by law</li>\r\n                <li>In an emergency that threatens an individual's life, health, or personal security</li>\r\n                <li>When the personal information is available from a public source (e.g., a telephone directory)</li>\r\n                <li>When we require legal advice from a lawyer</li>\r\n                <li>For the purposes of collecting a debt</li>\r\n                <li>To protect ourselves from fraud</li>\r\n                <li>To investigate an anticipated breach of an agreement or a contravention of </li></ul>\r\n\r\n            ",
        "<h5 class=\"text-decoration-underline\" id=\"policy3usinganddisclosingpersonalinformation\">Policy 3 – Using and Disclosing Personal Information</h5>\r\n\r\n            ",
        "<p class=\"ms-3\"><i>3.1</i> - We will only use or disclose employee personal information where necessary to fulfill the purposes identified at the time of collection, or for a purpose reasonably related to those purposes\r\n            </p>\r\n            ",
        "<p class=\"ms-3\"><i>3.2</i> - We will not use or disclose employee personal information for any additional purpose unless we obtain consent to do so.\r\n            </p>\r\n            ",
        "<p class=\"ms-3\"><i>3.3</i> - We will not sell employee lists or personal information to other parties.\r\n            </p>\r\n\r\n            ",
        "<h5 class=\"text-decoration-underline\" id=\"policy4retainingpersonalinformation\">Policy 4 – Retaining Personal Information</h5>\r\n\r\n            ",
        "<p class=\"ms-3\"><i>4.1</i> - If we use employee personal information to make a decision that directly affects the employee, we will retain that personal information for at least one year so that the employee has a reasonable opportunity to request access to it.\r\n            </p>\r\n            ",
        "<p class=\"ms-3\"><i>4.2</i> - Subject to policy 4.1, we will retain employee personal information only as long as necessary to fulfill the dentified purposes or a legal or business purpose.\r\n            </p>\r\n\r\n            ",
        "<h5 class=\"text-decoration-underline\" id=\"policya5ensuringaccuracyofpersonalinformation\">Policy 5 – Ensuring Accuracy of Personal Information</h5>\r\n\r\n            ",
        "<p class=\"ms-3\"><i>5.1</i> - We will make reasonable efforts to ensure that employee personal information is accurate and complete where it may be used to make a decision about the employee or disclosed to another organization.\r\n            </p>\r\n            ",
        "<p class=\"ms-3\"><i>5.2</i> - Employees may request correction to their personal information in order to ensure its accuracy and completeness.  A request to correct personal information must be made in writing and provide sufficient detail to identify the personal information and the correction being sought.\r\n                A request to correct personal information should be forwarded to the Privacy Officer.\r\n            </p>\r\n            ",
        "<p class=\"ms-3\"><i>5.3</i> - If the personal information is demonstrated to be inaccurate or incomplete, we will correct the information as required and send the corrected information to any organization to which we disclosed the personal information in the previous year.  If the correction is not made, we will note the employees’ correction request in the file.\r\n            </p>\r\n\r\n            ",
        "<h5 class=\"text-decoration-underline\" id=\"policy6securingpersonalinformation\">Policy 6 – Securing Personal Information</h5>\r\n\r\n            ",
        "<p class=\"ms-3\"><i>6.1</i> - We are committed to ensuring the security of employee personal information in order to protect it from unauthorized access, collection, use, disclosure, copying, modification or disposal or similar risks.\r\n            </p>\r\n            ",
        "<p class=\"ms-3\"><i>6.2</i> - The following security measures will be followed to ensure that employee personal information is appropriately protected:\r\n            </p>\r\n            ",
        "<ul><li>The use of locked filing cabinets</li>\r\n                <li>The use of user IDs and passwords</li>\r\n                <li>Restricting employee access to personal information as appropriate (i.e., only those that need to know will have access)</li>\r\n                <li>Contractually requiring any service providers to provide comparable security measures.</li></ul>\r\n            ",
        "<p class=\"ms-3\"><i>6.3</i> - We will use appropriate security measures when destroying employee's personal information such as shredding documents and deleting electronically stored information.\r\n            </p>\r\n            ",
        "<p class=\"ms-3\"><i>6.4</i> - We will continually review and update our security policies and controls as technology changes to ensure ongoing personal information security.\r\n            </p>\r\n\r\n            ",
        "<h5 class=\"text-decoration-underline\" id=\"policy7providingemployeesaccesstopersonalinformation\">Policy 7 – Providing Employees Access to Personal Information</h5>\r\n\r\n            ",
        "<p class=\"ms-3\"><i>7.1</i> -  Employees have a right to access their personal information, subject to limited exceptions in accordance with section 23 of PIPA.  For example: solicitor-client privilege, situations where disclosure would reveal personal information about another individual, health and safety concerns.\r\n            </p>\r\n            ",
        "<p class=\"ms-3\"><i>7.2</i> - A request to access personal information must be made in writing and provide sufficient detail to identifythe personal information being sought. A request to access personal information should be forwarded to the Privacy Officer.\r\n            </p>\r\n            ",
        "<p class=\"ms-3\"><i>7.3</i> - Upon request, we will also tell employees how we use their personal information and to whom it has been disclosed if applicable.\r\n            </p>\r\n            ",
        "<p class=\"ms-3\"><i>7.4</i> - We will make the requested information available within 30 business days, or provide written notice of an extension where additional time is required to fulfill the request.\r\n            </p>\r\n            ",
        "<p class=\"ms-3\"><i>7.5</i> - A minimal fee may be charged for providing access to personal information.  Where a fee may apply, we will inform the employee of the cost and request further direction from the employee on whether or not we should proceed with the request.\r\n            </p>\r\n            ",
        "<p class=\"ms-3\"><i>7.6</i> - If a request is refused in full or in part, we will notify the employee in writing, providing the reasons for refusal and the recourse available to the employee.\r\n            </p>\r\n\r\n            ",
        "<h5 class=\"text-decoration-underline\" id=\"policy8questionsandcomplaints\">Policy 8 - Questions and Complaints</h5>\r\n\r\n            ",
        "<p class=\"ms-3\"><i>8.1</i> - The Privacy Officer is responsible for ensuring Dorvanix Resource Consultants’s compliance with this policy and the <i>Personal Information Protection Act</i>.\r\n            </p>\r\n            ",
        "<p class=\"ms-3\"><i>8.2</i> - Employees should direct any complaints, concerns or questions regarding Dorvanix Resource Consultants’s compliance in writing to the Privacy Officer. If the Privacy Officer is unable to resolve the concern, the employee may also write to the Information and Privacy Commissioner of British Columbia.\r\n            </p>"
    };

    /// <summary>
    /// Right-hand navigation column with one button per headed section. Each inline onclick calls
    /// getElementById with an id that must match an h5 id in Sections character for character,
    /// including its odd spelling. The browser then smooth-scrolls that heading to the top of the
    /// view. The click is handled entirely in the page script, so no C# event handler or re-render
    /// is involved.
    /// </summary>
    private const string TableOfContents =
        "<div class=\"col-4\"><div class=\"sticky-top toc\"><nav id=\"navbar\" class=\"h-100 flex-column align-items-stretch pe-4 border-end\"><nav class=\"nav nav-pills flex-column\"><button class=\"nav-link\" onclick=\"document.getElementById('policystatement').scrollIntoView({behavior:'smooth', block:'start'})\">Policy Statement</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('definitions').scrollIntoView({behavior:'smooth', block:'start'})\">Definitions</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('policy1collectingpersonalinformation').scrollIntoView({behavior:'smooth', block:'start'})\">Policy 1 - Collecting Personal Information</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('policy2consent').scrollIntoView({behavior:'smooth', block:'start'})\">Policy 2 - Consent</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('policy3usinganddisclosingpersonalinformation').scrollIntoView({behavior:'smooth', block:'start'})\">Policy 3 - Using and Disclosing Personal Information</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('policy4retainingpersonalinformation').scrollIntoView({behavior:'smooth', block:'start'})\">Policy 4 - Retaining Personal Information</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('policya5ensuringaccuracyofpersonalinformation').scrollIntoView({behavior:'smooth', block:'start'})\">Policy 5 - Ensuring Accuracy of Personal Information</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('policy6securingpersonalinformation').scrollIntoView({behavior:'smooth', block:'start'})\">Policy 6 - Securing Personal Information</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('policy7providingemployeesaccesstopersonalinformation').scrollIntoView({behavior:'smooth', block:'start'})\">Policy 7 - Providing Employees Accesss to Personal Information</button>\r\n                        <button class=\"nav-link\" onclick=\"document.getElementById('policy8questionsandcomplaints').scrollIntoView({behavior:'smooth', block:'start'})\">Policy 8 - Questions and Complaints</button></nav></nav></div></div>";

    /// <summary>
    /// Builds the page in one pass with fixed sequence numbers per position, which let the renderer
    /// match frames between renders. The numbers run 0 to 5 for the container, row and column, 6 to
    /// 11 for the heading, 12 to 59 for Sections, and 60 and 61 for the trailing content. Elements
    /// are closed in the reverse order they were opened, so the heading and sections sit inside the
    /// column and the table of contents sits beside it in the row.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "container-fluid");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "row justify-content-between");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "col-lg-6 policy");
        // Called while the column element is still open, so the h3 becomes the first child of the
        // column, ahead of every section.
        RenderHeading(builder);
        // Writes the fragments in array order, giving each a distinct number 12 + i. The last one,
        // at index 47, takes 59, directly below the 60 used after the loop.
        for (var i = 0; i < Sections.Length; i++)
        {
            // Each fragment goes in as raw markup, so the tags inside the strings become real
            // elements rather than visible text.
            builder.AddMarkupContent(12 + i, Sections[i]);
        }
        // Closes the col-lg-6 policy column; everything added after this belongs to the row
        // instead.
        builder.CloseElement();
        // Whitespace markup between the two columns, numbered just past the last section.
        builder.AddMarkupContent(60, "\r\n        ");
        // Adds the navigation column as a second child of the row; the row's
        // justify-content-between class pushes the two columns apart.
        builder.AddMarkupContent(61, TableOfContents);
        // Closes the row, and the next call closes the container; three elements were opened at
        // the top and three are closed here.
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Emits the page heading using sequence numbers 6 to 11, which sit between the column's class
    /// attribute (5) and the first section (12). The back link is written only when the history
    /// reports somewhere to return to. When it is skipped, numbers 8 to 10 are absent for that
    /// render, and the renderer pairs the remaining frames by their ascending numbers.
    /// </summary>
    private void RenderHeading(RenderTreeBuilder builder)
    {
        builder.OpenElement(6, "h3");
        builder.AddAttribute(7, "class", "mb-5 mt-2");
        // When the history offers no page to return to, no link is written and the h3 holds only
        // the title text.
        if (PageHistoryStates.CanGoBack())
        {
            builder.OpenElement(8, "a");
            // The link target is whatever GetGoBackPage returns at the moment of rendering.
            builder.AddAttribute(9, "href", PageHistoryStates.GetGoBackPage());
            builder.AddMarkupContent(10, BackIcon);
            builder.CloseElement();
        }
        // The title comes after the optional link, so the icon, when present, appears to the left
        // of the heading text.
        builder.AddMarkupContent(11, Title);
        builder.CloseElement();
    }

    /// <summary>
    /// Runs once, before the first render, so the route is already recorded by the time
    /// RenderHeading first calls CanGoBack. The path string must be kept equal to the Route
    /// attribute on the class.
    /// </summary>
    protected override Task OnInitializedAsync()
    {
        PageHistoryStates.AddPageToHistory("/policies/PIP");
        return base.OnInitializedAsync();
    }

    /// <summary>
    /// Filled in by dependency injection when the component is created, before OnInitializedAsync
    /// first uses it.
    /// </summary>
    [Inject]
    private PageHistoryState PageHistoryStates { get; set; }
}
