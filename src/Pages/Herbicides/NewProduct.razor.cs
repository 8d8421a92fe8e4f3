/*
 * Page for Lead and Admin users to create a product linked to an herbicide. On load it fetches
 * every herbicide so the form can offer them, and CreateProduct fills in the herbicide's product
 * name, sends the model, then goes to the product list on success or shows a message otherwise. A
 * failed load is only written to the console.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace JalvoDor.Pages.Herbicides;

[Authorize(Roles = "Lead, Admin")]
public partial class NewProduct : ComponentBase
{
    string errorMessage;
    string successMessage;
    [Inject]
    private NavigationManager NavManager { get; set; }
    [Inject]
    private IHerbicideEndpoint HerbicideEndpoint { get; set; }

    private ProductModel model = new();
    private List<HerbicideModel> HerbicideList = new();

    protected override async Task OnInitializedAsync()
    {
        try
        {
            // If GetAll throws, HerbicideList keeps its empty initial value, so the page still
            // renders with no herbicides to pick.
            HerbicideList = await HerbicideEndpoint.GetAll();
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
        }
    }
    private async Task CreateProduct()
    {
        // Both messages are cleared first so only the latest attempt's outcome is shown.
        errorMessage = "";
        successMessage = "";
        try
        {
            // HerbicideName is copied from the loaded list, not taken from input. The model's rule
            // keeps "Select Herbicide" (0) from reaching here, so the chosen id is in the list.
            model.HerbicideName = HerbicideList.Where(x => x.Id == model.HerbicideId).FirstOrDefault().Product;
            bool success = await HerbicideEndpoint.CreateProduct(model);
            if (success == true)
            {
                successMessage = "Your new product was created.";
                NavManager.NavigateTo("/productlist");
            }
            else
            {
                errorMessage = $"Your product was not created. Please try again. You may already have a product with that herbicide and container volume.";
            }
        }
        catch (Exception ex)
        {
            // Any exception from the lookup or the call shows its raw message to the user.
            errorMessage = ex.Message;
        }
    }
}
