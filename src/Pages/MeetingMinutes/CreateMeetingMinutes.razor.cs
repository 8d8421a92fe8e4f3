/*
 * Code-behind for a Blazor page that builds a new meeting-minutes record and submits it. On start
 * it dates the model to now. It loads every user only when the current user is in the Admin, ROC
 * or Safety role. Checkbox callbacks keep assignList as a set of selected user ids without
 * repeats. Create sends the model, that list and managementUserId together, then goes home on
 * success or shows an error message.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using System.ComponentModel.DataAnnotations;

namespace JalvoDor.Pages.MeetingMinutes;
public partial class CreateMeetingMinutes
{
    [CascadingParameter]
    public Task<AuthenticationState> AuthState { get; set; }

    List<UserModel> users = new List<UserModel>();
    /// <summary>
    /// False only while OnInitializedAsync awaits the auth state and the user list.
    /// </summary>
    bool loaded = true;
    List<string> assignList = new List<string>();
    HelperLibrary.Models.MeetingMinutes model = new HelperLibrary.Models.MeetingMinutes();
    string managementUserId  = "";

    [Inject]
    private NavigationManager NavManager { get; set; }

    [Inject]
    private IMeetingMinutes MeetingMinutesEndpoint { get; set; }

    [Inject]
    private IUserEndpoint UserEndpoint { get; set; }

    string errorMessage;

    string successMessage;


    protected override async Task OnInitializedAsync()
    {
        loaded = false;
        model.MeetingDate = DateTime.Now;

        var authState = await AuthState;
        // Any other role leaves users empty, so no one can be offered for assignment.
        if (authState.User.IsInRole("Admin") || authState.User.IsInRole("ROC") || authState.User.IsInRole("Safety"))
        {
            users = await UserEndpoint.GetAllUsers();
        }
        loaded = true;

    }

    async Task Create()
    {

        bool result = await MeetingMinutesEndpoint.CreateMeetingMinutes(model, assignList, managementUserId);
        if (result)
        {
            // With forceLoad false, navigation stays inside the app with no full page reload.
            NavManager.NavigateTo("/", forceLoad: false);

        }
        else
        {
            errorMessage = "Sorry, something went wrong. Please try again.";

        }


    }
    
        /// <summary>
        /// aChecked is cast straight to bool, so a value of any other type throws here.
        /// </summary>
        public void CheckboxClicked(string aSelectedId, object aChecked)
    {
        if ((bool)aChecked)
        {
            // This guard keeps an id from being added twice if the same box reports checked again.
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
            }
        }

    }
}
