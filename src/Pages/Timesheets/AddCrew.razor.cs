/*
 * Lets an authorized user build and save the crew list of the person named by the userId route
 * value. On initialization it fetches all active users, then that person's record, whose CrewList
 * becomes the working copy. The Add and Remove buttons edit CrewList.CrewMembers in memory and
 * clear saved. The candidate lists reread CrewList on every render, so a user moves between the
 * employee list and the crew with no separate bookkeeping. Save posts CrewList and, on a non-null
 * reply, adopts the returned list and sets saved, which swaps the Save button for a Close button
 * back to the timesheet page.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JalvoDor.Pages.Timesheets;

/// <summary>
/// Access needs one of the two listed roles. The optional queryString segment is only carried
/// through to the Close button's navigation target.
/// </summary>
[Authorize(Roles = "Admin, Timesheet")]
[Route("/addcrew/{userId}/{queryString?}")]
public class AddCrew : ComponentBase
{
    [CascadingParameter]
    public Task<AuthenticationState> AuthState { get; set; }
    
    [Inject]
    private NavigationManager NavManager { get; set; }

    [Inject]
    private ICrewListEndpoint CrewListEndpoint { get; set; }

    [Inject]
    private IUserEndpoint UserEndpoint { get; set; }

    [Inject]
    private ITimesheetEndpoint TimesheetEndpoint { get; set; }

    /// <summary>
    /// Id of the person whose crew is edited. It is passed to GetUserById, picks out the crew-lead
    /// row, and completes each edit link.
    /// </summary>
    [Parameter]
    public string userId { get; set; }

    /// <summary>
    /// Optional trailing route segment, appended unchanged to /newtimesheet/ when Close is clicked.
    /// When it is absent, string concatenation with null leaves the target as just /newtimesheet/.
    /// </summary>
    [Parameter]
    public string queryString { get; set; }
    /// <summary>
    /// Record of the person named by userId. Its CrewList supplies the working crew, and its Id
    /// becomes CrewLeadId whenever a member is added.
    /// </summary>
    private UserModel userModel = new UserModel();

    /// <summary>
    /// All active users returned at startup. It stays the unfiltered source for myUserList and is
    /// the value the render checks for null.
    /// </summary>
    List<UserModel> userList = new List<UserModel>();

    /// <summary>
    /// Recomputed on every access: users whose Id is not already in the crew and who are not
    /// archived, sorted by first name. Because it reads CrewList each time, adding a member hides
    /// that user on the next render and removing one shows them again.
    /// </summary>
    private List<UserModel> myUserList => userList
        .Where(x => CrewList.CrewMembers.Any(p => p.crewMember.Id == x.Id) == false && x.Archived == false)
        .OrderBy(x => x.FirstName)
        .ToList();

    /// <summary>
    /// Starts true and is false only while GetActiveUsers is awaited, so the spinner appears only
    /// in that window.
    /// </summary>
    private bool loaded = true;

    /// <summary>
    /// Starts empty, and every string contains the empty string, so FilteredList shows all
    /// candidates until something is typed.
    /// </summary>
    public string searchText = "";

    /// <summary>
    /// Case-insensitive substring match on "FirstName LastName" joined by one space, so a search
    /// can span both names. For FirstName "Ann" and LastName "Park", the uppercased "ANN PARK"
    /// contains "N P", so the row stays.
    /// </summary>
    private List<UserModel> FilteredList => myUserList
        .Where(x => (x.FirstName + " " + x.LastName).ToUpper().Contains(searchText.ToUpper()))
        .OrderBy(x => x.FirstName)
        .ToList();

    /// <summary>
    /// The working crew that the Add and Remove handlers edit and that renders under Selected Crew.
    /// It is replaced by userModel.CrewList on load and by the server's reply after a successful
    /// save.
    /// </summary>
    private CrewListModel CrewList = new CrewListModel();
    private List<CrewMemberModel> CrewMembers = new List<CrewMemberModel>();
    List<UserModel> myCrewList = new List<UserModel>();

    /// <summary>
    /// True when CrewList matches the last load or save. It starts true and is cleared by any add
    /// or remove. It decides between Save and Close and whether edit links appear.
    /// </summary>
    public bool saved = true;
    string? errorMessage;
    string? infoMessage;
    string? warningMessage;

    /// <summary>
    /// Active users are fetched before the user record, so loaded covers only the first call.
    /// CrewList is then taken straight from the returned record.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        var authState = await AuthState;

        loaded = false;

        userList = await CrewListEndpoint.GetActiveUsers();

        loaded = true;

        userModel = await TimesheetEndpoint.GetUserById(userId);

        CrewList = userModel.CrewList;
    }

    private void AddCrewMember(UserModel user)
    {
        // Builds a copy carrying only the id, names, email and archived flag, instead of adding
        // the listed UserModel itself.
        UserModel newCrewMember = new UserModel
            {
                Id = user.Id,
                FirstName = user.FirstName,
                LastName = user.LastName,
                EmailAddress = user.EmailAddress,
                Archived = user.Archived,
            };

        infoMessage = "Adding " + user.FirstName;

        // Marks the crew as changed, which shows the Save button and hides the edit links until a
        // save succeeds.
        saved = false;

        myUserList.Remove(user);

        // Every add stamps CrewLeadId with the page user's Id, so a list saved after any addition
        // names that user as lead.
        CrewList.CrewLeadId = userModel.Id;

        // New members start with a ProRate of 1.
        CrewList.CrewMembers.Add(new CrewMemberModel
        {
            crewMember = newCrewMember,
            ProRate = 1
        });

        // Two-pass ordering. First, the stable descending sort moves IsLead members to the front;
        // then the first element is kept and the rest are sorted by first name. Example: [Bo, Lee
        // (lead), Al] becomes [Lee, Bo, Al], then [Lee, Al, Bo]. If no member has IsLead set,
        // whichever member was first stays first and is left out of the name sort.
        CrewList.CrewMembers = CrewList.CrewMembers.OrderByDescending(x => x.crewMember.IsLead ? 1 : 0).ToList();
        CrewList.CrewMembers = CrewList.CrewMembers.Take(1).Concat(CrewList.CrewMembers.Skip(1).OrderBy(x => x.crewMember.FirstName)).ToList();
    }

    private void RemoveCrewMember(CrewMemberModel crewMember)
    {
        infoMessage = "Removing " + crewMember.crewMember.FirstName;

        saved = false;

        CrewList.CrewMembers?.Remove(crewMember);

        myUserList.Add(crewMember.crewMember);

        // Same lead-first, then by-first-name ordering as after an add, so both handlers leave the
        // list in one order.
        CrewList.CrewMembers = CrewList.CrewMembers.OrderByDescending(x => x.crewMember.IsLead ? 1 : 0).ToList();
        CrewList.CrewMembers = CrewList.CrewMembers.Take(1).Concat(CrewList.CrewMembers.Skip(1).OrderBy(x => x.crewMember.FirstName)).ToList();
    }

    /// <summary>
    /// Posts the whole working crew. A non-null reply counts as success and replaces CrewList, so
    /// later edits act on the server's copy. A null reply leaves the local edits and the saved flag
    /// as they were and shows an error instead.
    /// </summary>
    private async Task SaveCrewList()
    {
        // Clears any earlier failure, so a retry that succeeds removes the red banner.
        errorMessage = "";

        var result = await CrewListEndpoint.AddCrew(CrewList);

        if(result != null)
        {
            CrewList = result;
            saved = true;
        }
        else
        {
            infoMessage = "";
            errorMessage = "Your crew list was not updated.";
        }   
    }

    /// <summary>
    /// Markup is emitted in this order: alerts, the Selected Crew section, the Save or Close
    /// button, the search box, then the employee list. Each branch has its own sequence numbers,
    /// which Blazor's diffing uses to tell the saved and unsaved layouts apart.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!string.IsNullOrWhiteSpace(errorMessage))
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "alert alert-danger sticky-top");
            builder.AddAttribute(2, "role", "alert");
            builder.AddContent(3, errorMessage);
            builder.CloseElement();
        }

        if (!string.IsNullOrWhiteSpace(infoMessage))
        {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "alert alert-info sticky-top");
            builder.AddAttribute(6, "role", "alert");
            builder.AddContent(7, infoMessage);
            // Appended to the info text, so the banner reads, for example, "Adding Ann - click
            // save when you are done!".
            builder.AddMarkupContent(8, " - click save when you are done!\r\n    ");
            builder.CloseElement();
        }

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "container-fluid");
        builder.AddMarkupContent(11, "<div class=\"row justify-content-between\"><div class=\"col-lg-4\"><h2>Selected Crew</h2></div></div>");

        // Reads CrewList.CrewMembers directly, so it must be a list here. An empty list shows the
        // "No crew selected." message instead.
        if (CrewList.CrewMembers.Count > 0)
        {
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "row mb-3 mt-3");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "col-lg-4");
            builder.OpenElement(16, "ul");
            builder.AddAttribute(17, "class", "list-group");

            foreach (CrewMemberModel crewmember in CrewList.CrewMembers)
            {
                // The lead row is picked by matching the member's Id to the route userId, not by
                // IsLead. It gets no remove button, so the lead cannot be dropped from this page.
                if (crewmember.crewMember.Id == userId)
                {
                    // The edit link is rendered only in the saved state; unsaved rows show just
                    // the name.
                    if (saved)
                    {
                        builder.OpenElement(18, "li");
                        builder.AddAttribute(19, "class", "list-group-item");
                        builder.AddMarkupContent(20, "<span class=\"me-2\">Crew Lead:  </span> ");
                        builder.OpenElement(21, "div");
                        builder.AddAttribute(22, "class", "d-inline-block");
                        builder.AddContent(23, crewmember.crewMember.FirstName);
                        builder.AddContent(24, " ");
                        builder.AddContent(25, crewmember.crewMember.LastName);
                        builder.CloseElement();
                        builder.AddContent(26, " ");
                        builder.OpenElement(27, "a");
                        builder.AddAttribute(28, "class", "ms-3");
                        // The link combines the crew-member record's own Id with the route userId,
                        // as editcrewmember/{member Id}/{userId}.
                        builder.AddAttribute(29, "href", "editcrewmember/" + crewmember.Id.ToString() + "/" + userId);
                        builder.AddMarkupContent(30, "<i class=\"bi bi-pencil-square fs-3 float-end\"></i>");
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(31, "li");
                        builder.AddAttribute(32, "class", "list-group-item");
                        builder.AddMarkupContent(33, "<span class=\"me-2\">Crew Lead:  </span> ");
                        builder.OpenElement(34, "div");
                        builder.AddAttribute(35, "class", "d-inline-block");
                        builder.AddContent(36, crewmember.crewMember.FirstName);
                        builder.AddContent(37, " ");
                        builder.AddContent(38, crewmember.crewMember.LastName);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }
                else
                {
                    if (saved)
                    {
                        builder.OpenElement(39, "li");
                        builder.AddAttribute(40, "class", "list-group-item");
                        builder.OpenElement(41, "button");
                        builder.AddAttribute(42, "id", "btn_removecrew");
                        builder.AddAttribute(43, "class", "btn btn-outline-danger fs-6 me-3");
                        // Each lambda captures this pass's crewmember, since a C# foreach variable
                        // is fresh on every iteration, so every X removes its own row.
                        builder.AddAttribute(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveCrewMember(crewmember)));
                        builder.AddContent(45, "X");
                        builder.CloseElement();
                        builder.OpenElement(46, "div");
                        builder.AddAttribute(47, "class", "d-inline-block");
                        builder.AddContent(48, crewmember.crewMember.FirstName);
                        builder.AddContent(49, " ");
                        builder.AddContent(50, crewmember.crewMember.LastName);
                        builder.CloseElement();
                        builder.OpenElement(51, "a");
                        builder.AddAttribute(52, "class", "ms-3");
                        builder.AddAttribute(53, "href", "editcrewmember/" + crewmember.Id.ToString() + "/" + userId);
                        builder.AddMarkupContent(54, "<i class=\"bi bi-pencil-square fs-3 float-end\"></i>");
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(55, "li");
                        builder.AddAttribute(56, "class", "list-group-item");
                        builder.OpenElement(57, "button");
                        builder.AddAttribute(58, "id", "btn_removecrew");
                        builder.AddAttribute(59, "class", "btn btn-outline-danger fs-6 me-3");
                        builder.AddAttribute(60, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveCrewMember(crewmember)));
                        builder.AddContent(61, "X");
                        builder.CloseElement();
                        builder.AddContent(62, " ");
                        builder.OpenElement(63, "div");
                        builder.AddAttribute(64, "class", "d-inline-block");
                        builder.AddContent(65, crewmember.crewMember.FirstName);
                        builder.AddContent(66, " ");
                        builder.AddContent(67, crewmember.crewMember.LastName);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        else
        {
            builder.AddMarkupContent(68, "<div class=\"row mt-5\"><div class=\"col\"><p>No crew selected.</p></div></div>");
        }

        builder.CloseElement();

        builder.AddMarkupContent(69, "\r\n\r\n");

        builder.OpenElement(70, "div");
        builder.AddAttribute(71, "class", "container-fluid");

        // Unsaved changes show Save. Once saved, the same spot shows Close, which navigates to
        // /newtimesheet/ with queryString appended.
        if (!saved)
        {
            builder.OpenElement(72, "div");
            builder.AddAttribute(73, "class", "row mt-5 mb-5");
            builder.OpenElement(74, "div");
            builder.AddAttribute(75, "class", "col-lg-4 text-right");
            builder.OpenElement(76, "button");
            builder.AddAttribute(77, "id", "btn_savecrewlist");
            builder.AddAttribute(78, "type", "submit");
            builder.AddAttribute(79, "class", "btn btn-primary");
            builder.AddAttribute(80, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveCrewList));
            builder.AddContent(81, "Save");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(82, "div");
            builder.AddAttribute(83, "class", "row mt-5 mb-5");
            builder.OpenElement(84, "div");
            builder.AddAttribute(85, "class", "col-lg-4 text-right");
            builder.OpenElement(86, "button");
            builder.AddAttribute(87, "id", "btn_savecrewlist");
            builder.AddAttribute(88, "type", "submit");
            builder.AddAttribute(89, "class", "btn btn-success");
            builder.AddAttribute(90, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NavManager.NavigateTo("/newtimesheet/" + queryString)));
            builder.AddContent(91, "Close");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.AddMarkupContent(92, "<div class=\"row mt-3 mb-3 justify-content-between\"><div class=\"col-lg-4\"><h2>Employee List</h2></div></div>\r\n    \r\n    \r\n\r\n    ");

        builder.OpenElement(93, "div");
        builder.AddAttribute(94, "class", "row mt-3 mb-3");
        builder.OpenElement(95, "div");
        builder.AddAttribute(96, "class", "col-lg-4");
        builder.OpenElement(97, "input");
        builder.AddAttribute(98, "type", "search");
        builder.AddAttribute(99, "class", "form-control ds-input");
        builder.AddAttribute(100, "id", "search-input");
        builder.AddAttribute(101, "placeholder", "Search crew list...");
        builder.AddAttribute(102, "aria-label", "Search crew list...");
        builder.AddAttribute(103, "autocomplete", "off");
        builder.AddAttribute(104, "value", BindConverter.FormatValue(searchText));
        // Binds on oninput rather than onchange, so searchText and the filtered list update on
        // every keystroke.
        builder.AddAttribute(105, "oninput", EventCallback.Factory.CreateBinder(this, (string value) => searchText = value, searchText));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        if (!loaded)
        {
            builder.AddMarkupContent(106, "<div class=\"spinner-grow text-dark\" role=\"status\"><span class=\"sr-only\"></span></div>");
        }

        // userList is null only if GetActiveUsers returned null. Otherwise the list renders, even
        // when it is empty.
        if (userList == null)
        {
            builder.AddMarkupContent(107, "<div class=\"row\"><p>No employees have been loaded.</p></div>");
        }
        else
        {
            builder.OpenElement(108, "div");
            builder.AddAttribute(109, "class", "row");
            builder.OpenElement(110, "div");
            builder.AddAttribute(111, "class", "col-lg-4");
            builder.OpenElement(112, "ul");
            builder.AddAttribute(113, "class", "list-group mb-5");

            // Rows come from FilteredList, so they leave out current crew members and archived
            // users and follow the search text.
            foreach (UserModel user in FilteredList)
            {
                builder.OpenElement(114, "li");
                builder.AddAttribute(115, "class", "list-group-item " + (user.Archived ? "list-group-item list-group-item-secondary" : ""));
                builder.OpenElement(116, "button");
                builder.AddAttribute(117, "id", "btn_addcrew");
                builder.AddAttribute(118, "class", "btn btn-outline-primary me-2");
                // Captures this row's user. The click adds a copy of it to the crew, and the row
                // drops out on the next render.
                builder.AddAttribute(119, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddCrewMember(user)));
                builder.AddContent(120, "Add");
                builder.CloseElement();
                builder.AddContent(121, " ");
                builder.AddContent(122, user.FirstName);
                builder.AddContent(123, " ");
                builder.AddContent(124, user.LastName);
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
