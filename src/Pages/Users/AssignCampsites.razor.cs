/*
 * Blazor page, limited to the Admin and Campsite Manager roles, for editing which campsites a user
 * is assigned to. It loads all campsites and the user's current assignments from the user
 * endpoint. Toggles add or remove entries in the in-memory assignment list. Saving sends the whole
 * list with the user Id and returns to the user list on success.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace JalvoDor.Pages.Users
{
    [Authorize(Roles = "Admin, Campsite Manager")]
    [Route("/assigncampsites/{Id}")]
    public partial class AssignCampsites : ComponentBase
    {
        /// <summary>
        /// Route value used both to fetch assignments and as UserId on new entries.
        /// </summary>
        [Parameter]
        public string Id { get; set; }
        private string errorMessage;
        private string infoMessage;
        [Inject]
        private NavigationManager NavManager { get; set; }
        [Inject]
        private IUserEndpoint UserEndpoint { get; set; }
        private List<CampsiteModel> allCampsites = new List<CampsiteModel>();
        private List<CampsiteUserAssignment> userAssignment = new List<CampsiteUserAssignment>();
        private Dictionary<string, string> unassigned = new Dictionary<string, string>();
        private Dictionary<string, string> assigned = new Dictionary<string, string>();

        protected override async Task OnInitializedAsync()
        {
            try { 
                allCampsites = await UserEndpoint.GetAllCampsiteCategories();
                // If the first call throws, this one is skipped and userAssignment stays empty.
                userAssignment = await UserEndpoint.GetCampsiteUserAssignment(Id);
            }
            catch (Exception)
            {
                errorMessage = "Something didn't work, please try again.";
            }
        }

        private async Task SaveCampsiteAssignment()
        {
            try
            {
                // Clears an error left by an earlier attempt before retrying.
                errorMessage = "";

                bool result = await UserEndpoint.SaveCampsiteAssignment(userAssignment, Id);
                if (result)
                {
                    NavManager.NavigateTo("/userlist", forceLoad: false);
                }
                else
                {
                    errorMessage = "Employee was not updated. Please try again.";
                }
            }
            catch (Exception ex)
            {
                errorMessage = "An error occurred: " + ex.Message;
            }
        }
        
        void UpdateAssignment(int item)
        {
            // SingleOrDefault throws if two entries share this campsite; that exception is not
            // caught here. Toggling campsite 5 twice adds it and then removes it.
            var value = userAssignment.SingleOrDefault(o => o.CampsiteId == item);

            if (value is not null)
                userAssignment.Remove(value);
            else
                userAssignment.Add(new CampsiteUserAssignment { UserId = Id, CampsiteId = item });
        }

    }
}
