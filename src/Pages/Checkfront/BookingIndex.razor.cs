/*
 * Shows a campsite operator the bookings for one campsite inside a start-date window. The render
 * tree is built by hand: campsite and date filters sit above a table of booking line items. On
 * start-up it reads the signed-in user's id and loads that user's campsites. It then fetches
 * bookings when the user has only one campsite, or when the route names a category. Changes to the
 * filters route through GetBookings, which resets the list and messages, checks the inputs,
 * fetches, and reapplies the current sort. Rows are filtered again while rendering by status and
 * date, and money values are rebuilt from integers by inserting a decimal point.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Globalization;
using System.Security.Claims;

namespace JalvoDor.Pages.Checkfront;

/// <summary>
/// The category segment arrives as a string and is parsed with int.Parse in OnInitializedAsync, so
/// a non-numeric value throws there.
/// </summary>
[Route("/bookingindex/{category}")]
public class BookingIndex : ComponentBase
{
    /// <summary>
    /// Shown in place of the filters while CampsiteList is empty, and under the table while loaded
    /// is false.
    /// </summary>
    private const string SpinnerMarkup = "<div class=\"spinner-grow text-dark\" role=\"status\"><span class=\"sr-only\"></span></div>";

    /// <summary>
    /// Always replaced with a new list, never changed in place, by GetBookings and the two sort
    /// handlers.
    /// </summary>
    List<BookingItem> bookings = new List<BookingItem>();
    /// <summary>
    /// These two fields are overwritten by RenderBookingRow for each row, so between renders they
    /// only hold the values of the last row drawn.
    /// </summary>
    double total = 0;
    double paidTotal = 0;

    private List<CampsiteModel> CampsiteList = new List<CampsiteModel>();

    /// <summary>
    /// The default window runs from yesterday to a week ahead; the date inputs read it through
    /// MinStart and MaxStart.
    /// </summary>
    DateTime minStartDate = DateTime.Today.AddDays(-1);

    DateTime maxStartDate = DateTime.Today.AddDays(7);

    private string errorMessage;

    private string infoMessage;

    /// <summary>
    /// Zero means no campsite is chosen; GetBookings then sets an error instead of fetching.
    /// </summary>
    private int categoryID = 0;

    [Inject] private ICheckfrontEndpoint CheckfrontEndpoint { get; set; }

    [Parameter]
    public string category { get; set; }

    /// <summary>
    /// Takes the values "name", "namedesc", "date" or "datedesc". GetBookings reorders only for the
    /// last three, so under "name" the list keeps the order the endpoint returned.
    /// </summary>
    private string currentSort = "name";
    [CascadingParameter]
    public Task<AuthenticationState> AuthState { get; set; }


    /// <summary>
    /// Stays empty when the user is not authenticated and is passed as is to GetCampsitesForUser.
    /// </summary>
    private string userId = "";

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

        // An empty list shows only the spinner, so the filters never appear for a user with no
        // campsites.
        if (CampsiteList?.Count == 0)
        {
            builder.AddMarkupContent(6, SpinnerMarkup);
        }
        else
        {
            // Each region gives its helper a separate sequence-number space, which is why every
            // helper can restart its numbering at 0 without clashing with this method's numbers.
            builder.OpenRegion(7);
            RenderFilters(builder);
            builder.CloseRegion();

            builder.OpenRegion(8);
            RenderBookingTable(builder);
            builder.CloseRegion();
        }

        builder.CloseElement();
    }

    private void RenderFilters(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "form-group row hide-on-print");
        builder.AddMarkupContent(2, "<label for=\"campaign\" class=\"col-md-1 col-form-label\">Campsites</label>\r\n            ");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "col-md-3");
        // With exactly one campsite no choice is offered; OnInitializedAsync has already set
        // categoryID from it.
        if (CampsiteList.Count == 1)
        {
            builder.OpenElement(5, "label");
            builder.AddAttribute(6, "class", "col-form-label");
            builder.AddContent(7, CampsiteList[0].CampsiteName);
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(8, "select");
            builder.AddAttribute(9, "id", "campaign");
            builder.AddAttribute(10, "class", "form-select");
            builder.AddAttribute(11, "aria-label", "Campsites");
            // Choosing an option calls SetCategory, which ignores the "Select One" value of 0.
            builder.AddAttribute(12, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, SetCategory));

            builder.OpenElement(13, "option");
            builder.AddAttribute(14, "value", "0");
            builder.AddContent(15, "Select One");
            builder.CloseElement();

            foreach (var campsite in CampsiteList)
            {
                builder.OpenElement(16, "option");
                builder.AddAttribute(17, "value", campsite.CheckfrontCategoryId);
                // Marks the option matching the current category so the select shows the active
                // campsite after a re-render.
                if (campsite.CheckfrontCategoryId == categoryID)
                {
                    builder.AddAttribute(18, "selected");
                }
                builder.AddContent(19, campsite.CampsiteName);
                builder.CloseElement();
            }

            builder.CloseElement();
        }
        builder.CloseElement();

        builder.OpenRegion(20);
        // Both date bounds share one helper; only the value, handler and hint text differ.
        RenderDateInput(builder, MinStart, OnMinDateChanged, "from", "Start");
        builder.CloseRegion();

        builder.OpenRegion(21);
        RenderDateInput(builder, MaxStart, OnMaxDateChanged, "to", "End");
        builder.CloseRegion();

        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "class", "col-md-2");

        builder.OpenElement(24, "a");
        // Both links carry categoryID, which is 0 while no campsite has been chosen.
        builder.AddAttribute(25, "href", "bookingindexcalendar/" + categoryID.ToString());
        builder.AddAttribute(26, "class", "hide-on-print");
        builder.AddContent(27, "Calendar");
        builder.CloseElement();
        builder.AddMarkupContent(28, "\r\n                    <br>");

        builder.OpenElement(29, "a");
        builder.AddAttribute(30, "href", "bookingindexcustomercalendar/" + categoryID.ToString());
        builder.AddAttribute(31, "class", "hide-on-print");
        builder.AddContent(32, "Customer Calendar");
        builder.CloseElement();

        if (categoryID != 0)
        {
            builder.AddMarkupContent(33, "\r\n                    <br>");
        }

        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Renders one date input and its hint. The value is written as yyyy-MM-dd, the format an HTML
    /// date input reads, and onChange receives the raw string the browser sends back.
    /// </summary>
    private void RenderDateInput(RenderTreeBuilder builder, DateTime value, Func<ChangeEventArgs, Task> onChange, string hintId, string hint)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "col-md-2");

        builder.OpenElement(2, "input");
        builder.AddAttribute(3, "class", "form-control");
        builder.AddAttribute(4, "type", "date");
        builder.AddAttribute(5, "value", value.ToString("yyyy-MM-dd"));
        builder.AddAttribute(6, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, onChange));
        builder.CloseElement();

        builder.OpenElement(7, "small");
        builder.AddAttribute(8, "id", hintId);
        builder.AddAttribute(9, "class", "form-text text-muted hide-on-print");
        builder.AddContent(10, hint);
        builder.CloseElement();

        builder.CloseElement();
    }

    private void RenderBookingTable(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col");

        // An info message, such as "No Bookings.", replaces the whole table rather than appearing
        // above it.
        if (!string.IsNullOrWhiteSpace(infoMessage))
        {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "alert alert-info");
            builder.AddAttribute(6, "role", "alert");
            builder.AddContent(7, infoMessage);
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(8, "table");
            builder.AddAttribute(9, "class", "table table-sm");

            builder.OpenElement(10, "thead");
            builder.OpenElement(11, "tr");

            builder.OpenElement(12, "th");
            builder.AddAttribute(13, "scope", "col");
            // Clicking a header toggles its sort direction. The arrow icon shows which column and
            // direction are active.
            builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SortByName));
            builder.AddMarkupContent(15, "\r\n                                    Site #\r\n");
            if (currentSort == "name")
            {
                builder.AddMarkupContent(16, "<i class=\"bi bi-arrow-down\"></i>");
            }
            else if (currentSort == "namedesc")
            {
                builder.AddMarkupContent(17, "<i class=\"bi bi-arrow-up\"></i>");
            }
            builder.CloseElement();

            builder.OpenElement(18, "th");
            builder.AddAttribute(19, "scope", "col");
            builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SortByStartDate));
            builder.AddMarkupContent(21, "\r\n                                    Start\r\n");
            if (currentSort == "date")
            {
                builder.AddMarkupContent(22, "<i class=\"bi bi-arrow-down\"></i>");
            }
            else if (currentSort == "datedesc")
            {
                builder.AddMarkupContent(23, "<i class=\"bi bi-arrow-up\"></i>");
            }
            builder.CloseElement();

            builder.AddMarkupContent(24, "<th scope=\"col\">End</th>\r\n                                ");
            builder.AddMarkupContent(25, "<th scope=\"col\">Name/ License Plate / # of Adults</th>\r\n                                ");
            builder.AddMarkupContent(26, "<th scope=\"col\">Status</th>");

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(27, "tbody");
            foreach (var booking in bookings)
            {
                // Only bookings with status PAID, PART or PEND produce rows; every other status is
                // skipped.
                if (booking.statusId != "PAID" && booking.statusId != "PART" && booking.statusId != "PEND")
                {
                    continue;
                }

                foreach (var lineItem in booking.lineItems)
                {
                    // Parsed with the current culture. A line item is shown if it starts inside
                    // the window, or starts on or before its first day and ends on or after it.
                    // For example, with a window of the 10th to the 17th, an item from the 8th to
                    // the 12th passes the second test, while one starting on the 18th is skipped.
                    DateTime start = DateTime.Parse(lineItem.start);
                    bool inRange = start >= minStartDate && start <= maxStartDate;
                    if (!(inRange || (start <= minStartDate && DateTime.Parse(lineItem.end) >= minStartDate)))
                    {
                        continue;
                    }

                    builder.OpenRegion(28);
                    RenderBookingRow(builder, booking, lineItem);
                    builder.CloseRegion();
                }
            }
            builder.CloseElement();

            builder.CloseElement();

            // Drawn below the table while a fetch is in progress, so rows that are already shown
            // stay visible.
            if (!loaded)
            {
                builder.AddMarkupContent(29, SpinnerMarkup);
            }
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Writes one table row for a line item. Its five cells show the booking code with the SKU, the
    /// start date, the end date, the guest details, and the status with the amount.
    /// </summary>
    private void RenderBookingRow(RenderTreeBuilder builder, BookingItem booking, BookingLineItem lineItem)
    {
        CultureInfo culture = CultureInfo.CurrentCulture;

        builder.OpenElement(0, "tr");

        builder.OpenElement(1, "th");
        builder.AddAttribute(2, "scope", "row");
        builder.AddAttribute(3, "width", "20%");
        builder.AddContent(4, booking.code);
        builder.AddMarkupContent(5, "<br>");
        builder.AddContent(6, lineItem.sku);
        string unitSuffix = "";
        // The suffix is taken from the booking's item summary text, and the first phrase that
        // matches wins.
        if (booking.itemSummary.Contains("Additional Sleeping Unit"))
        {
            unitSuffix = " Additional Sleeping Unit";
        }
        else if (booking.itemSummary.Contains("Additional Vehicle"))
        {
            unitSuffix = " Additional Vehicle";
        }
        builder.AddContent(7, unitSuffix);
        builder.CloseElement();

        builder.OpenElement(8, "td");
        builder.AddContent(9, DateTime.Parse(lineItem.start, culture).ToShortDateString());
        builder.CloseElement();

        builder.OpenElement(10, "td");
        // Displayed as the end date plus one day.
        builder.AddContent(11, DateTime.Parse(lineItem.end, culture).AddDays(1).ToShortDateString());
        builder.CloseElement();

        builder.OpenElement(12, "td");
        builder.AddContent(13, booking.firstName);
        builder.AddContent(14, " ");
        builder.AddContent(15, booking.lastName);
        builder.AddMarkupContent(16, " <br>\r\n                                                    ");
        builder.AddContent(17, booking.email);
        builder.AddMarkupContent(18, "<br>\r\n                                                    ");
        // The occupant line appears only when the fields contain one. If fields is null, the
        // licence plate and adult count render as empty content.
        var occupant = booking.fields?.occupant;
        if (occupant != null)
        {
            builder.AddContent(19, "Occupant: " + occupant);
            builder.AddMarkupContent(20, "<br>");
        }
        builder.AddContent(21, "LP: ");
        builder.AddContent(22, booking.fields?.licenseplate);
        builder.AddContent(23, " / # Adults ");
        builder.AddContent(24, booking.fields?.number_of_adults);
        builder.CloseElement();

        if (booking.paidTotal == 0)
        {
            paidTotal = 0;
        }
        else
        {
            // The last two digits of the integer are treated as the fractional part: 12345 becomes
            // "123.45", which parses to 123.45.
            paidTotal = double.Parse(booking.paidTotal.ToString().Insert(booking.paidTotal.ToString().Length - 2, "."));
        }

        if (booking.total == 0)
        {
            total = 0;
        }
        else
        {
            total = double.Parse(booking.total.ToString().Insert(booking.total.ToString().Length - 2, "."));
        }

        builder.OpenElement(25, "td");
        builder.AddContent(26, booking.statusId);
        builder.AddMarkupContent(27, "<br>");
        // The comparison uses the raw integers, and the displayed figure uses the converted ones.
        // With a total of 10000 and 2500 paid, the cell shows Due- followed by 75 formatted as
        // currency in the current culture.
        if (booking.paidTotal < booking.total)
        {
            builder.OpenElement(28, "strong");
            builder.AddContent(29, "Due-");
            builder.AddContent(30, string.Format("{0:C}", total - paidTotal));
            builder.CloseElement();
        }
        else
        {
            builder.AddContent(31, string.Format("{0:C}", total));
        }
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Resolves the user and loads that user's campsites, then decides which category to load. The
    /// loaded flag stays false until every fetch below has finished.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        var authState = await AuthState;

        if (authState.User.Identity.IsAuthenticated)
        {
            userId = authState.User.FindFirst(ClaimTypes.NameIdentifier).Value;
        }
        loaded = false;

        CampsiteList = await CheckfrontEndpoint.GetCampsitesForUser(userId, false);
        // A single campsite is selected automatically and its bookings are loaded.
        if (CampsiteList.Count() == 1)
        {
            categoryID = CampsiteList.FirstOrDefault()!.CheckfrontCategoryId;
            await GetBookings();

        }
        // A route category other than "0" overrides that choice. An empty campsite list also takes
        // this branch. When both branches run, bookings are fetched twice and the route category
        // wins.
        if (!string.Equals(category, "0") || CampsiteList.Count == 0)
        {
            categoryID = int.Parse(category);
            await GetBookings();
        }

        loaded = true;
    }



    private async Task SetCategory(ChangeEventArgs e)
    {
        // The value "0" belongs to the "Select One" placeholder. It is ignored, so the earlier
        // selection and its rows stay in place.
        if (e.Value.ToString() != "0")
        {
            categoryID = int.Parse(e.Value.ToString());
            await GetBookings();
        }
    }


    /// <summary>
    /// Moves the lower bound and refetches. GetBookings rejects a window whose start comes after
    /// its end.
    /// </summary>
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

    private async Task OnMinDateChanged(ChangeEventArgs e)
    {
        // Input that cannot be parsed, or a cleared field, is ignored and the current bound is
        // kept.
        if (DateTime.TryParse(e.Value?.ToString(), out DateTime date))
        {
            await SetMinDate(date);
        }
    }

    private async Task OnMaxDateChanged(ChangeEventArgs e)
    {
        if (DateTime.TryParse(e.Value?.ToString(), out DateTime date))
        {
            await SetMaxDate(date);
        }
    }

    /// <summary>
    /// False while bookings are being fetched; RenderBookingTable shows the spinner under the table
    /// while it is false.
    /// </summary>
    private bool loaded = true;

    /// <summary>
    /// Gives the date inputs access to the same field that the fetch and the row filter use.
    /// </summary>
    public DateTime MinStart
    {

        get { return minStartDate; }
        set { minStartDate = value; }


    }

    public DateTime MaxStart
    {

        get { return maxStartDate; }
        set { maxStartDate = value; }


    }

    /// <summary>
    /// Loads bookings for the selected category and date window. The list and both messages are
    /// cleared first, so a failed or rejected request never leaves stale rows. Validation failures
    /// return before loaded changes.
    /// </summary>
    async Task GetBookings()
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

            // The endpoint receives the category and window. Rows are still filtered again by
            // status and date when rendered.
            bookings = await CheckfrontEndpoint.GetBookings(categoryID, minStartDate, maxStartDate);
            // Reapplies the active sort so a refetch keeps the order the user picked.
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
            // An empty result sets the info message, which replaces the table with a notice.
            if (bookings.Count == 0)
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

    /// <summary>
    /// Toggles between ascending and descending start order. From any name sort it switches to
    /// ascending date order.
    /// </summary>
    private void SortByStartDate()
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
    /// Sorts by sitename. A second click reverses the order, and from any date sort it returns to
    /// ascending name order.
    /// </summary>
    private void SortByName()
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
