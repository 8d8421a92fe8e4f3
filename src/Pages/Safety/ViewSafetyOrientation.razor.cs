/*
 * Backs a page where users in the Admin or Safety role pick users and fetch their completed safety
 * orientation signoffs for a date range. Initialization loads the user list only for those roles.
 * The checkbox handlers keep assignList as the set of selected user ids. LoadSafetyOrientations
 * sends that set and the current start and end dates to the endpoint and replaces the results in
 * list. The range starts as the current month and is changed through the two date setters.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;

namespace JalvoDor.Pages.Safety
{
    public partial class ViewSafetyOrientation
    {
        #region Private Variables
        List<UserModel> users;
        private bool loaded = true;
        private List<string> assignList = new();
         /// <summary>
         /// Starts the default range on day 1 of the current month; endDate ends it on the month's
         /// last day, so a 30-day month gives days 1 to 30.
         /// </summary>
         DateTime startDate = DateTime.Parse($"{DateTime.Today.Year}-{DateTime.Today.Month}-1");
        DateTime endDate = DateTime.Parse($"{DateTime.Today.Year}-{DateTime.Today.Month}-{DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month)}");
        private List<SafetyOrientation> list = new List<SafetyOrientation>();
        private string errorMessage;
        private string successMessage;
        private bool checkAll = false;
        #endregion

        [CascadingParameter] public Task<AuthenticationState> AuthState { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // Cleared while the role check and user fetch run, then set again once they finish.
            loaded = false;
            AuthenticationState authState = await AuthState;

            if (authState.User.IsInRole("Admin") || authState.User.IsInRole("Safety"))
            {
                // For any other role this call is skipped, so users stays null.
                users = await UserEndpoint.GetAllUsers();
            }
            loaded = true;
        }

        public void CheckboxClicked(string aSelectedId, object aChecked)
        {
            // aChecked arrives as an object and is cast, so it must hold a boolean.
            if ((bool)aChecked)
            {
                // The check keeps an id from being added twice when it is ticked again.
                if (!assignList.Contains(aSelectedId))
                {
                    assignList.Add(aSelectedId);
                }
            }
            else
            {
                if (assignList.Contains(aSelectedId))
                {
                    assignList.Remove(aSelectedId);
                    // Unticking any single user clears the select-all flag, since not every user
                    // is selected any more.
                    checkAll = false;
                }
            }
        }


        public void CheckAll(object aChecked)
        {
            if ((bool)aChecked)
            {
                checkAll = true;
                foreach (UserModel user in users)
                {
                    // Select-all adds only users who are not archived and not already selected.
                    if (!assignList.Contains(user.Id) && !user.Archived)
                    {
                        assignList.Add(user.Id);
                    }
                }
            }
            else
            {
                checkAll = false;
                // Unticking select-all empties the whole selection, including ids that were ticked
                // one at a time.
                assignList.Clear();
            }
        }

        public async Task LoadSafetyOrientations()
        {
            // The previous results are replaced, not merged, using whatever ids and dates are set
            // at the moment of the call.
            list = await SafetyEndpoint.GetCompletedSignoffs(assignList, startDate, endDate);
        }
        void SetStartDate(DateTime date)
        {
            startDate = date;
        }

        void SetEndDate(DateTime date)
        {
            endDate = date;
        }
        #region Injections
        [Inject] private ISafetyOrientationEndpoint SafetyEndpoint { get; set; }
        [Inject] private IUserEndpoint UserEndpoint { get; set; }
        #endregion
    }
}
