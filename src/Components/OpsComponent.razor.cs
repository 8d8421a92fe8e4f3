/*
 * A Blazor form, limited to the Lead and Admin roles, that builds an operations record for a
 * herbicide application and passes it to a parent through a callback. On initialization it loads
 * the product, method, purpose and pest lists. It then fills the working record from an
 * ampersand-separated query string, fetches the user's sign-out totals for the client, and presets
 * a product and method from keywords in the task name. Input handlers check entered litres against
 * those sign-out totals and compute the rate, checkbox handlers keep the selected pests sorted,
 * and the save handler validates the record before passing it on. Status text lives in three
 * message fields that a helper shows and then clears after a delay.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Authorization;
using System.Text.Json;
using HelperLibrary;
using Microsoft.JSInterop;
using JalvoDor.Services;

namespace JalvoDor.Components
{
    [Route("/OpsComponent")]
    [Authorize(Roles = "Lead, Admin")]
    public partial class OpsComponent : ComponentBase
    {
        /// <summary>
        /// The working record bound to the form. Every handler reads or writes it, and
        /// CreateOpsRecord passes it to opsSaved.
        /// </summary>
        private OpsRecordModel model = new();
        private string errorMessage;
        private string successMessage;
        private string infoMessage;

        public List<PestModel> PestList = new();
        public List<HerbicideModel> HerbicideList = new();
        public List<MethodModel> MethodList = new();
        public List<PurposeModel> PurposeList = new();
        public List<PestModel> addedPests = new();
        public List<OpsPestModel> selectedPests = new();
        public List<PestModel> allPests = new();
        public BlockModel block = new() { Id = 0 };
        /// <summary>
        /// Litres of each herbicide the user has signed out for this client. Loaded during
        /// initialization and used as the upper limit in CheckProductSignouts and
        /// CheckAdjuvantSignouts.
        /// </summary>
        public List<HerbicideSignoutSummaryModel> Signouts = new();
        public List<OpsRecordModel> opsRecords = new();

        /// <summary>
        /// Starts true, and SelectPest sets it to false whenever a pest is added or removed.
        /// </summary>
        public bool saved = true;
        public string area = null;
        public string pestLabel;
        public string taskName = "";
        public int myblocktypeid;

        public List<Directions> Directions = new();

        // Services =========================================================
        [Inject]
        private MessageService MessageService { get; set; }
        [Inject]        
        private NavigationManager NavManager { get; set; }
        [Inject]
        private IPurposeEndpoint PurposeEndpoint { get; set; }
        [Inject]
        private IMethodEndpoint MethodEndpoint { get; set; }
        [Inject]
        private IHerbicideEndpoint HerbicideEndpoint { get; set; }
        [Inject]
        private IPestEndpoint PestEndpoint { get; set; }
        [Inject]
        private IBlockTypeEndpoint BlockTypeEndpoint { get; set; }
        [Inject]
        private IBlockEndpoint BlockEndpoint { get; set; }
        [Inject]
        private IUserEndpoint UserEndpoint { get; set; }
        [Inject]
        private IClientEndpoint ClientEndpoint { get; set; }
        [Inject]
        private IOpsRecordEndpoint OpsRecordEndpoint { get; set; }

        // Parameters ==========================================================
        [Parameter]
        public string queryString { get; set; }

        /// <summary>
        /// Replaced with a new instance during initialization and with the working record on save,
        /// so a value passed in by the parent is never read here.
        /// </summary>
        [Parameter]
        public OpsRecordModel opsModel { get; set; }

        /// <summary>
        /// Called by CreateOpsRecord with the validated record.
        /// </summary>
        [Parameter]
        public Action<OpsRecordModel> opsSaved { get; set; }


        protected override async Task OnInitializedAsync()
        {
            model.Date = DateTime.Now;
            // Read before the first await: the parent's next render may set queryString anew.
            var paramArray = queryString?.Split('&');
            try
            {
                PestList = await PestEndpoint.GetAll();
                HerbicideList = await HerbicideEndpoint.GetAll();
                MethodList = await MethodEndpoint.GetAll();
                PurposeList = await PurposeEndpoint.GetAll();
                selectedPests = await OpsRecordEndpoint.GetSelectedPests(model.Id);
                allPests = await PestEndpoint.GetAll();
                //Declare and populate model from Query String
                myblocktypeid = model.BlockTypeId;
                opsModel = new OpsRecordModel();

                // The expected order is date as ticks, user id, client id, block type id, block
                // id, area treated and task name. For example, "...&u1&5&2&17&3.5&Basal Spray"
                // gives ClientId 5, BlockId 17 and AreaTreated 3.5. A shorter array or an
                // unparsable number throws into the catch below, so the later steps do not run.
                if (paramArray != null && paramArray.Length > 0)
                {
                    model.Date = new DateTime(long.Parse(paramArray[0]));
                    model.UserId = paramArray[1];
                    model.ClientId = int.Parse(paramArray[2]);
                    myblocktypeid = int.Parse(paramArray[3]);
                    model.BlockTypeId = int.Parse(paramArray[3]);
                    model.BlockId = int.Parse(paramArray[4]);
                    model.AreaTreated = decimal.Parse(paramArray[5]);
                    taskName = paramArray[6];
                }

                // Uses UserId and ClientId from the query string, so it must run after the parsing
                // above.
                Signouts = await OpsRecordEndpoint.GetSignoutSummaryByUser(model.UserId, model.ClientId);

                //Truck
                if (taskName.Contains("Basal", StringComparison.OrdinalIgnoreCase))
                {
                    // The task-name checks are separate ifs, so a name that matches several
                    // keywords keeps the values from the last match. For example, "Basal Truck"
                    // first presets the RTU product and the basal method, then the Truck block
                    // replaces both. When nothing matches, FirstOrDefault returns null and reading
                    // Id throws into the catch.
                    model.ProductId = HerbicideList.Where(x => x.Product.Contains("RTU", StringComparison.OrdinalIgnoreCase)).FirstOrDefault().Id;
                    model.MethodId = MethodList.Where(x => x.MethodName.Contains("Basal", StringComparison.OrdinalIgnoreCase)).FirstOrDefault().Id;
                }

                //Spot
                if (taskName.Contains("Fasal", StringComparison.OrdinalIgnoreCase))
                {
                    // Only this task type also presets an adjuvant.
                    model.ProductId = HerbicideList.Where(x => x.Product.Contains("XRT", StringComparison.OrdinalIgnoreCase)).FirstOrDefault().Id;
                    model.AdjuvantId = HerbicideList.Where(x => x.Product.Contains("Gateway", StringComparison.OrdinalIgnoreCase)).FirstOrDefault().Id;
                    model.MethodId = MethodList.Where(x => x.MethodName.Contains("Fasal", StringComparison.OrdinalIgnoreCase)).FirstOrDefault().Id;
                }

                //Broadcast Truck
                if (taskName.Contains("Truck", StringComparison.OrdinalIgnoreCase))
                {
                    model.ProductId = HerbicideList.Where(x => x.Product.Contains("VP480", StringComparison.OrdinalIgnoreCase) || x.Product.Contains("Visionmax", StringComparison.OrdinalIgnoreCase)).FirstOrDefault().Id;
                    model.MethodId = MethodList.Where(x => x.MethodName.Contains("Truck", StringComparison.OrdinalIgnoreCase)).FirstOrDefault().Id;
                }

                //Foliar Backpack
                if (taskName.Contains("Foliar Backpack", StringComparison.OrdinalIgnoreCase))
                {
                    model.ProductId = HerbicideList.Where(x => x.Product.Contains("VP480", StringComparison.OrdinalIgnoreCase) || x.Product.ToUpper().Contains("VISIONMAX")).FirstOrDefault().Id;
                    model.MethodId = MethodList.Where(x => x.MethodName.Contains("Foliar", StringComparison.OrdinalIgnoreCase) && x.MethodName.Contains("Backpack", StringComparison.OrdinalIgnoreCase)).FirstOrDefault().Id;
                }

                //Repellant Backpack
                if (taskName.Contains("Repellant", StringComparison.OrdinalIgnoreCase))
                {
                    model.ProductId = HerbicideList.Where(x => x.Product.Contains("TRICO", StringComparison.OrdinalIgnoreCase)).FirstOrDefault().Id;
                    // Uses the same foliar backpack method as the Foliar Backpack case, with a
                    // different product.
                    model.MethodId = MethodList.Where(x => x.MethodName.Contains("Foliar", StringComparison.OrdinalIgnoreCase) && x.MethodName.Contains("Backpack", StringComparison.OrdinalIgnoreCase)).FirstOrDefault().Id;
                }
            }
            catch (Exception e)
            {
                // Failures are only written to the console, and the form keeps whatever lists and
                // fields were loaded before the exception.
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Stores the area and litres on the record and derives litres per unit area rounded to
        /// four places, so 10 L over 3 gives 3.3333. A zero or negative area sets the rate to 0 and
        /// shows an error instead of dividing.
        /// </summary>
        private void CalculateRate(decimal l, decimal a)
        {
            model.AreaTreated = a;
            model.ProductLitres = l;
            if (a > 0) model.Rate = Math.Round(l / a, 4);
            else
            {
                model.Rate = 0;
                errorMessage = "Area treated must be greater than 0.";
            }
        }

        /// <summary>
        /// Validates a product litres entry and returns the value to store, capped at the amount
        /// signed out. An unparsable entry becomes 0. The sign-out total is compared by absolute
        /// value, so -5.5 and 5.5 both allow up to 5.5, and entering 8 appends the signed-out
        /// notice and returns 5.5. With no matching sign-out the tuple defaults to a null name and
        /// 0 litres, so any entry returns 0.
        /// </summary>
        private decimal CheckProductSignouts(ChangeEventArgs e)
        {
            errorMessage = "";
            if (model.ProductId == 0)
            {
                errorMessage = "Please select product first.";
                return 0;
            }

            decimal.TryParse(e.Value.ToString(), out decimal newValue);
            if (newValue <= 0) errorMessage = "Product litres must be greater than 0.";

            var (productName, productAmount) = Signouts
                .Where(x => x.HerbicideId == model.ProductId)
                .Select(x => (x.HerbicideName, x.Litres))
                .FirstOrDefault();


            if (newValue > Math.Abs(productAmount) || Math.Abs(productAmount) <= 0)
            {
                // Appended, so when both apply it follows the greater-than-0 text.
                errorMessage += $"You have {Math.Abs(productAmount):N2} L of {productName} signed out for this client";
                newValue = Math.Abs(productAmount) > 0 ? Math.Abs(productAmount) : 0;
            }

            return newValue;
        }

        /// <summary>
        /// Runs the same checks as CheckProductSignouts, applied to the adjuvant selection and its
        /// sign-out total.
        /// </summary>
        private decimal CheckAdjuvantSignouts(ChangeEventArgs e)
        {
            errorMessage = "";
            if (model.AdjuvantId == 0)
            {
                errorMessage = "Please select adjuvant first.";
                return 0;
            }

            decimal.TryParse(e.Value.ToString(), out decimal newValue);
            if (newValue <= 0) errorMessage = "Adjuvant litres must be greater than 0. ";

            var (adjuvantName, adjuvantAmount) = Signouts
                .Where(x => x.HerbicideId == model.AdjuvantId)
                .Select(x => (x.HerbicideName, x.Litres))
                .FirstOrDefault();

            if (newValue > Math.Abs(adjuvantAmount) || Math.Abs(adjuvantAmount) <= 0)
            {
                errorMessage += $"You have {Math.Abs(adjuvantAmount):N2} L of {adjuvantName} signed out for this client";
                newValue = Math.Abs(adjuvantAmount) > 0 ? Math.Abs(adjuvantAmount) : 0;
            }

            return newValue;
        }

        /// <summary>
        /// Validation stops at the first failure. At least one pest must be selected, and adjuvant
        /// litres and adjuvant selection must both be set or both be zero.
        /// </summary>
        private async Task CreateOpsRecord()
        {
            errorMessage = "";
            successMessage = "";

            try
            {
                if (model.SelectedPests.Count == 0)
                {
                    errorMessage = "Select at least one pest";
                    return;
                }

                if (model.AdjuvantLitres > 0 && model.AdjuvantId == 0)
                {
                    errorMessage = "Please select adjuvant or set adjuvant Litres to 0.";
                    return;
                }
                if (model.AdjuvantLitres == 0 && model.AdjuvantId > 0)
                {
                    errorMessage = "If adjuvant selected, adjuvant litres must be greater than 0.";
                    return;
                }
                // Unlike CalculateRate, this rate is not rounded. A zero area makes the decimal
                // division throw DivideByZeroException, which the catch shows as the error
                // message.
                model.Rate = model.ProductLitres / model.AreaTreated;
                opsModel = model;
                // Hands the record to the parent. An exception thrown by the callback is also
                // shown through errorMessage.
                opsSaved(opsModel);

            }
            catch (Exception e)
            {
                errorMessage = e.Message;
            }
        }

        /// <summary>
        /// Checkbox handler. The change value is compared with the string form of false, so "False"
        /// removes the pest from the record and any other value adds it.
        /// </summary>
        private async void SelectPest(PestModel pest, ChangeEventArgs e)
        {
            // De-select
            if (e.Value.ToString() == false.ToString())
            {
                saved = false;
                OpsPestModel deSelectedPest = model.SelectedPests.Where(x => x.Pest == pest).FirstOrDefault();
                model.SelectedPests?.Remove(deSelectedPest);
                // Only allPests is re-sorted here, and the selected list keeps its order after the
                // removal.
                allPests = allPests.OrderBy(x => x.PestName).ToList();

                if (model.SelectedPests.Count == 0)
                {
                    errorMessage = "Select at least one pest.";
                }
                else
                {
                    // MessageDelay is not awaited, so this handler returns at once and the info
                    // text clears by itself after two seconds.
                    MessageDelay("infoMessage", "Removing " + pest.PestName, 2000);
                }
            }
            // Select
            else
            {
                errorMessage = "";
                MessageDelay("infoMessage", "Adding " + pest.PestName, 2000);
                saved = false;
                model.SelectedPests.Add(new OpsPestModel
                {
                    Pest = pest,
                    OpsRecordId = model.Id
                });
                // Replaces the list with a new one sorted by pest name, so the selection is shown
                // in alphabetical order.
                model.SelectedPests = model.SelectedPests.OrderBy(x => x.Pest.PestName).ToList();
            }
        }

        /// <summary>
        /// Shows a message in the field named by messageType and, when delay is positive, clears it
        /// after that many milliseconds. An unknown type does nothing. Because the method is async
        /// void, callers cannot await it or observe its exceptions.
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
                // With a delay of 0 the success message stays until other code changes it.
                StateHasChanged();
                return;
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
                return;
            }
            if (messageType == "infoMessage")
            {
                infoMessage = message;
                if (delay > 0)
                {
                    // Unlike the other branches, this one queues the render through the
                    // component's dispatcher with InvokeAsync rather than calling StateHasChanged
                    // directly.
                    await InvokeAsync(StateHasChanged);
                    await Task.Delay(delay);
                }
                // Runs even when the delay is 0, so an info message with no delay is cleared
                // before any render shows it.
                infoMessage = "";
                await InvokeAsync(StateHasChanged);
                return;
            }
        }
    }
}
