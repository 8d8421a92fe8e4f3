/*
 * Shows a per-site availability grid for one campsite category over a chosen date range.
 * OnInitializedAsync reads the signed-in user's ID, loads that user's campsites and picks a
 * category from a single campsite or from the route; after that, each change of campsite or date
 * goes through GetBookings, which rebuilds datelist and fetches calendar items from the Checkfront
 * endpoint. BuildRenderTree turns the shared fields (CampsiteList, categoryID, the two dates,
 * datelist, bookings, loaded, errorMessage) into a form row and a table. No handler calls
 * StateHasChanged itself, because Blazor re-renders the component around each awaited event
 * callback.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace JalvoDor.Pages.Checkfront
{
    /// <summary>
    /// The category segment arrives as a string; "0" stands for no campsite chosen, and any other
    /// value must parse as an integer in OnInitializedAsync.
    /// </summary>
    [Route("/bookingindexcalendar/{category}")]
    public class CalendarView : ComponentBase
    {
        /// <summary>
        /// The same spinner markup is shown both while the campsite list is empty and while
        /// bookings are loading.
        /// </summary>
        private const string Spinner = "<div class=\"spinner-grow text-dark\" role=\"status\"><span class=\"sr-only\"></span></div>";

        [Inject]
        private ICheckfrontEndpoint CheckfrontEndpoint { get; set; }

        [Parameter]
        public string category { get; set; }

        [CascadingParameter]
        public Task<AuthenticationState> AuthState { get; set; }

        /// <summary>
        /// Starts true so the table, not a spinner, shows before any fetch; GetBookings sets it to
        /// false only for the time its request is in flight.
        /// </summary>
        private bool loaded = true;
        /// <summary>
        /// Both defaults carry the current time of day, so the first datelist runs from now to the
        /// same time 14 days on and has 15 dates; dates picked in the inputs parse to midnight.
        /// </summary>
        private DateTime minStartDate = DateTime.Now;
        private DateTime maxStartDate = DateTime.Now.AddDays(14);
        /// <summary>
        /// An empty list makes BuildRenderTree show only the spinner, so a user with no campsites
        /// never sees the form.
        /// </summary>
        private List<CampsiteModel> CampsiteList = new List<CampsiteModel>();
        private List<BookingCalendarItem> bookings = new List<BookingCalendarItem>();
        private List<DateTime> datelist = new List<DateTime>();
        private string errorMessage;
        private string infoMessage;
        /// <summary>
        /// Zero means no category is chosen, and GetBookings refuses to fetch while it is zero.
        /// </summary>
        private int categoryID;
        /// <summary>
        /// Stays empty for anonymous users, and the empty string is then passed to
        /// GetCampsitesForUser.
        /// </summary>
        private string userId = "";

        /// <summary>
        /// Blazor matches old and new render frames by these sequence numbers, so each call site
        /// keeps a fixed number even inside branches; the helpers open regions so their own
        /// numbering can start again at 0.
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

            // Because of the null-conditional, this is true only for an existing empty list; it
            // holds both before OnInitializedAsync finishes loading and when the user has no
            // campsites.
            if (CampsiteList?.Count == 0)
            {
                builder.AddMarkupContent(6, Spinner);
            }
            else
            {
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "form-group row");
                builder.AddMarkupContent(9, "<label for=\"campaign\" class=\"col-md-1 col-form-label\">Campsites</label>");

                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "col-md-3");
                // With one campsite there is nothing to choose, so its name appears as plain text
                // and OnInitializedAsync has already selected its category.
                if (CampsiteList.Count == 1)
                {
                    builder.OpenElement(12, "label");
                    builder.AddAttribute(13, "class", "col-form-label");
                    builder.AddContent(14, CampsiteList[0].CampsiteName);
                    builder.CloseElement();
                }
                else
                {
                    RenderCampsiteSelect(builder, 15);
                }
                builder.CloseElement();

                // MinStart and MaxStart only wrap the two date fields; the inputs are one-way, and
                // changes come back only through the onchange handlers.
                RenderDateInput(builder, 16, MinStart, OnMinDateChanged, "from", "Start");
                RenderDateInput(builder, 17, MaxStart, OnMaxDateChanged, "to", "End");

                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "col-md-2");
                builder.OpenElement(20, "a");
                // Both links carry the current categoryID, so they point to category 0 until a
                // campsite is selected.
                builder.AddAttribute(21, "href", "bookingindex/" + categoryID.ToString());
                builder.AddAttribute(22, "class", "hide-on-print");
                builder.AddContent(23, "List");
                builder.CloseElement();
                builder.AddMarkupContent(24, "<br>");
                builder.OpenElement(25, "a");
                builder.AddAttribute(26, "href", "bookingindexcustomercalendar/" + categoryID.ToString());
                builder.AddAttribute(27, "class", "hide-on-print");
                builder.AddContent(28, "Customer Calendar");
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();

                builder.OpenElement(29, "div");
                builder.AddAttribute(30, "class", "row");
                builder.OpenElement(31, "div");
                builder.AddAttribute(32, "class", "col");
                // loaded is false only while GetBookings is awaiting the endpoint, so the spinner
                // replaces the table during that wait.
                if (!loaded)
                {
                    builder.AddMarkupContent(33, Spinner);
                }
                else
                {
                    RenderCalendarTable(builder, 34);
                }
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// The select starts with a "Select One" option valued "0", which SetCategory ignores; the
        /// option whose CheckfrontCategoryId equals categoryID gets the selected attribute so the
        /// dropdown matches the loaded data after a re-render.
        /// </summary>
        private void RenderCampsiteSelect(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "select");
            builder.AddAttribute(1, "id", "campaign");
            builder.AddAttribute(2, "class", "form-select");
            builder.AddAttribute(3, "aria-label", "Campsites");
            builder.AddAttribute(4, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, SetCategory));
            builder.OpenElement(5, "option");
            builder.AddAttribute(6, "value", "0");
            builder.AddContent(7, "Select One");
            builder.CloseElement();
            foreach (CampsiteModel campsite in CampsiteList)
            {
                builder.OpenElement(8, "option");
                builder.AddAttribute(9, "value", campsite.CheckfrontCategoryId);
                if (campsite.CheckfrontCategoryId == categoryID)
                {
                    builder.AddAttribute(10, "selected");
                }
                builder.AddContent(11, campsite.CampsiteName);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Shared by the start and end pickers. The value is written as yyyy-MM-dd, the form a date
        /// input expects, and the hint id and text are pasted straight into the small element's
        /// markup.
        /// </summary>
        private void RenderDateInput(RenderTreeBuilder builder, int sequence, DateTime value, Func<ChangeEventArgs, Task> onChange, string hintId, string hint)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md-2");
            builder.OpenElement(2, "input");
            builder.AddAttribute(3, "class", "form-control");
            builder.AddAttribute(4, "type", "date");
            builder.AddAttribute(5, "value", value.ToString("yyyy-MM-dd"));
            builder.AddAttribute(6, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, onChange));
            builder.CloseElement();
            builder.AddMarkupContent(7, "<small id=\"" + hintId + "\" class=\"form-text text-muted hide-on-print\">" + hint + "</small>");
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds one header cell per date in datelist, then one row per booking item with a cell
        /// per detail. The header and the row cells line up only when each item has one detail per
        /// date, in the same order.
        /// </summary>
        private void RenderCalendarTable(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "table");
            builder.AddAttribute(1, "class", "table table-sm table-bordered table-responsive");

            builder.OpenElement(2, "thead");
            builder.OpenElement(3, "tr");
            builder.AddMarkupContent(4, "<th scope=\"col\" width=\"8%\" class=\"header\">Site #</th>");
            foreach (DateTime day in datelist)
            {
                builder.OpenElement(5, "th");
                builder.AddAttribute(6, "scope", "col");
                builder.AddAttribute(7, "width", "6%");
                builder.AddContent(8, day.ToString("MMM dd"));
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(9, "tbody");
            foreach (BookingCalendarItem item in bookings)
            {
                builder.OpenElement(10, "tr");
                builder.OpenElement(11, "td");
                builder.AddContent(12, item.name);
                builder.CloseElement();
                // A detail whose status is "unavailable" gives an empty grey cell. Any other
                // detail shows its available count, in red when it is 0 and in green otherwise, so
                // 0 reads as fully booked and 3 as three free.
                foreach (BookingCalendarItemDetail detail in item.details)
                {
                    if (detail.status == "unavailable")
                    {
                        builder.AddMarkupContent(13, "<td class=\"text-center bg-light\"></td>");
                    }
                    else
                    {
                        builder.OpenElement(14, "td");
                        builder.AddAttribute(15, "class", "text-center " + (detail.available == 0 ? "bg-danger text-white" : "bg-success text-white"));
                        builder.AddContent(16, detail.available);
                        builder.CloseElement();
                    }
                }
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Runs once per component instance. It waits for the cascading authentication state, takes
        /// the NameIdentifier claim as userId and loads the campsites before choosing a category.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            var authState = await AuthState;
            if (authState.User.Identity.IsAuthenticated)
            {
                // The claim is read without a null check, so an authenticated user is expected to
                // carry a NameIdentifier claim.
                userId = authState.User.FindFirst(c => c.Type == System.Security.Claims.ClaimTypes.NameIdentifier).Value;

            }

            CampsiteList = await CheckfrontEndpoint.GetCampsitesForUser(userId, false);
            // With exactly one campsite, its category is chosen and bookings load at once. If the
            // route category is also not "0", the next block replaces categoryID and loads the
            // bookings again with the route value.
            if (CampsiteList.Count() == 1)
            {
                categoryID = CampsiteList.FirstOrDefault().CheckfrontCategoryId;
                await GetBookings();
            }

            if (category != "0")
            {
                categoryID = int.Parse(category);
                await GetBookings();
            }
        }

        /// <summary>
        /// Selecting "Select One" (value "0") leaves the current category and bookings unchanged;
        /// any other value must parse as an integer.
        /// </summary>
        private async Task SetCategory(ChangeEventArgs e)
        {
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

        async Task OnMinDateChanged(ChangeEventArgs e)
        {
            // Input that does not parse as a date is ignored, so the old date stays and no fetch
            // happens.
            if (DateTime.TryParse(e.Value?.ToString(), out DateTime date)) await SetMinDate(date);
        }
        public DateTime MinStart
        {
            get => minStartDate;
            set => minStartDate = value;
        }

        private async Task SetMaxDate(DateTime date)
        {

            maxStartDate = date;
            await GetBookings();
        }

        async Task OnMaxDateChanged(ChangeEventArgs e)
        {
            if (DateTime.TryParse(e.Value?.ToString(), out DateTime date)) await SetMaxDate(date);
        }
        public DateTime MaxStart
        {
            get => maxStartDate;
            set => maxStartDate = value;
        }

        /// <summary>
        /// Shared by every trigger: initialisation, a campsite change and both date changes. It
        /// clears the old bookings and messages first, so a failed check leaves an empty table
        /// under the error.
        /// </summary>
        private async Task GetBookings()
        {
            bookings = new List<BookingCalendarItem>();
            errorMessage = "";
            infoMessage = "";

            if (categoryID == 0)
            {
                errorMessage = "Please select a campsite";
                return;
            }
            // Equal dates pass, giving a one-day range; an end date earlier than the start stops
            // the fetch with an error.
            if (minStartDate > maxStartDate)
            {
                errorMessage = "Your start date must be before your end date";
                return;
            }
            try
            {
                loaded = false;
                datelist.Clear();
                // Adds each day from the start date up to and including the end date. For example,
                // a range from Jun 1 to Jun 3 gives three columns: Jun 01, Jun 02 and Jun 03.
                DateTime Date = minStartDate;
                while (Date <= maxStartDate)
                {
                    datelist.Add(Date);
                    Date = Date.AddDays(1);
                }
                // The endpoint receives the same range used to build datelist, which keeps the
                // rows and columns aligned.
                bookings = await CheckfrontEndpoint.GetCalendarItems(categoryID, minStartDate, maxStartDate);

                if (bookings.Count == 0)
                {
                    infoMessage = "No Bookings.";
                }
                loaded = true;
            }
            catch (Exception ex)
            {
                // The exception message is shown to the user, and loaded is set back to true so
                // the spinner does not stay after a failure.
                errorMessage = "Unable to load bookings: " + ex.Message;
                loaded = true;
            }
        }
    }
}
