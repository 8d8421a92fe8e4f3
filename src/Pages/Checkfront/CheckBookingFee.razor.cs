/*
 * Lists paid, part-paid and pending bookings for one campsite category in a date range, with each
 * line item on its own row and the fee total or amount still due. Initialisation loads the user's
 * campsites and takes the category from the route first, or else from a single campsite. Campsite
 * and date changes all go through GetBookings, which fetches from the Checkfront endpoint and
 * re-applies the current sort. Clicking the Site # or Start header toggles currentSort and
 * reorders the list in memory without a new fetch, while RenderLineItem works out the money
 * figures row by row during rendering.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace JalvoDor.Pages.Checkfront
{
    /// <summary>
    /// The category route value is a string, with "0" meaning none chosen; any other value must
    /// parse as an integer in OnInitializedAsync.
    /// </summary>
    [Route("/checkbookingfee/{category}")]
    public class CheckBookingFee : ComponentBase
    {
        [Inject]
        private ICheckfrontEndpoint CheckfrontEndpoint { get; set; }

        [Parameter]
        public string category { get; set; }

        [CascadingParameter]
        public Task<AuthenticationState> AuthState { get; set; }

        /// <summary>
        /// Starts true and is set to false only while GetBookings awaits the endpoint; the render
        /// made during that wait shows a spinner under the table.
        /// </summary>
        private bool loaded = true;
        private List<BookingItem> bookings = new List<BookingItem>();
        /// <summary>
        /// These hold amounts divided by 100 for the row being rendered and are overwritten on
        /// every line item, so they carry no meaning between renders.
        /// </summary>
        private double total = 0;
        private double paidTotal = 0;
        private string errorMessage;
        private string infoMessage;

        private List<CampsiteModel> CampsiteList = new List<CampsiteModel>();
        /// <summary>
        /// The default window runs from yesterday to a week from today, both at midnight, because
        /// it starts from DateTime.Today.
        /// </summary>
        private DateTime minStartDate = DateTime.Today.AddDays(-1);
        private DateTime maxStartDate = DateTime.Today.AddDays(7);
        private int categoryID;

        /// <summary>
        /// Holds one of "name", "namedesc", "date" or "datedesc"; the header click handlers switch
        /// between each ascending and descending pair, and the header shows an arrow for the active
        /// one.
        /// </summary>
        private string currentSort = "name";

        /// <summary>
        /// Unlike the calendar page, the campsite select is always shown, even with one campsite,
        /// and the form row carries hide-on-print. The sequence numbers are fixed per call site so
        /// Blazor's diff can match frames from one render to the next.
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

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "form-group row hide-on-print");
            builder.AddMarkupContent(8, "<label for=\"campaign\" class=\"col-md-1 col-form-label\">Campsites</label>");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "col-md-3");
            builder.OpenElement(11, "select");
            builder.AddAttribute(12, "id", "campaign");
            builder.AddAttribute(13, "class", "form-select");
            builder.AddAttribute(14, "aria-label", "Campsites");
            builder.AddAttribute(15, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, SetCategory));
            builder.OpenElement(16, "option");
            builder.AddAttribute(17, "value", "0");
            builder.AddContent(18, "Select One");
            builder.CloseElement();
            foreach (CampsiteModel campsite in CampsiteList)
            {
                builder.OpenElement(19, "option");
                builder.AddAttribute(20, "value", campsite.CheckfrontCategoryId);
                // Marks the option for the current categoryID as selected, so a category taken
                // from the route or a single campsite shows up in the dropdown.
                if (campsite.CheckfrontCategoryId == categoryID)
                {
                    builder.AddAttribute(21, "selected");
                }
                builder.AddContent(22, campsite.CampsiteName);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            RenderDateInput(builder, 23, MinStart, OnMinDateChanged, "from", "Start");
            RenderDateInput(builder, 24, MaxStart, OnMaxDateChanged, "to", "End");

            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "col-md-2");
            builder.OpenElement(27, "a");
            // Links to the calendar page for the same category; category 0 opens it with nothing
            // chosen.
            builder.AddAttribute(28, "href", "bookingindexcalendar/" + categoryID.ToString());
            builder.AddContent(29, "Calendar");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "row");
            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "col");
            // The info alert and the table exclude each other: "No Bookings." replaces the table,
            // and otherwise the raw booking count is written just above it.
            if (!string.IsNullOrWhiteSpace(infoMessage))
            {
                builder.OpenElement(34, "div");
                builder.AddAttribute(35, "class", "alert alert-info");
                builder.AddAttribute(36, "role", "alert");
                builder.AddContent(37, infoMessage);
                builder.CloseElement();
            }
            else
            {
                builder.AddContent(38, bookings.Count());
                RenderBookingTable(builder, 39);
                // The spinner goes after the table, so the table from the previous state stays
                // visible while a new fetch is pending.
                if (!loaded)
                {
                    builder.AddMarkupContent(40, "<div class=\"spinner-grow text-dark\" role=\"status\"><span class=\"sr-only\"></span></div>");
                }
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// The start and end pickers use this helper. A region restarts the sequence numbering, and
        /// the date is written as yyyy-MM-dd, the format an input of type date expects.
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
            builder.AddMarkupContent(7, "<small id=\"" + hintId + "\" class=\"form-text text-muted\">" + hint + "</small>");
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The Site # and Start headers are clickable sort toggles; End, Name and Status are static
        /// markup.
        /// </summary>
        private void RenderBookingTable(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "table");
            builder.AddAttribute(1, "class", "table table-sm");

            builder.OpenElement(2, "thead");
            builder.OpenElement(3, "tr");

            builder.OpenElement(4, "th");
            builder.AddAttribute(5, "scope", "col");
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SortByName));
            builder.AddMarkupContent(7, "Site # ");
            if (currentSort == "name")
            {
                builder.AddMarkupContent(8, "<i class=\"bi bi-arrow-down\"></i>");
            }
            else if (currentSort == "namedesc")
            {
                builder.AddMarkupContent(9, "<i class=\"bi bi-arrow-up\"></i>");
            }
            builder.CloseElement();

            builder.OpenElement(10, "th");
            builder.AddAttribute(11, "scope", "col");
            builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SortByStartDate));
            builder.AddMarkupContent(13, "Start ");
            if (currentSort == "date")
            {
                builder.AddMarkupContent(14, "<i class=\"bi bi-arrow-down\"></i>");
            }
            else if (currentSort == "datedesc")
            {
                builder.AddMarkupContent(15, "<i class=\"bi bi-arrow-up\"></i>");
            }
            builder.CloseElement();

            builder.AddMarkupContent(16, "<th scope=\"col\">End</th>");
            builder.AddMarkupContent(17, "<th scope=\"col\">Name</th>");
            builder.AddMarkupContent(18, "<th scope=\"col\">Status</th>");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(19, "tbody");
            foreach (BookingItem booking in bookings)
            {
                // Only bookings whose statusId is PAID, PART or PEND appear; any other status is
                // skipped entirely, even though it still counts toward the total shown above the
                // table.
                if (booking.statusId == "PAID" || booking.statusId == "PART" || booking.statusId == "PEND")
                {
                    // Each line item of a shown booking gets its own row, so one booking with
                    // three line items fills three rows that repeat its code, name and payment
                    // figures.
                    foreach (BookingLineItem lineItem in booking.lineItems)
                    {
                        RenderLineItem(builder, 20, booking, lineItem);
                    }
                }
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The suffix comes from the booking's item summary, not from the line item, and the first
        /// match wins: a summary mentioning both an additional sleeping unit and an additional
        /// vehicle gets only the sleeping-unit suffix.
        /// </summary>
        private void RenderLineItem(RenderTreeBuilder builder, int sequence, BookingItem booking, BookingLineItem lineItem)
        {
            string extra = "";
            if (booking.itemSummary.Contains("Additional Sleeping Unit"))
            {
                extra = " Additional Sleeping Unit";
            }
            else if (booking.itemSummary.Contains("Additional Vehicle"))
            {
                extra = " Additional Vehicle";
            }

            builder.OpenRegion(sequence);
            builder.OpenElement(0, "tr");

            builder.OpenElement(1, "th");
            builder.AddAttribute(2, "scope", "row");
            builder.AddAttribute(3, "width", "20%");
            builder.AddContent(4, booking.code);
            builder.AddMarkupContent(5, "<br>");
            builder.AddContent(6, lineItem.sku);
            builder.AddContent(7, extra);
            builder.CloseElement();

            builder.OpenElement(8, "td");
            // Shows only the first ten characters of the line item's start and end strings, and
            // Substring throws if either string is shorter than ten characters.
            builder.AddContent(9, lineItem.start.Substring(0, 10));
            builder.CloseElement();

            builder.OpenElement(10, "td");
            builder.AddContent(11, lineItem.end.Substring(0, 10));
            builder.CloseElement();

            builder.OpenElement(12, "td");
            builder.AddContent(13, booking.firstName);
            builder.AddContent(14, " ");
            builder.AddContent(15, booking.lastName);
            builder.AddMarkupContent(16, "<br>");
            builder.AddContent(17, booking.email);
            builder.CloseElement();

            // Both raw amounts are divided by 100. For example, a total of 12500 and a paidTotal
            // of 5000 become 125.00 and 50.00.
            total = Convert.ToDouble(booking.total) / 100;
            paidTotal = Convert.ToDouble(booking.paidTotal) / 100;

            builder.OpenElement(18, "td");
            builder.AddContent(19, booking.statusId);
            builder.AddMarkupContent(20, "<br>");
            // Compares the raw amounts. With 12500 against 5000 the cell shows a bold "Due-" and
            // 75.00 in the current culture's currency format; a booking that is paid in full shows
            // its full total instead.
            if (booking.paidTotal < booking.total)
            {
                double due = total - paidTotal;
                builder.OpenElement(21, "strong");
                builder.AddContent(22, "Due-");
                builder.AddContent(23, string.Format("{0:C}", due));
                builder.CloseElement();
            }
            else
            {
                builder.AddContent(24, string.Format("{0:C}", total));
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The route category takes priority. Only when it is "0" does a user with exactly one
        /// campsite get that category chosen, so bookings load at most once during initialisation.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            string userId = "";
            var authState = await AuthState;
            if (authState.User.Identity.IsAuthenticated)
            {
                // The NameIdentifier claim is read without a null check, so any authenticated user
                // is expected to carry one.
                userId = authState.User.FindFirst(c => c.Type == System.Security.Claims.ClaimTypes.NameIdentifier).Value;
            }

            CampsiteList = await CheckfrontEndpoint.GetCampsitesForUser(userId, false);
            if (category != "0")
            {
                categoryID = int.Parse(category);
                await GetBookings();
            }
            else if (CampsiteList.Count() == 1)
            {
                categoryID = CampsiteList.FirstOrDefault().CheckfrontCategoryId;
                await GetBookings();
            }

        }

        /// <summary>
        /// The "Select One" value "0" is ignored, leaving the current category and bookings as they
        /// are; any other option value must parse as an integer.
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
            // Input that does not parse as a date is dropped without a message, which keeps the
            // previous date and skips the fetch.
            if (DateTime.TryParse(e.Value?.ToString(), out DateTime date))
            {
                await SetMinDate(date);
            }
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
            if (DateTime.TryParse(e.Value?.ToString(), out DateTime date))
            {
                await SetMaxDate(date);
            }
        }
        public DateTime MaxStart
        {
            get => maxStartDate;
            set => maxStartDate = value;
        }

        private async Task Print()
        {
        }

        /// <summary>
        /// Every change of campsite or date goes through this method. It resets the bookings and
        /// both messages, then checks that a category is set and that the start date is not after
        /// the end date before it calls the endpoint.
        /// </summary>
        private async Task GetBookings()
        {
            bookings = new List<BookingItem>();
            errorMessage = "";
            infoMessage = "";

            if (categoryID == 0)
            {
                errorMessage = "Please select a campsite";
                return;
            }
            if (minStartDate > maxStartDate)
            {
                errorMessage = "Your start date must be before your end date";
                return;
            }
            try
            {
                loaded = false;
                bookings = await CheckfrontEndpoint.CheckBookingFee(categoryID, minStartDate, maxStartDate);

                // Re-applies the date orders and the descending site-name order to the fresh
                // results, so a header sort chosen earlier survives a change of campsite or dates.
                if (currentSort == "date")
                {
                    bookings = bookings.OrderBy(x => x.start).ToList();
                }
                if (currentSort == "datedesc")
                {
                    bookings = bookings.OrderByDescending(x => x.start).ToList();
                }

                if (currentSort == "namedesc")
                {
                    bookings = bookings.OrderByDescending(x => x.sitename).ToList();
                }
                // An empty result sets "No Bookings.", which BuildRenderTree shows in place of the
                // table.
                if (bookings.Count == 0)
                {
                    infoMessage = "No Bookings.";
                }

                loaded = true;
            }
            catch (Exception ex)
            {
                // The exception message is shown in the error alert, and loaded is reset so the
                // spinner disappears after a failed request.
                errorMessage = "Unable to load bookings: " + ex.Message;
                loaded = true;
            }
        }

        /// <summary>
        /// Sorts the in-memory list by the booking's start value. The first click sorts ascending
        /// and a second click on the same header switches to descending; coming from a name sort
        /// always starts ascending.
        /// </summary>
        void SortByStartDate()
        {
            if (currentSort == "date")
            {
                bookings = bookings.OrderByDescending(x => x.start).ToList();
                currentSort = "datedesc";
            }
            else
            {
                bookings = bookings.OrderBy(x => x.start).ToList();
                currentSort = "date";
            }
        }

        /// <summary>
        /// Works like the date toggle but sorts by sitename. Because currentSort starts as "name",
        /// the first click on Site # sorts descending.
        /// </summary>
        void SortByName()
        {
            if (currentSort == "name")
            {
                bookings = bookings.OrderByDescending(x => x.sitename).ToList();
                currentSort = "namedesc";
            }
            else
            {
                bookings = bookings.OrderBy(x => x.sitename).ToList();
                currentSort = "name";
            }
        }

    }
}
