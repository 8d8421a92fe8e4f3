/*
 * Builds and submits a new ops record from an admin-only Blazor page. On initialization it fills
 * the page's lists from the injected endpoints, keeping only active block types whose name
 * contains "BRUSHING". Choosing a client narrows the block types, and choosing a block type
 * rebuilds the worksite list. The block is then fixed by a direct pick or by a search string, and
 * the area and litres treated produce a rate. Pest checkboxes add or remove entries in
 * model.SelectedPests, and CreateOpsRecord refuses to submit with none, navigating to the record
 * list once the endpoint returns a record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;

namespace JalvoDor.Pages.OpsRecords
{
    [Authorize(Roles = "Admin")]
    public partial class NewOpsRecord
    {
        [Inject] NavigationManager NavManager { get; set; }

        [Inject] private IPurposeEndpoint PurposeEndpoint { get; set; }
        [Inject] private IMethodEndpoint MethodEndpoint { get; set; }
        [Inject] private IHerbicideEndpoint HerbicideEndpoint { get; set; }
        [Inject] private IPestEndpoint PestEndpoint { get; set; }
        [Inject] private IBlockTypeEndpoint BlockTypeEndpoint { get; set; }
        [Inject] private IBlockEndpoint BlockEndpoint { get; set; }
        [Inject] private IUserEndpoint UserEndpoint { get; set; }
        [Inject] private IClientEndpoint ClientEndpoint { get; set; }
        [Inject] private IOpsRecordEndpoint OpsRecordEndpoint { get; set; }

        /// <summary>
        /// The record being edited and posted; returnedModel holds the endpoint's reply, where null
        /// is treated as a failed create.
        /// </summary>
        private OpsRecordModel model = new OpsRecordModel();
        private OpsRecordModel returnedModel = new OpsRecordModel();

        public List<ClientModel> ClientList = new List<ClientModel>();
        public List<UserModel> UserList = new List<UserModel>();
        public List<BlockTypeModel> BlockTypeList = new List<BlockTypeModel>();
        public List<BlockTypeModel> ClientBlockTypeList = new List<BlockTypeModel>();
        public List<BlockModel> BlockList = new List<BlockModel>();
        public List<PestModel> PestList = new List<PestModel>();
        public List<HerbicideModel> ProductList = new List<HerbicideModel>();
        public List<MethodModel> MethodList = new List<MethodModel>();
        public List<PurposeModel> PurposeList = new List<PurposeModel>();
        public List<PestModel> addedPests = new List<PestModel>();
        public List<OpsPestModel> selectedPests = new List<OpsPestModel>();
        public List<PestModel> allPests = new List<PestModel>();

        /// <summary>
        /// SetBlockType replaces this only when the model's current BlockId is still in the new
        /// list, so a stale block left here decides whether BlockId is cleared.
        /// </summary>
        private BlockModel block = new BlockModel() { Id = 0 };

        public bool saved = true;
        public string area = null;
        private string blockSearch = "";
        private string blockOptionLabel = "Select Worksite";
        BlockModel selectedBlock = new BlockModel();
        public string pestLabel;
        private string errorMessage;
        private string successMessage;
        private string infoMessage;
        public List<Directions> Directions = new List<Directions>();
        public int selectedBlockTypeId;
        private string validationClass = "";

        protected override async Task OnInitializedAsync()
        {
            model.Date = DateTime.Now;

            try
            {
                ClientList = await ClientEndpoint.GetAll();
                UserList = await UserEndpoint.GetAllUsers();
                BlockTypeList = await BlockTypeEndpoint.GetActiveBlockTypes();

                //find ALL brushing block types
                BlockTypeList = BlockTypeList.Where(x => x.Name.ToUpper().Contains("BRUSHING")).ToList();

                // Copies the new model's block type so the selection starts in step with the
                // model.
                selectedBlockTypeId = model.BlockTypeId;

                PestList = await PestEndpoint.GetAll();
                ProductList = await HerbicideEndpoint.GetAll();
                MethodList = await MethodEndpoint.GetAll();
                PurposeList = await PurposeEndpoint.GetAll();

                selectedPests = await OpsRecordEndpoint.GetSelectedPests(model.Id);

                allPests = await PestEndpoint.GetAll();
            }
            catch (Exception ex)
            {
                // A failing call is only logged, so lists loaded before it keep their data and the
                // later ones stay empty.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Filters the already brushing-only block types by client id, then resets the type to 0
        /// through SetBlockType, which also rebuilds BlockList for that id.
        /// </summary>
        private void LoadBlockTypes(int c)
        {
            ClientBlockTypeList = BlockTypeList.Where(x => x.ClientId == c).ToList();
            model.BlockTypeId = 0;

            SetBlockType(0);
        }

        private void SetBlockType(int e)
        {
            model.BlockTypeId = e;
            selectedBlockTypeId = e;
            blockSearch = "";

            // Takes the assigned blocks of the matching type from the full BlockTypeList, dropping
            // blocks whose BlockHa is zero or less; an unknown id, such as 0, gives an empty list.
            BlockList = BlockTypeList.Where(x => x.Id == selectedBlockTypeId).FirstOrDefault()?.AssignedBlocks.Where(x => x.BlockHa > 0).ToList() ?? new List<BlockModel>();

            if (BlockList.Where(x => x.Id == model.BlockId).FirstOrDefault() != null)
            {
                block = BlockList.Where(x => x.Id == model.BlockId).FirstOrDefault();
            }

            // Example: a block of type 3 is chosen and type 5 is selected without that block;
            // block stays the type 3 block, 3 differs from 5, so BlockId is cleared to 0.
            if (block.BlockTypeId != selectedBlockTypeId)
            {
                model.BlockId = 0;
            }
        }

        private Task SetBlockId(int id)
        {
            model.BlockId = id;
            // An id not in BlockList, such as 0, leaves selectedBlock null, which turns off the
            // area cap in CalculateRate.
            selectedBlock = BlockList.Where(x => x.Id == id).FirstOrDefault();
            return Task.CompletedTask;
        }

        private void CalculateRate(decimal l, decimal a)
        {
            errorMessage = "";

            // Caps the area at what the block has left: with RemainingHa 2, an area of 3 is stored
            // as 2.
            if (selectedBlock != null && a > selectedBlock.RemainingHa)
            {
                a = selectedBlock.RemainingHa;
            }

            model.AreaTreated = a;
            model.ProductLitres = l;

            if (a > 0)
            {
                // Litres per unit area rounded to four places, e.g. 10 litres over 3 gives 3.3333;
                // a zero or negative area gives rate 0 instead of dividing.
                model.Rate = Math.Round(l / a, 4);
            }
            else
            {
                model.Rate = 0;
            }
        }

        private async Task CreateOpsRecord()
        {
            errorMessage = "";
            successMessage = "";
            try
            {
                // Checked before any endpoint call so a record without pests is never sent.
                if (model.SelectedPests.Count == 0)
                {
                    errorMessage = "Select at least one pest";
                    return;
                }
                returnedModel = await OpsRecordEndpoint.CreateOpsRecord(model);
                if (returnedModel != null)
                {
                    successMessage = "Your new ops record was created.";
                    NavManager.NavigateTo("/opsrecordlist", false);
                }
                else
                {
                    // A null reply is the endpoint's only failure signal here; thrown errors are
                    // shown through the catch below.
                    errorMessage = "Your ops record was not created. Please try again. You may already have a duplicate ops record.";
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
            }
        }

        /// <summary>
        /// The checkbox value arrives as text and is compared with false.ToString(), "False"; any
        /// other value is treated as checked.
        /// </summary>
        private async void SelectPest(PestModel pest, ChangeEventArgs e)
        {
            if (e.Value.ToString() == false.ToString())
            {
                saved = false;

                // Finds the first selected entry whose Pest is == to the clicked pest, so the
                // match depends on how PestModel compares.
                OpsPestModel deSelectedPest = model.SelectedPests.Where(x => x.Pest == pest).FirstOrDefault();
                model.SelectedPests?.Remove(deSelectedPest);

                allPests = allPests.OrderBy(x => x.PestName).ToList();

                if (model.SelectedPests.Count == 0)
                {
                    errorMessage = "Select at least one pest.";
                }
                else
                {
                    // MessageDelay is async void and not awaited, so this handler carries on while
                    // the message clears later.
                    MessageDelay("infoMessage", "Removing " + pest.PestName, 2000);
                }
            }
            else
            {
                errorMessage = "";
                MessageDelay("infoMessage", "Adding " + pest.PestName, 2000);
                saved = false;

                // The new entry carries the current model.Id, and the list is re-sorted by pest
                // name after each add.
                model.SelectedPests.Add(new OpsPestModel() { Pest = pest, OpsRecordId = model.Id });
                model.SelectedPests = model.SelectedPests.OrderBy(x => x.Pest.PestName).ToList();
            }
        }

        /// <summary>
        /// Shows the chosen message, waits delay milliseconds, clears it and renders again; an
        /// unrecognised messageType changes nothing.
        /// </summary>
        private async void MessageDelay(string messageType, string message, int delay)
        {
            if (messageType == "successMessage")
            {
                successMessage = message;
                StateHasChanged();
                if (delay > 0)
                {
                    await Task.Delay(delay);
                    // With a delay of 0 the success and error texts stay until something else
                    // clears them.
                    successMessage = "";
                }
                StateHasChanged();
            }

            if (messageType == "errorMessage")
            {

                errorMessage = message;
                StateHasChanged();
                if (delay > 0)
                {
                    await Task.Delay(delay);
                    errorMessage = "";
                }

                StateHasChanged();
            }

            if (messageType == "infoMessage")
            {
                infoMessage = message;
                if (delay > 0)
                {
                    // InvokeAsync runs the render on the component's dispatcher, as this method
                    // resumes after an await outside the event that started it.
                    await InvokeAsync(StateHasChanged);
                    await Task.Delay(delay);
                }

                // Unlike the other two types, an info message is cleared even when delay is 0, so
                // it shows only until this render.
                infoMessage = "";
                await InvokeAsync(StateHasChanged);
            }
        }

        private string FilterBlocks(ChangeEventArgs e)
        {
            string searchString = e.Value.ToString();

            // Selects the first worksite whose name contains the search text, compared in upper
            // case, that also belongs to the selected block type.
            var match = BlockList.Where(x => x.BlockName.ToUpper().Contains(searchString.ToUpper()) && x.BlockTypeId == selectedBlockTypeId).FirstOrDefault();

            if (searchString != "" && match != null)
            {
                blockOptionLabel = "Select Worksite";
                // SetBlockId returns an already completed task, so not awaiting it still leaves
                // the block set before returning.
                SetBlockId(match.Id);
            }
            else
            {
                blockOptionLabel = "Worksite not found.";
                SetBlockId(0);
            }

            return searchString;
        }

        /// <summary>
        /// Clears method and adjuvant, then fills defaults from text within the product name; an
        /// unknown product id gives an empty name and leaves both at 0.
        /// </summary>
        private void ChangeProduct(int productId)
        {
            model.MethodId = 0;
            model.AdjuvantId = 0;

            string productName = ProductList.Where(x => x.Id == productId).FirstOrDefault()?.Product ?? "";


            if (productName.ToUpper().Contains("RTU"))
            {
                model.MethodId = MethodList.Where(x => x.MethodName.ToUpper().Contains("BASAL")).FirstOrDefault()?.Id ?? 0;
            }

            // These checks run in order, so a name matching more than one rule keeps the method
            // from the last match; any lookup that finds nothing sets 0.
            if (productName.ToUpper().Contains("XRT"))
            {
                //Gateway Herbicide Adjuvant
                model.AdjuvantId = ProductList.Where(x => x.Product.ToUpper().Contains("GATEWAY")).FirstOrDefault() == null ? 0 : ProductList.Where(x => x.Product.ToUpper().Contains("GATEWAY")).FirstOrDefault().Id;

                model.MethodId = MethodList.Where(x => x.MethodName.ToUpper().Contains("FASAL")).FirstOrDefault() == null ? 0 : MethodList.Where(x => x.MethodName.ToUpper().Contains("FASAL")).FirstOrDefault().Id;
            }
            if (productName.ToUpper().Contains("VP480") || productName.ToUpper().Contains("VISIONMAX"))
            {
                model.MethodId = MethodList.Where(x => x.MethodName.ToUpper().Contains("TRUCK")).FirstOrDefault() == null ? 0 : MethodList.Where(x => x.MethodName.ToUpper().Contains("TRUCK")).FirstOrDefault().Id;
            }
        }
    }
}
