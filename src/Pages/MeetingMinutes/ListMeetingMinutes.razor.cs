/*
 * Code-behind for a Blazor page that lists meeting minutes inside a date range, which starts as
 * the current month. The setters only move the bounds. LoadMeetingMinutes fetches all records and
 * then filters them here on the date part.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using System.ComponentModel.DataAnnotations;

namespace JalvoDor.Pages.MeetingMinutes;
public partial class ListMeetingMinutes
{
    [CascadingParameter]
    public Task<AuthenticationState> AuthState { get; set; }

    bool loaded = true;
    /// <summary>
    /// Built as a year-month-1 string and parsed back into the first day of this month.
    /// </summary>
    DateTime startDate = DateTime.Parse(DateTime.Today.Year.ToString() + "-" + DateTime.Today.Month.ToString() + "-1");
    /// <summary>
    /// DaysInMonth supplies the last day, so a 30-day month gives day 30 and February follows leap
    /// years.
    /// </summary>
    DateTime endDate =  DateTime.Parse(DateTime.Today.Year.ToString() + "-" + DateTime.Today.Month.ToString() + "-" + DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month).ToString());
    List<HelperLibrary.Models.MeetingMinutes> list = new List<HelperLibrary.Models.MeetingMinutes>();

    [Inject]
    private IMeetingMinutes MeetingMiniutesEndpoint { get; set; }

    string errorMessage;
    string successMessage;

    /// <summary>
    /// Replaces the whole list each call, and GetSignoffs is passed null.
    /// </summary>
    async Task LoadMeetingMinutes()
    {
        // The minutes whose meeting falls between the two dates, both days included.
        list = (await MeetingMiniutesEndpoint.GetSignoffs(null)).Where(x => x.MeetingDate.Date >= startDate.Date && x.MeetingDate.Date <= endDate.Date).ToList();

    }

    /// <summary>
    /// Setting a bound does not reload; the list changes only when LoadMeetingMinutes runs again.
    /// </summary>
    void SetStartDate(DateTime date)
    {
        startDate = date;
    }

    void SetEndDate(DateTime date)
    {
        endDate = date;
    }

}
