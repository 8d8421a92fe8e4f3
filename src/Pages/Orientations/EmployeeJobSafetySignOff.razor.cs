/*
 * Blazor page logic that loads a job safety sign-off record by its route Id and lets the signed-in
 * employee sign it. If the record already has a signature it is shown read-only; otherwise the
 * signature is pre-filled with the current user's full name and the current time. Submitting posts
 * the model, returns home on success and sets an error message otherwise.
 */
using System;
using System.Threading.Tasks;
using HelperLibrary.API.Interfaces;
using HelperLibrary.API;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Blazored.LocalStorage;
using System.ComponentModel.DataAnnotations;

namespace JalvoDor.Pages.Orientations
{
    public partial class EmployeeJobSafetySignOff : ComponentBase
    {
        [Inject]
        private NavigationManager NavManager { get; set; }
        [Inject]
        private IUserEndpoint UserEndpoint { get; set; }
        [Inject]
        private IJobEmployeeSafetySignOff SignOffEndpoint { get; set; }


        [CascadingParameter] public Task<AuthenticationState> AuthState { get; set; }

        /// <summary>
        /// Parsed with int.Parse during initialization, so a non-numeric value throws there.
        /// </summary>
        [Parameter] public string Id { get; set; }



        private string errorMessage;
        private string successMessage;

        private JobEmployeeSafetySignOffModel model = new JobEmployeeSafetySignOffModel();
        private UserModel currentUser;
        private bool isAuthenticated = false;

        /// <summary>
        /// Set only when the loaded record already carries an employee signature.
        /// </summary>
        private bool displayonly = false;


        protected override async Task OnInitializedAsync()
        {

            var authState = await AuthState;


            if (authState.User.Identity.IsAuthenticated)
            {
                isAuthenticated = true;
                    model = await SignOffEndpoint.GetJSBById(int.Parse(Id));
                    // A non-null signature means the record was already signed, so its stored name
                    // and date are kept as loaded.
                    if(model.EmployeeSignature != null)
                    {
                        displayonly = true;
                    }
                    else
                    {

                        // The user is looked up by the value of the standard name-identifier
                        // claim.
                        currentUser = await UserEndpoint
                            .GetUserById(authState
                            .User.FindFirst("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier")
                            .Value);

                        model.EmployeeSignature = currentUser.FirstName + " " + currentUser.LastName;
                        model.EmployeeSignatureDate = DateTime.Now;
                    }
                   

            }

        }

        private async Task CreateSignoff()
        {
            // Both messages are cleared first so text from an earlier attempt does not linger.
            errorMessage = "";
            successMessage = "";
            try
            {

             var result = await SignOffEndpoint.CreateSignOff(model);

                if(result)
                {
                    NavManager.NavigateTo("/",false, false);
                }
                else
                {
                    // Reached when the endpoint reports false; the user stays on the page to
                    // retry.
                    errorMessage = "The employee signoff was not completed. Please try again.";
                }

            }
            catch (Exception ex)
            {
                // Any thrown exception's message is shown as the error text.
                errorMessage = ex.Message;
            }



        }

    }
}
