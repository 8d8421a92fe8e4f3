/*
 * Renders the company equipment policy page as a Blazor component built by hand in BuildRenderTree
 * instead of from Razor markup. Before the first render, OnInitializedAsync records this page's
 * path in the injected PageHistoryState. BuildRenderTree then asks the same service whether a back
 * link should appear and where it points. The policy text and a side table of contents are HTML
 * constants written straight into the tree, so the back arrow in the heading is the only part that
 * changes. Each button in TableOfContents scrolls to an element id defined in PolicyBody.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies;

/// <summary>
/// Makes the component routable at this path; the same string is passed to AddPageToHistory below,
/// so change both together.
/// </summary>
[Route("/policies/CEP")]
public class CompanyEquipmentPolicy : ComponentBase
{
    /// <summary>
    /// Raw HTML emitted through AddMarkupContent, so it is inserted without HTML-encoding and must
    /// stay well-formed markup; doubled quotes are verbatim-string escapes for one quote character.
    /// The id on each h5 heading is a scroll target for TableOfContents, so renaming an id means
    /// changing the matching getElementById argument there as well.
    /// </summary>
    private const string PolicyBody = @"
<hr>
<h5 class=""text-decoration-underline"" id=""useofequipment"">Use of Equipment</h5>
<p>
    All Company property – including desks, storage areas, work areas, lockers, file cabinets, credenzas, computer systems, office telephones, cellular telephones, modems, facsimile machines, duplicating machines, copying machines and vehicles – must be used properly and maintained in good working order.   Employees who lose, steal, or misuse Company property may be personally liable for replacing or repairing the item.
</p>
<p>
    The Company reserves the right, at all times and without further notice, to inspect and search all Company property for the purpose of determining whether this policy or any other policy of the Company has been violated, or when an inspection and investigation is necessary for purposes of promoting safety in the workplace or compliance with state and federal laws. These inspections may be conducted during or outside of business hours and in the presence or absence of the affected employee.
</p>
<p>
    Whether information is entered or sent during or outside of working time, employees have no right of privacy as to any information or file maintained in or on Company property or transmitted or stored through Company computer systems, voice mail, e-mail or other technical resources. If, during your employment, you perform or transmit work on Company computer systems or other technical resources, your work may be subject to the investigation, search and review of others in accordance with this policy. In addition, any electronically stored communications that you either send to or receive from others may be retrieved and reviewed when doing so serves the legitimate business interests and obligations of the Company.
</p>
<p>
    Employees should use the computer systems only for business purposes. Using e-mail or the Internet for personal, non-business, purposes is prohibited during working time (as that term is defined in the Solicitation/Distribution of Literature section below).
</p>
<p>
    Employees may access only electronic files or programs that they have permission to enter. Unauthorized copying or use of computer software exposes both the Company and the individual employee to substantial fines and/or imprisonment. Therefore, employees may not load personal software onto the Company’s computer system/ ipads and may not copy software from the Company for personal use. All employees must contact the safety coordinator to install any software on the Company’s computer system.
</p>
<p>
    Unauthorized review, duplication, dissemination, removal, installation, damage or alteration of files, passwords, computer systems or programs, or other property of the Company, or improper use of information obtained by unauthorized means, will not be tolerated.
</p>
<p>
    Messages stored and/or transmitted by voice mail or e-mail must not contain content that may reasonably be considered offensive or disruptive to any employee. Offensive content would include, but not be limited to, sexual comments or images, racial slurs, gender-specific comments or any comments or images that would offend someone on the basis of his or her age, sexual orientation, religious or political beliefs, national origin or disability.
</p>
<h5 id=""unacceptableuseofinternet"">Unacceptable Use of the Internet</h5>
<p>
    In addition to the requirements stated above, use of the Internet must not disrupt the operation of the Company network or the networks of other users, and must not interfere with the productivity of any employee. Copyrighted materials belonging to entities other than this Company may not be transmitted by employees on the Internet. One copy of copyrighted material may be downloaded for an employee’s personal use in research if pre-approved by the employee’s manager. Employees are not permitted to copy, transfer, rename, add or delete information or programs belonging to other users unless given express permission to do so by the owner of such information or programs.
</p>
<p>
    Employees should be aware that harassment of any kind is prohibited. No messages with derogatory or inflammatory remarks about an individual or group’s age, disability, gender, race, religion, national origin, physical attributes, sexual preference or any other classification protected by federal, state or local law will be transmitted.
</p>
<h5 class=""text-decoration-underline"" id=""employeeresponsibilities"">Employee Responsibilities</h5>
<p>
    Employees will be given an electronic password when granted access to the Internet, ipads, or the Company’s electronic mail system. Employees may not change these passwords
</p>
<p>
    Each employee is responsible for the content of all text, audio or images that they place or send over the Internet. All messages communicated on the Internet should have your name attached. No messages will be transmitted under an assumed name. Employees or other users may not attempt to obscure the origin of any message. Employees who wish to express personal opinions on the Internet are encouraged to obtain their own user names on other Internet systems.
</p>
<p>
    To prevent computer viruses from being transmitted through the system, employees are
    not authorized to download any software onto their computer or any drive in that computer.
</p>
<h5 id=""computerandsystemsecurity"">Computer and System Security</h5>
<p>
    All computers and the data stored on them are and remain at all times the property of the Company. As such, all messages created, sent or retrieved over the Internet or the Company’s electronic mail system are the property of the Company, and should be considered public information.   The Company reserves the right to retrieve and read any message composed, sent or received on the Company’s computer equipment and electronic mail system. Employees should be aware that, even when a message is deleted or erased, it is still possible to recreate the message; therefore, ultimate privacy of a message cannot be ensured to anyone. Accordingly, Internet and electronic mail messages are public communication and are not private. Furthermore, all communications, including text and images, can be disclosed to law enforcement or other third parties without prior consent of, or notice to, the sender or the receiver.
</p>
<h5 id=""violations"">Violations</h5>
<p>
    Violations of any guidelines listed above may result in disciplinary action up to and including termination. In addition, the Company may advise appropriate legal officials of any illegal violations. This policy is in no way intended to modify the at-will nature of employment with the Company.
</p>
<h5 class=""text-decoration-underline"" id=""solicitation/distributionofliterature"">Solicitation/Distribution of Literature</h5>
<p>
    The Company has established rules applicable to all employees that govern solicitation or distribution of written material during working time and entry onto the premises and work areas. All employees are expected to comply strictly with these Company rules
</p>
<ul>
    <li>
        No employee shall solicit or promote support for any cause or organization during his or her working time or during the working time of the employee or employees at whom such activity is directed.
    </li>
    <li>
        No employee shall distribute or circulate any written or printed material in work areas at any time, or during his or her working time, or during the working time of the employee or employees at whom such activity is directed.
    </li>
    <li>
        Under no circumstances will non-employees be permitted to solicit or to distribute written material for any purpose on Company property.
    </li>
</ul>
<p>
    As used in this policy, “working time” includes all time for which an employee is paid and/or is scheduled to be performing services for the Company. It does not include break periods, meal periods or periods in which an employee is not performing and is not scheduled to be performing services or work for the Company.
</p>";

    /// <summary>
    /// Bootstrap column holding a sticky nav; each button carries an inline onclick that the
    /// browser runs directly, because markup content is not wired to Blazor events. If an id here
    /// matches no element in PolicyBody, getElementById returns null and that button's click throws
    /// in the browser instead of scrolling.
    /// </summary>
    private const string TableOfContents = @"
<div class=""col-4"">
    <div class=""sticky-top toc"">
        <nav id=""navbar"" class=""h-100 flex-column align-items-stretch pe-4 border-end"">
            <nav class=""nav nav-pills flex-column"">
                <button class=""nav-link"" onclick=""document.getElementById('useofequipment').scrollIntoView({behavior:'smooth', block:'start'})"">Use of Equipment</button>
                <button class=""nav-link"" onclick=""document.getElementById('unacceptableuseofinternet').scrollIntoView({behavior:'smooth', block:'start'})"">Unacceptable Use of the Internet</button>
                <button class=""nav-link"" onclick=""document.getElementById('employeeresponsibilities').scrollIntoView({behavior:'smooth', block:'start'})"">Employee Responsibilities</button>
                <button class=""nav-link"" onclick=""document.getElementById('computerandsystemsecurity').scrollIntoView({behavior:'smooth', block:'start'})"">Computer and System Security</button>
                <button class=""nav-link"" onclick=""document.getElementById('violations').scrollIntoView({behavior:'smooth', block:'start'})"">Violations</button>
                <button class=""nav-link"" onclick=""document.getElementById('solicitation/distributionofliterature').scrollIntoView({behavior:'smooth', block:'start'})"">Solicitation/Distribution of Literature</button>
            </nav>
        </nav>
    </div>
</div>";

    /// <summary>
    /// Filled by the framework's dependency injection before initialization runs; if
    /// PageHistoryState is not registered as a service, the component cannot be created.
    /// </summary>
    [Inject] PageHistoryState PageHistoryStates { get; set; }

    /// <summary>
    /// The body contains no await, so the returned task is already complete and the framework
    /// renders only after it, which means this page is in the history before BuildRenderTree first
    /// calls CanGoBack.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        PageHistoryStates.AddPageToHistory("/policies/CEP");
    }

    /// <summary>
    /// Sequence numbers are fixed literals tied to their place in the source, and the renderer uses
    /// them to match old and new frames when diffing. Numbers 8 to 10 are skipped when there is no
    /// back link, which is allowed because the numbers only need to rise through the code and never
    /// change between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The outer container and the row are the first two open elements; the last two
        // CloseElement calls at the end of the method close them.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "container-fluid");
        builder.OpenElement(2, "div");
        // justify-content-between pushes the policy column and the table-of-contents column to
        // opposite sides of the row.
        builder.AddAttribute(3, "class", "row justify-content-between");

        // The policy column is half width on large screens (col-lg-6) and holds the heading and
        // the body.
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "col-lg-6 policy");
        builder.OpenElement(6, "h3");
        builder.AddAttribute(7, "class", "mb-5 mt-2");
        // The arrow link is added only when the history service allows going back; its href comes
        // from GetGoBackPage, so clicking it is an ordinary link navigation.
        if (PageHistoryStates.CanGoBack())
        {
            builder.OpenElement(8, "a");
            builder.AddAttribute(9, "href", PageHistoryStates.GetGoBackPage());
            // Added as markup so the i tag is rendered as an element, with Bootstrap Icons classes
            // drawing the arrow.
            builder.AddMarkupContent(10, "<i class=\"bi bi-arrow-left-circle-fill\"></i>");
            builder.CloseElement();
        }
        // AddContent HTML-encodes plain text; the leading space keeps the title apart from the
        // arrow icon.
        builder.AddContent(11, " DORVANIX COMPANY EQUIPMENT POLICY ");
        // CloseElement calls must mirror the open elements in reverse order: the link (inside the
        // if), then h3 here, the column, the row, and finally the container.
        builder.CloseElement();
        // The body goes after the heading and before the column closes, so the whole policy text
        // sits in the left column.
        builder.AddMarkupContent(12, PolicyBody);
        // Closes the policy column, so the table of contents that follows becomes a sibling column
        // in the same row.
        builder.CloseElement();

        // Added while the row is still open so the flex layout places it next to the policy
        // column.
        builder.AddMarkupContent(13, TableOfContents);

        builder.CloseElement();
        builder.CloseElement();
    }
}
