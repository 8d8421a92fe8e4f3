/*
 * Blazor page component for editing one product, restricted to the Lead and Admin roles. On
 * initialization it loads every herbicide and then the product named by the route Id. A load
 * failure sets a flag that later blocks saving. On save it fills in the chosen herbicide's name,
 * sends the model to the endpoint, and either goes back to the product list or shows an error.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace JalvoDor.Pages.Herbicides
{
    [Authorize(Roles = "Lead, Admin")]
    [Route("/editproduct/{Id}")]
    public partial class EditProduct : ComponentBase
    {
        [Parameter]
        public string Id { get; set; }
        [Inject]
        private NavigationManager NavManager { get; set; }
        [Inject]
        private IHerbicideEndpoint HerbicideEndpoint { get; set; }
        private ProductModel model = new ProductModel();
        private List<HerbicideModel> HerbicideList = new List<HerbicideModel>();
        private string errorMessage;
        private string infoMessage;
        private bool loadFailed;

        protected async override Task OnInitializedAsync()
        {
            // Parsed before the try block, so a non-numeric Id throws here uncaught; setting it
            // first means the default model still carries the route Id if loading fails.
            model.Id = int.Parse(Id);
            try
            {
                HerbicideList = await HerbicideEndpoint.GetAll();
                // On success this replaces the whole model, including the Id set above.
                model = await HerbicideEndpoint.GetProductById(int.Parse(Id));
            }
            catch (Exception ex)
            {
                // Load failures are logged and shown to the user, and saving is blocked. The form
                // then shows an empty list and a default model.
                Console.WriteLine(ex.Message);
                loadFailed = true;
                errorMessage = "The product could not be loaded. Please reload the page and try again.";
            }

        }
        private async Task SaveProduct()
        {
            errorMessage = "";
            if (loadFailed)
            {
                errorMessage = "The product could not be loaded. Please reload the page and try again.";
                return;
            }
            // Looks up the name from the loaded list by HerbicideId; with no match, HerbicideName
            // becomes null.
            model.HerbicideName = HerbicideList.Where(x => x.Id == model.HerbicideId).FirstOrDefault()?.Product;
            bool result = await HerbicideEndpoint.EditProduct(model);
            if (result)
            {
                // Passing false navigates within the app without forcing a full page reload.
                NavManager.NavigateTo("/productlist", false);
            }
            else
            {
                errorMessage = "Your product was not updated. Please try again. You may already have a product with that name and container volume";
            }

        }
    }
}
