/*
 * Razor page code-behind for editing one item, limited to the Lead and Admin roles. On
 * initialization it loads the item, all work items, all item types and the client's name from the
 * injected endpoints, and remembers the item's original type, request key and species.
 * ChangeLabels switches the item's type and sets the input labels, and SaveItem sends the edited
 * model and returns to the parent work item page on success.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace JalvoDor.Pages.WorkItems
{
    [Authorize(Roles = "Lead, Admin")]
    [Route("/edititem/{Id}/{Client}")]
    public partial class EditItem
    {

        private ItemModel model = new ItemModel();
        private ClientModel clientModel = new ClientModel();
        private ItemTypeModel itemTypeModel = new();

        [Inject] private NavigationManager NavManager { get; set; }
        [Inject] private IClientEndpoint ClientEndpoint { get; set; }
        [Inject] private IWorkItemEndpoint WorkItemEndpoint { get; set; }
        [Inject] private IItemTypeEndpoint ItemTypeEndpoint { get; set; }
        [Inject] private IItemEndpoint ItemEndpoint { get; set; }


        [Parameter]
        public string Id { get; set; }

        [Parameter]
        public string Client { get; set; }

        public List<WorkItemModel> WorkItems = new List<WorkItemModel>();
        public List<ItemTypeModel> ItemTypes = new List<ItemTypeModel>();

        private string errorMessage;
        private string infoMessage;
        private int InputValue { get; set; }
        private string Label1 { get; set; } = "";
        private string Label2 { get; set; } = "";
        private bool Hide { get; set; } = true;

        /// <summary>
        /// Request key and species as loaded, kept so they can be restored if the user switches
        /// back to the original type.
        /// </summary>
        private string previousRK;
        private string previousSp;

        protected override async Task OnInitializedAsync()
        {
            model = await ItemEndpoint.GetItemById(int.Parse(Id));
            WorkItems = await WorkItemEndpoint.GetAll();
            ItemTypes = await ItemTypeEndpoint.GetAll();
            clientModel = await ClientEndpoint.GetClientNameById(int.Parse(Client));

            InputValue = model.ItemTypeId;
            previousRK = model.RequestKey;
            previousSp = model.Species;

            // Runs after ItemTypes and InputValue are set; because the type still equals
            // InputValue, it restores the loaded request key and species.
            ChangeLabels(model.ItemTypeId);
            model.Client = clientModel.ClientName;
            try
            {
                // Loads the item a second time and replaces the model, so the client name is
                // copied onto the new object; if this fails, the error is only written to the
                // console and the first model stays.
                model = await ItemEndpoint.GetItemById(int.Parse(Id));
                model.Client = clientModel.ClientName;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        private void ChangeLabels(int s)
        {
            var TypeNameById = ItemTypes.Where(x => x.Id == s).FirstOrDefault();

            model.ItemTypeId = s;

            // InputValue holds the type the item was loaded with, so choosing another type blanks
            // both fields, and choosing the original again brings the saved values back.
            if (InputValue != s)
            {
                model.RequestKey = "";
                model.Species = "";
            }
            else
            {
                model.RequestKey = previousRK;
                model.Species = previousSp;
            }

            // Type 0 means none is chosen, so the labels are cleared and the type-specific inputs
            // are hidden.
            if (s == 0)
            {
                Label1 = "";
                Label2 = "";
                Hide = true;
            }
            else
            {
                Label1 = TypeNameById.TypeLabel;
                Label2 = TypeNameById.TypeUnit;
                Hide = false;
            }
        }

        private async Task SaveItem()
        {
            errorMessage = "";
            bool result = await ItemEndpoint.EditItem(model);
            if (result == true)
            {
                // Returns to the item's parent work item, passing on the same Client route value.
                NavManager.NavigateTo("/editworkitem/" + model.WorkItemId+"/"+Client);
            }
            else
            {
                errorMessage = "Your work item was not updated. Please try again. You may already have a work item with that name";
            }
        }
    }
}
