/*
 * Code-behind for a Blazor page, limited to the OpsRecords and Admin roles, that edits one
 * existing ops record. On start it loads the record named by opsId, the lookup lists and the
 * record's block. It also keeps the block id and area the record had at load, so area limits can
 * give back the record's own hectares. Handlers then change the shared model in place:
 * CalculateRate caps area and works out the rate, SelectPest edits the pest list, and
 * ChangeProduct picks default method and adjuvant. Save and delete send the model to the endpoint
 * and navigate away on success; status strings carry feedback between handlers.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace JalvoDor.Pages.OpsRecords;

[Authorize(Roles = "OpsRecords, Admin")]
[Route("/edittimesheetops/{returnPage}/{userId}/{TimesheetPayperiodId}/{DetailId}/{fullName}/{clientName}/{taskName}/{queryString}/{opsId}/{*block}")]
public partial class EditTimesheetOps
{
    [Inject] private NavigationManager NavManager { get; set; }
    [Inject] IPurposeEndpoint PurposeEndpoint { get; set; }
    [Inject] IMethodEndpoint MethodEndpoint { get; set; }
    [Inject] IHerbicideEndpoint HerbicideEndpoint { get; set; }
    [Inject] IPestEndpoint PestEndpoint { get; set; }
    [Inject] IBlockTypeEndpoint BlockTypeEndpoint { get; set; }
    [Inject] IBlockEndpoint BlockEndpoint { get; set; }
    [Inject] IUserEndpoint UserEndpoint { get; set; }
    [Inject] IClientEndpoint ClientEndpoint { get; set; }
    [Inject] IOpsRecordEndpoint OpsRecordEndpoint { get; set; }

    /// <summary>
    /// Replaced by the loaded record during initialization; every handler edits this instance, and
    /// save or delete sends it as it stands.
    /// </summary>
    private OpsRecordModel model = new OpsRecordModel();
    private OpsPestModel opsPestModel = new OpsPestModel();
    private string errorMessage;
    private string successMessage;
    private string infoMessage;
    private string warningMessage;
    public List<PestModel> PestList = new List<PestModel>();
    public List<HerbicideModel> ProductList = new List<HerbicideModel>();
    public List<MethodModel> MethodList = new List<MethodModel>();
    public List<PurposeModel> PurposeList = new List<PurposeModel>();
    public List<OpsPestModel> selectedPests = new List<OpsPestModel>();
    public List<PestModel> allPests = new List<PestModel>();
    /// <summary>
    /// Set false whenever SelectPest changes the pest selection.
    /// </summary>
    public bool saved = true;
    /// <summary>
    /// Stays null until CalculateRate sees a positive area, so the zero-area error appears only
    /// after an area was once entered.
    /// </summary>
    public string? area = null;
    private string blockSearch = "";
    private string blockOptionLabel = "Select Worksite";
    /// <summary>
    /// SaveOpsRecord refuses to save while this equals "Select Pest(s)".
    /// </summary>
    public string pestLabel;
    private HelperLibrary.Models.BlockModel selectedBlock = new();
    public int selectedBlockTypeId;
    /// <summary>
    /// Snapshot of the record's block and area at load, used by CalculateRate so the record's own
    /// area still counts as available on its original block.
    /// </summary>
    private int originalBlockId;
    private decimal originalHa;
    /// <summary>
    /// Set when loading throws; SaveOpsRecord then refuses to save a partly loaded model.
    /// </summary>
    private bool loadFailed;

    [Parameter] public string? returnPage { get; set; }

    [Parameter] public string? TimesheetPayperiodId { get; set; }

    [Parameter] public string? DetailId { get; set; }

    [Parameter] public string? userId { get; set; }

    [Parameter] public string? fullName { get; set; }

    [Parameter] public string? clientName { get; set; }

    [Parameter] public string? taskName { get; set; }

    [Parameter] public string? block { get; set; }

    [Parameter] public string? queryString { get; set; }

    [Parameter] public string? opsId { get; set; }

    public List<Directions> Directions = new List<Directions>();

    protected override async Task OnInitializedAsync()
    {

        // Parsed outside the try block, so a non-numeric opsId throws here instead of setting
        // loadFailed.
        model.Id = int.Parse(opsId);
 
        try
        {
            // This call replaces the whole model, including the Id set above. The lists below are
            // loaded one after another. A failure leaves the rest at their empty defaults, shows an
            // error and blocks saving.
            model = await OpsRecordEndpoint.GetOpsRecordById(model.Id);
            PestList = await PestEndpoint.GetAll();
            ProductList = await HerbicideEndpoint.GetAll();
            MethodList = await MethodEndpoint.GetAll();
            PurposeList = await PurposeEndpoint.GetAll();
            // Loaded into a separate list; SelectPest works on model.SelectedPests, not on this
            // one.
            selectedPests = await OpsRecordEndpoint.GetSelectedPests(int.Parse(opsId));
            allPests = await PestEndpoint.GetAll();
            selectedBlockTypeId = model.BlockTypeId;
            originalBlockId = model.BlockId;
            originalHa = model.AreaTreated;
            // A null block result becomes an empty BlockModel, so CalculateRate can still read Id
            // and RemainingHa.
            selectedBlock = await BlockEndpoint.GetBlockById(model.BlockId) ?? new();
            
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            loadFailed = true;
            errorMessage = "The ops record could not be loaded. Please reload the page.";
        }

    }

    /// <summary>
    /// Takes litres (l) and area (a) and caps the area at what the block has left. Example: the
    /// record's own block has RemainingHa 3 and originalHa 2, and a is 6, so a becomes 5; with l =
    /// 10 the rate is 2.0000. On another block with RemainingHa 3, a becomes 3 and the rate is
    /// 3.3333.
    /// </summary>
    private void CalculateRate(decimal l, decimal a)
    {
        errorMessage = "";
        if (selectedBlock.Id != originalBlockId && a > selectedBlock.RemainingHa)
        {
            a = selectedBlock.RemainingHa;
            
        }

        if (selectedBlock.Id == originalBlockId && a > selectedBlock.RemainingHa + originalHa)
        {
            a = selectedBlock.RemainingHa + originalHa;
            
        }

        model.AreaTreated = a;
        model.ProductLitres = l;

        // A zero or negative area leaves Rate and area unchanged, though AreaTreated and
        // ProductLitres are still stored.
        if (a > 0)
        {
            model.Rate = Math.Round(l / a, 4);
            area = a.ToString();
        }
        else if (area != null)
        {
            errorMessage = "Area treated must be greater than 0.";
        }
    }


    //saving the OpsRecordModel

    private async Task SaveOpsRecord()
    {
        // Checked in order: a failed load blocks saving before the pest check.
        if (loadFailed)
        {
            errorMessage = "The ops record could not be loaded. Please reload the page.";
        }
        else if (pestLabel == "Select Pest(s)")
        {
            errorMessage = "Select at least one pest";
            
        }
        else
        {
            errorMessage = "";
            bool result = await OpsRecordEndpoint.EditOpsRecord(model);
            if (result)
            {
                // Rebuilds the return route from this page's own route values, in the same order,
                // with returnPage as the first segment.
                NavManager.NavigateTo($"/{returnPage}/{userId}/{TimesheetPayperiodId}/{DetailId}/{fullName}/{clientName}/{taskName}/{queryString}/{opsId}/{block}", false);
            }
            else
            {
                errorMessage = "Your ops record was not updated. Please try again. You may already have a duplicate ops record";
                
            }
        }
    }

    private async Task DeleteOpsRecord()
    {
        errorMessage = "";
        warningMessage = "";
        // Deletes at once; DeleteWarning only sets the prompt text and is not checked here.
        bool result = await OpsRecordEndpoint.DeleteOpsRecord(model);
        if (result)
        {
            NavManager.NavigateTo("/opsrecordlist", false);
        }
        else
        {
            errorMessage = "Your ops record was not deleted";
        }
    }

    private void DeleteWarning()
    {
        warningMessage = "Are you sure you want to permanently delete this record?";
    }

    private void ClearWarning()
    {
        warningMessage = "";
    }

    /// <summary>
    /// The checkbox value arrives as text, so it is compared with "False"; any other value is
    /// treated as a selection.
    /// </summary>
    private async void SelectPest(PestModel pest, ChangeEventArgs e)
    {
        if (e.Value.ToString() == false.ToString())
        {
            saved = false;
            OpsPestModel deSelectedPest = model.SelectedPests.Where(x => x.Pest.Id == pest.Id).FirstOrDefault();
            model.SelectedPests?.Remove(deSelectedPest);
            // Only re-sorts the full pest list by name; it does not change the selection.
            allPests = allPests.OrderBy(x => x.PestName).ToList();
            if (model.SelectedPests.Count == 0)
            {
                errorMessage = "Select at least one pest.";
                
            }
            else
            {
                // Not awaited, so the note clears after two seconds on its own while this handler
                // returns.
                MessageDelay("infoMessage", string.Concat("Removing " + pest.PestName), 2000);
            }
        }
        else
        {
            errorMessage = "";
            MessageDelay("infoMessage", string.Concat("Adding " + pest.PestName), 2000);
            saved = false;
            model.SelectedPests.Add(new OpsPestModel { Pest = pest, OpsRecordId = model.Id });
            // Rebuilds the list sorted by pest name, so added pests keep alphabetical order.
            model.SelectedPests = model.SelectedPests.OrderBy(x => x.Pest.PestName).ToList();
        }
    }

    /// <summary>
    /// messageType picks which field to set; an unknown type does nothing. With delay 0 or less,
    /// success and error messages stay shown, but the info message is cleared at once.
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
                successMessage = "";
            }

            StateHasChanged();
        }
        else if (messageType == "errorMessage")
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
        else if (messageType == "infoMessage")
        {
            infoMessage = message;
            if (delay > 0)
            {
                await InvokeAsync(StateHasChanged); //get Blazor-renderer to realize the infoMessage update
                await Task.Delay(delay);
            }

            infoMessage = "";
            await InvokeAsync(StateHasChanged); //get the Blazor-renderer to realize the infoMessage reset
        }
    }

    //to auto-select method and adjuvant when certain products are chosen
    private void ChangeProduct(int productId)
    {
        // Both are reset first, so a product that matches none of the names below leaves method
        // and adjuvant at 0; an unknown productId gives an empty name.
        model.MethodId = 0;
        model.AdjuvantId = 0;
        string prodStr = ProductList.Where(x => x.Id == productId).FirstOrDefault()?.Product ?? "";

        // Checks run in order and later matches overwrite MethodId; for example, a name containing
        // both RTU and XRT ends with the FASAL method.
        if(prodStr.ToUpper().Contains("RTU"))
        {
            // If no method contains "BASAL", the method stays unset.
            model.MethodId = MethodList.Where(x => x.MethodName.ToUpper().Contains("BASAL")).FirstOrDefault()?.Id ?? 0;
        }
        if(prodStr.ToUpper().Contains("XRT"))
        {
            // The adjuvant is taken from the product list itself, and it is 0 when no product name
            // contains GATEWAY.
            model.AdjuvantId = ProductList.Where(x => x.Product.ToUpper().Contains("GATEWAY")).FirstOrDefault() == null ? 0 : ProductList.Where(x => x.Product.ToUpper().Contains("GATEWAY")).FirstOrDefault().Id;
            model.MethodId = MethodList.Where(x => x.MethodName.ToUpper().Contains("FASAL")).FirstOrDefault() == null ? 0 : MethodList.Where(x => x.MethodName.ToUpper().Contains("FASAL")).FirstOrDefault().Id;
        }
        // Either name selects the first method containing TRUCK, or 0 if none does.
        if(prodStr.ToUpper().Contains("VP480") || prodStr.ToUpper().Contains("VISIONMAX"))
        {
            model.MethodId = MethodList.Where(x => x.MethodName.ToUpper().Contains("TRUCK")).FirstOrDefault() == null ? 0 : MethodList.Where(x => x.MethodName.ToUpper().Contains("TRUCK")).FirstOrDefault().Id;
        }
    }
}
