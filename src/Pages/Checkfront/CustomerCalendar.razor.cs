/*
 * Renders a booking grid for one campsite category over a chosen date range, with one row per site
 * and one column per day, as a Blazor component whose markup is built by hand in BuildRenderTree.
 * On initialization it reads the signed-in user's name-identifier claim, loads that user's
 * campsites and picks a category either from a lone campsite or from the route value. Changing the
 * campsite select or either date input runs GetBookings again. GetBookings rebuilds the day list,
 * fetches bookings for the category plus any related category, and sets the loaded flag and the
 * messages. The render methods only read that state.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

namespace JalvoDor.Pages.Checkfront
{
    /// <summary>
    /// The route value is a string: "0" means no category chosen, and any other value is parsed as
    /// an integer category id in OnInitializedAsync.
    /// </summary>
    [Route("/bookingindexcustomercalendar/{category}")]
    public class CustomerCalendar : ComponentBase
    {
        /// <summary>
        /// The same spinner is shown while the campsite list is empty and while a booking fetch is
        /// running.
        /// </summary>
        private const string SpinnerMarkup = "<div class=\"spinner-grow text-dark\" role=\"status\"><span class=\"sr-only\"></span></div>";

        private string errorMessage;
        private string infoMessage;
        [Inject]
        private ICheckfrontEndpoint CheckfrontEndpoint { get; set; }
        /// <summary>
        /// Starts true so nothing spins before the first fetch; GetBookings sets it false for the
        /// duration of a fetch and back to true on success or failure.
        /// </summary>
        private bool loaded = true;
        /// <summary>
        /// The default range is today through fourteen days later; because datelist includes both
        /// ends, that gives fifteen day columns.
        /// </summary>
        private DateTime minStartDate = DateTime.Today;
        private DateTime maxStartDate = DateTime.Today.AddDays(14);
        [Parameter]
        public string category { get; set; }

        private List<CampsiteModel> CampsiteList = new List<CampsiteModel>();
        /// <summary>
        /// Zero means no category is selected: the calendar is not rendered and GetBookings refuses
        /// to fetch.
        /// </summary>
        private int categoryID = 0;
        private List<CustomerBookingList> bookings = new List<CustomerBookingList>();
        private List<CustomerBookingList> FCFSbookings = new List<CustomerBookingList>();
        /// <summary>
        /// Holds one entry per day from minStartDate to maxStartDate inclusive, and drives both the
        /// header columns and the cell slots of every site row.
        /// </summary>
        private List<DateTime> datelist = new List<DateTime>();
        /// <summary>
        /// Stays empty when the user is not authenticated, and is passed to GetCampsitesForUser as
        /// is.
        /// </summary>
        private string userId = "";
        [CascadingParameter]
        public Task<AuthenticationState> AuthState { get; set; }

        /// <summary>
        /// Renders in order: the error alert, then the spinner while the campsite list is empty, or
        /// else the filter row followed by the calendar when a category is set. Sequence numbers
        /// are fixed per call site so that Blazor's diffing can match elements across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid");
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "alert alert-danger");
                builder.AddAttribute(4, "role", "alert");
                builder.AddContent(5, errorMessage);
                builder.CloseElement();
            }
            // An empty list keeps the spinner showing, so a user whose campsite lookup returns no
            // entries sees the spinner and not the filter row.
            if (CampsiteList?.Count == 0)
            {
                builder.AddMarkupContent(6, SpinnerMarkup);
            }
            else
            {
                RenderFilterRow(builder);
                if (categoryID != 0)
                {
                    RenderCalendar(builder);
                }
            }
            builder.CloseElement();
        }

        private void RenderFilterRow(RenderTreeBuilder builder)
        {
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "form-group row");
            builder.AddMarkupContent(9, "<label for=\"campaign\" class=\"col-md-1 col-form-label\">Campsites</label>\r\n            ");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "col-md-3");
            // With exactly one campsite a plain label replaces the select, which matches
            // OnInitializedAsync selecting that campsite automatically.
            if (CampsiteList.Count == 1)
            {
                builder.OpenElement(12, "label");
                builder.AddAttribute(13, "class", "col-form-label");
                builder.AddContent(14, CampsiteList[0].CampsiteName);
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(15, "select");
                builder.AddAttribute(16, "id", "campaign");
                builder.AddAttribute(17, "class", "form-select");
                builder.AddAttribute(18, "aria-label", "Campsites");
                // The raw option value goes to SetCategory, which ignores the placeholder value
                // "0".
                builder.AddAttribute(19, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, SetCategory));
                builder.OpenElement(20, "option");
                builder.AddAttribute(21, "value", "0");
                builder.AddContent(22, "Select One");
                builder.CloseElement();
                foreach (var campsite in CampsiteList)
                {
                    // The option matching the current categoryID is marked selected, so re-renders
                    // keep the choice visible.
                    if (campsite.CheckfrontCategoryId == categoryID)
                    {
                        builder.OpenElement(23, "option");
                        builder.AddAttribute(24, "value", campsite.CheckfrontCategoryId);
                        builder.AddAttribute(25, "selected");
                        builder.AddContent(26, campsite.CampsiteName);
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(27, "option");
                        builder.AddAttribute(28, "value", campsite.CheckfrontCategoryId);
                        builder.AddContent(29, campsite.CampsiteName);
                        builder.CloseElement();
                    }
                }
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(30, "\r\n            ");

            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "col-md-2");
            builder.OpenElement(33, "input");
            builder.AddAttribute(34, "class", "form-control");
            builder.AddAttribute(35, "type", "date");
            // HTML date inputs take values in yyyy-MM-dd form, and the value that comes back is
            // parsed by DateTime.TryParse in OnMinDateChanged.
            builder.AddAttribute(36, "value", MinStart.ToString("yyyy-MM-dd"));
            builder.AddAttribute(37, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnMinDateChanged));
            builder.CloseElement();
            builder.AddMarkupContent(38, "\r\n                ");
            builder.AddMarkupContent(39, "<small id=\"from\" class=\"form-text text-muted hide-on-print\">Start</small>");
            builder.CloseElement();
            builder.AddMarkupContent(40, "\r\n\r\n            ");

            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "col-md-2");
            builder.OpenElement(43, "input");
            builder.AddAttribute(44, "class", "form-control");
            builder.AddAttribute(45, "type", "date");
            builder.AddAttribute(46, "value", MaxStart.ToString("yyyy-MM-dd"));
            builder.AddAttribute(47, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnMaxDateChanged));
            builder.CloseElement();
            builder.AddMarkupContent(48, "\r\n                ");
            builder.AddMarkupContent(49, "<small id=\"to\" class=\"form-text text-muted hide-on-print\">End</small>");
            builder.CloseElement();
            builder.AddMarkupContent(50, "\r\n            ");

            builder.OpenElement(51, "div");
            builder.AddAttribute(52, "class", "col-md-2");
            // The links carry the current category so that switching views keeps it; with no
            // category selected they use 0.
            if (categoryID != 0)
            {
                string listLink = "bookingindex/" + categoryID.ToString();
                builder.OpenElement(53, "a");
                builder.AddAttribute(54, "href", listLink);
                builder.AddAttribute(55, "class", "hide-on-print");
                builder.AddContent(56, "List");
                builder.CloseElement();
                builder.AddMarkupContent(57, "\r\n                    <br>");
                string calendarLink = "bookingindexcalendar/" + categoryID.ToString();
                builder.OpenElement(58, "a");
                builder.AddAttribute(59, "href", calendarLink);
                builder.AddAttribute(60, "class", "hide-on-print");
                builder.AddContent(61, "Calendar");
                builder.CloseElement();
            }
            else
            {
                builder.AddMarkupContent(62, "<a href=\"bookingindex/0\" class=\"hide-on-print\">List</a>\r\n                    <br>\r\n                    ");
                builder.AddMarkupContent(63, "<a href=\"bookingindexcalendar/0\" class=\"hide-on-print\">Calendar</a>");
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderCalendar(RenderTreeBuilder builder)
        {
            builder.OpenElement(64, "div");
            builder.AddAttribute(65, "class", "row");
            builder.OpenElement(66, "div");
            builder.AddAttribute(67, "class", "col");
            if (!loaded)
            {
                builder.AddMarkupContent(68, SpinnerMarkup);
            }
            else
            {
                builder.OpenElement(69, "table");
                builder.AddAttribute(70, "class", "table table-sm table-bordered table-responsive");
                builder.OpenElement(71, "thead");
                builder.OpenElement(72, "tr");
                builder.AddMarkupContent(73, "<th scope=\"col\" width=\"5%\" class=\"header\">Site #</th>");
                // Each date adds one header column, so in every site row the colspans of the cells
                // RenderSiteRow emits have to add up to this same count.
                foreach (var date in datelist)
                {
                    builder.OpenElement(74, "th");
                    builder.AddAttribute(75, "scope", "col");
                    builder.AddAttribute(76, "width", "6%");
                    builder.AddContent(77, date.ToString("MMM dd"));
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(78, "\r\n                            ");
                builder.OpenElement(79, "tbody");
                foreach (var site in bookings)
                {
                    RenderSiteRow(builder, site);
                }
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Walks datelist day by day for one site. An active booking whose line item starts on the
        /// day emits one cell spanning through its end date. The days that cell covers are then
        /// skipped through daysToSkip. Only in the first column, a booking that began before the
        /// range and is still running gets a cell from that day to its end.
        /// </summary>
        private void RenderSiteRow(RenderTreeBuilder builder, CustomerBookingList site)
        {
            builder.OpenElement(80, "tr");
            builder.OpenElement(81, "td");
            builder.AddContent(82, site.sitename);
            builder.CloseElement();

            // A double because it holds span minus one, and span comes from TimeSpan.TotalDays.
            double daysToSkip = 0;
            foreach (var day in datelist)
            {
                bool cellRendered = false;
                // Days already covered by an earlier cell's colspan emit no cell of their own.
                if (daysToSkip > 0)
                {
                    daysToSkip--;
                    continue;
                }

                // The first active booking that matches the day wins; cellRendered stops a later
                // booking from adding a second cell for the same day.
                foreach (var booking in site.bookingList)
                {
                    if (cellRendered)
                    {
                        break;
                    }
                    // Only these three status codes are drawn; bookings with any other status
                    // leave the day to look empty.
                    bool isActive = booking.statusId == "PAID" || booking.statusId == "PART" || booking.statusId == "PEND";
                    if (!isActive)
                    {
                        continue;
                    }

                    // Comparing short-date strings ignores the time of day on both sides, so a
                    // start at any hour matches that calendar day.
                    var startingItem = booking.lineItems
                        .Where(x => DateTime.Parse(x.start).ToShortDateString() == day.ToShortDateString())
                        .FirstOrDefault();
                    if (startingItem != null)
                    {
                        // Example: a stay starting on the 3rd and ending on the 5th, both at
                        // midnight, gives 2 + 1 = 3 columns, and daysToSkip becomes 2 so the 4th
                        // and 5th emit nothing.
                        double span = (DateTime.Parse(startingItem.end) - DateTime.Parse(startingItem.start)).TotalDays + 1;
                        builder.OpenElement(83, "td");
                        builder.AddAttribute(84, "colspan", span);
                        builder.AddAttribute(85, "class", "bg-success text-white");
                        builder.AddContent(86, booking.firstName);
                        builder.AddContent(87, " ");
                        builder.AddContent(88, booking.lastName);
                        builder.AddMarkupContent(89, "\r\n                                                            ");
                        // The occupant text and its line break appear only when the occupant field
                        // is set.
                        builder.AddContent(90, booking.fields?.occupant != null ? "Occupant: " + booking.fields?.occupant : "");
                        if (booking.fields?.occupant != null)
                        {
                            builder.AddMarkupContent(91, "<br>");
                        }
                        builder.AddContent(92, "                                                            LP: ");
                        builder.AddContent(93, booking.fields?.licenseplate);
                        builder.CloseElement();
                        daysToSkip = span - 1;
                        cellRendered = true;
                    }
                    else if (datelist.IndexOf(day) == 0)
                    {
                        // Matches a line item that started strictly before this day and ends on it
                        // or later, so the booking is still running.
                        var ongoingItem = booking.lineItems
                            .Where(x => DateTime.Parse(x.start) < day && DateTime.Parse(x.end) >= day)
                            .FirstOrDefault();
                        if (ongoingItem != null)
                        {
                            // Example: if the first day is the 10th and the stay ends on the 12th
                            // at midnight, the span is 2 + 1 = 3 columns and the next two days are
                            // skipped.
                            double span = (DateTime.Parse(ongoingItem.end) - day).TotalDays + 1;
                            daysToSkip = span - 1;
                            builder.OpenElement(94, "td");
                            builder.AddAttribute(95, "colspan", span);
                            builder.AddAttribute(96, "class", "bg-success text-white");
                            builder.AddContent(97, booking.firstName);
                            builder.AddContent(98, " ");
                            builder.AddContent(99, booking.lastName);
                            builder.AddContent(100, " LP: ");
                            builder.AddContent(101, booking.fields?.licenseplate);
                            builder.CloseElement();
                            cellRendered = true;
                        }
                    }
                }

                // A day with no cell of its own and no pending skip gets an empty cell, which
                // keeps the row as wide as the header.
                if (daysToSkip == 0 && !cellRendered)
                {
                    builder.AddMarkupContent(102, "<td></td>");
                }
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Runs the steps in this order: authentication, then the campsite list, then category
        /// selection. The lone-campsite choice is made first, and a route category other than "0"
        /// then overrides it with a second fetch.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            var authState = await AuthState;

            if (authState.User.Identity.IsAuthenticated)
            {
                userId = authState.User.FindFirst(ClaimTypes.NameIdentifier).Value;
            }
            CampsiteList = await CheckfrontEndpoint.GetCampsitesForUser(userId, false);
            if (CampsiteList.Count() == 1)
            {
                categoryID = CampsiteList.FirstOrDefault().CheckfrontCategoryId;
                await GetBookings();
            }
            // The route value has to be an integer string here, because it is parsed with
            // int.Parse.
            if (category != "0")
            {
                categoryID = int.Parse(category);
                await GetBookings();
            }

        }

        private async Task SetCategory(ChangeEventArgs e)
        {
            // "0" is the placeholder option, so picking it leaves the current category and its
            // bookings unchanged.
            if (e.Value.ToString() != "0")
            {
                categoryID = int.Parse(e.Value.ToString());
                await GetBookings();
            }
        }
        private async Task SetMinDate(DateTime date)
        {
            minStartDate = date;
            await GetBookings();
        }
        private async Task SetMaxDate(DateTime date)
        {
            maxStartDate = date;
            await GetBookings();
        }

        /// <summary>
        /// A value that cannot be parsed, such as the empty value of a cleared date input, leaves
        /// the date unchanged and skips the reload.
        /// </summary>
        private async Task OnMinDateChanged(ChangeEventArgs e)
            => await (DateTime.TryParse(e.Value?.ToString(), out var date) ? SetMinDate(date) : Task.CompletedTask);
        private async Task OnMaxDateChanged(ChangeEventArgs e)
            => await (DateTime.TryParse(e.Value?.ToString(), out var date) ? SetMaxDate(date) : Task.CompletedTask);

        /// <summary>
        /// Setting MinStart or MaxStart only stores the value; unlike the input handlers it does
        /// not call GetBookings.
        /// </summary>
        public DateTime MinStart
        {
            get
            {
                return minStartDate;
            }
            set
            {
                minStartDate = value;
            }
        }
        public DateTime MaxStart
        {
            get
            {
                return maxStartDate;
            }
            set
            {
                maxStartDate = value;
            }
        }
        /// <summary>
        /// Clears bookings and both messages first, so a rejected or failed call shows no rows from
        /// an earlier selection. The two validation exits return before loaded is changed.
        /// </summary>
        private async Task GetBookings()
        {
            bookings = new();
            errorMessage = "";
            infoMessage = "";
            if (categoryID == 0)
            {
                errorMessage = "Please select a campsite";
                return;
            }
            // Equal dates pass this check and give a single-day calendar.
            if ((minStartDate > maxStartDate))
            {
                errorMessage = "Your start date must be before your end date";
                return;
            }
            try
            {
                loaded = false;
                datelist = new();
                // Example: from the 1st to the 3rd this adds the 1st, 2nd and 3rd, three entries
                // in all.
                for (var day = minStartDate; day <= maxStartDate; day = day.AddDays(1))
                {
                    datelist.Add(day);
                }
                bookings = await CheckfrontEndpoint.GetBookingsForCalendar(categoryID, minStartDate, maxStartDate);
                // Looks up the selected campsite's related category. When that category is
                // non-zero, its bookings for the same range are appended, and the list is sorted
                // by site name so the two sets form one site order.
                int relatedSite = CampsiteList.Where(x => x.CheckfrontCategoryId == categoryID).FirstOrDefault().RelatedCampsiteCategoryId;
                if (relatedSite != 0)
                {
                    FCFSbookings = await CheckfrontEndpoint.GetBookingsForCalendar(relatedSite, minStartDate, maxStartDate);
                    bookings.AddRange(FCFSbookings);
                    bookings = bookings.OrderBy(x => x.sitename).ToList();
                }
                if(bookings.Count == 0)
                {
                    infoMessage = "No Bookings.";
                }
                loaded = true;
            }
            catch (Exception ex)
            {
                errorMessage = "Unable to load bookings: " + ex.Message;
                loaded = true;
            }
        }
    }
}
