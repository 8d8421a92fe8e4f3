/*
 * Provides an admin-only Blazor page that loads one ops record by the route Id, lets the user
 * change its fields, and saves or deletes it through the ops record endpoint. OnInitializedAsync
 * replaces the model and fills the lookup lists. BuildRenderTree then draws the form by hand
 * through small helpers that each open a render region, so every helper can number its frames from
 * zero. Choices cascade from client to worksite type, worksite list and chosen worksite, and every
 * area, litres or worksite change runs CalculateRate. CalculateRate caps the area against the
 * worksite's remaining hectares, using originalBlockId and originalHa from load time, and
 * recomputes the rate. Four message strings drive the alerts at the top, and deleting takes two
 * clicks through warningMessage.
 */
using System.Linq.Expressions;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace JalvoDor.Pages.OpsRecords;

/// <summary>
/// Only users in the Admin role reach this page, and the route segment fills the Id parameter,
/// which is parsed as an int during load.
/// </summary>
[Authorize(Roles = "Admin")]
[Route("/editopsrecord/{Id}")]
public class EditOpsRecord : ComponentBase
{
    /// <summary>
    /// Each injected endpoint is called from OnInitializedAsync, SaveOpsRecord or DeleteOpsRecord,
    /// and NavManager is used only to leave the page after a successful save or delete.
    /// </summary>
    [Inject] private NavigationManager NavManager { get; set; }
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
    /// The record being edited is replaced wholesale by the loaded record, so the EditForm and
    /// every input bind to whichever instance is current at render time.
    /// </summary>
    OpsRecordModel model = new();
    OpsPestModel opsPestModel = new();

    /// <summary>
    /// All clients are kept here, but the client select offers only those that own at least one
    /// entry in BlockTypeList.
    /// </summary>
    public List<ClientModel> ClientList = new();

    public List<UserModel> UserList = new();

    /// <summary>
    /// Active worksite types are narrowed at load to names containing BRUSHING or ROADSIDE, and
    /// every other type and worksite list is derived from this one.
    /// </summary>
    public List<BlockTypeModel> BlockTypeList = new();

    /// <summary>
    /// Holds the worksite types of the chosen client and feeds the worksite type select; it is
    /// rebuilt whenever the client changes.
    /// </summary>
    public List<BlockTypeModel> ClientBlockTypeList = new();

    /// <summary>
    /// Holds the worksites assigned to the selected type that have BlockHa above zero; it feeds the
    /// worksite select, the search box and the remaining-hectares lookup.
    /// </summary>
    public List<BlockModel> BlockList = new();

    /// <summary>
    /// SaveOpsRecord refuses to save while this text equals "Select Pest(s)".
    /// </summary>
    public string pestLabel;

    public List<PestModel> PestList = new();

    public List<HerbicideModel> ProductList = new();

    public List<MethodModel> MethodList = new();

    public List<PurposeModel> PurposeList = new();

    BlockModel block = new();

    /// <summary>
    /// Filled at load from GetSelectedPests, while the checkbox state and the saved list come from
    /// model.SelectedPests instead.
    /// </summary>
    public List<OpsPestModel> selectedPests = new();

    /// <summary>
    /// Every known pest, with one checkbox each, shown in list order; removing a pest re-sorts this
    /// list by name.
    /// </summary>
    public List<PestModel> allPests = new();

    /// <summary>
    /// Set to false on every pest selection change.
    /// </summary>
    public bool saved = true;

    /// <summary>
    /// Each message string shows its alert in RenderMessages while it is non-blank; setting it to
    /// an empty string hides the alert on the next render.
    /// </summary>
    private string errorMessage;
    private string successMessage;
    private string infoMessage;
    private string warningMessage;

    [Parameter] public string Id { get; set; }

    /// <summary>
    /// Stays null until CalculateRate first sees a positive area, so an area of zero raises an
    /// error message only after a positive area has been entered once.
    /// </summary>
    public string area = null;

    /// <summary>
    /// The record's worksite and area as loaded. CalculateRate uses them so that the hectares this
    /// record already uses count as available while it stays on its original worksite.
    /// </summary>
    private int originalBlockId = new();
    /// <summary>
    /// Text of the worksite search box; it is cleared whenever the worksite type changes.
    /// </summary>
    private string blockSearch = "";

    /// <summary>
    /// Caption of the value-0 worksite option; FilterBlocks switches it to "Worksite not found."
    /// when a search has no match.
    /// </summary>
    private string blockOptionLabel = "Select Worksite";

    /// <summary>
    /// Can become null when the chosen id is not in BlockList, because it comes from
    /// FirstOrDefault; rendering and CalculateRate check for null before use.
    /// </summary>
    private BlockModel selectedBlock = new();

    /// <summary>
    /// Mirrors model.BlockTypeId and filters both the worksite options and the search matches.
    /// </summary>
    public int selectedBlockTypeId = new();

    private decimal originalHa = new();
    /// <summary>
    /// Set when loading throws; SaveOpsRecord checks it before calling the endpoint.
    /// </summary>
    private bool loadFailed;

    public List<Directions> Directions = new();

    /// <summary>
    /// Sequence numbers are fixed literals so Blazor's diff can match frames between renders. The
    /// EditForm's EditContext argument is ignored, and the child content simply returns
    /// RenderFormContent.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h2>Edit Ops Record</h2>\r\n\r\n");
        builder.OpenComponent<EditForm>(1);
        builder.AddAttribute(2, "Model", model);
        builder.AddAttribute(3, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
        builder.CloseComponent();
    }

    /// <summary>
    /// Each top-level block gets its own sequence number, and the helpers open regions so their
    /// inner numbering can restart at zero without colliding.
    /// </summary>
    private void RenderFormContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DataAnnotationsValidator>(0);
        builder.CloseComponent();

        builder.AddContent(1, RenderMessages);

        // Form rows: date and applicator. The applicator select binds a string user id and adds a
        // name attribute through the extra-attributes dictionary.
        AddFormRow(builder, 2, b =>
        {
            AddColumn(b, 0, "col-lg-3", "date", "Date:", c =>
                AddInput<InputDate<DateTime>, DateTime>(c, 0, "date", "form-control", model.Date,
                    EventCallback.Factory.Create<DateTime>(this, v => model.Date = v), () => model.Date));

            AddColumn(b, 1, "col-lg-4", "usercert", "Applicator:", c =>
                AddInput<InputSelect<string>, string>(c, 0, "usercert", "form-select", model.UserId,
                    EventCallback.Factory.Create<string>(this, v => model.UserId = v), () => model.UserId,
                    RenderApplicatorOptions,
                    new Dictionary<string, object> { ["name"] = "Applicator" }));
        });

        AddFormRow(builder, 3, b =>
        {
            // The client options are filtered against the block types: with types whose ClientIds
            // are 3 and 5, only clients 3 and 5 appear. A change runs LoadBlockTypes, which resets
            // the worksite type and worksite.
            AddColumn(b, 0, "col-lg-4", "client", "Client:", c =>
                AddInput<InputSelect<int>, int>(c, 0, "client", "form-select", model.ClientId,
                    EventCallback.Factory.Create<int>(this, id =>
                    {
                        model.ClientId = id;
                        LoadBlockTypes(id);
                    }),
                    () => model.ClientId,
                    o => AddOptions(o, "Select Client",
                        ClientList.Where(x => BlockTypeList.Select(y => y.ClientId).Contains(x.Id)).ToList(),
                        x => x.Id, x => x.ClientName)));

            // A type change runs SetBlockType, which rebuilds BlockList, clears the search text
            // and may clear the chosen worksite.
            AddColumn(b, 1, "col-lg-3", "blocktype", "Worksite Type:", c =>
                AddInput<InputSelect<int>, int>(c, 0, "blocktype", "form-select", model.BlockTypeId,
                    EventCallback.Factory.Create<int>(this, s =>
                    {
                        model.BlockTypeId = s;
                        SetBlockType(s);
                    }),
                    () => model.BlockTypeId,
                    o => AddOptions(o, "Select Worksite Type", ClientBlockTypeList, x => x.Id, x => x.Name)));
        });

        AddFormRow(builder, 4, b =>
        {
            AddColumn(b, 0, "col-lg-3", "block", "Worksite:", RenderWorksiteSearch);

            // The area input does not assign the model directly. It goes through CalculateRate, so
            // typing 4 when the worksite has 2.5 Ha remaining stores 2.5.
            AddColumn(b, 1, "col-lg-2", "areatreated", "Area Treated (Ha):", c =>
            {
                AddInput<InputNumber<decimal>, decimal>(c, 0, "areatreated", "form-control", model.AreaTreated,
                    EventCallback.Factory.Create<decimal>(this, a => CalculateRate(model.ProductLitres, a)),
                    () => model.AreaTreated);

                // The remaining-hectares hint is shown only when a worksite id is set and that
                // worksite was found in BlockList.
                if (model.BlockId > 0 && selectedBlock != null)
                {
                    c.OpenElement(1, "p");
                    c.AddAttribute(2, "class", "text-muted");
                    c.AddContent(3, selectedBlock.RemainingHa);
                    c.AddContent(4, " Ha remaining");
                    c.CloseElement();
                }
            });
        });

        builder.AddMarkupContent(5, "<hr>\r\n<h5>Product Information</h5>");

        AddFormRow(builder, 6, b =>
        {
            // A product change runs ChangeProduct, which resets the method and adjuvant and may
            // preset them from the product name.
            AddColumn(b, 0, "col-lg-3", "product", "Product:", c =>
                AddInput<InputSelect<int>, int>(c, 0, "product", "form-select", model.ProductId,
                    EventCallback.Factory.Create<int>(this, i =>
                    {
                        model.ProductId = i;
                        ChangeProduct(i);
                    }),
                    () => model.ProductId,
                    o => AddOptions(o, "Select Product", ProductList, x => x.Id, x => x.Product)));

            // Litres also go through CalculateRate, so the rate is recomputed with the current,
            // possibly capped, area.
            AddColumn(b, 1, "col-lg-2", "productlitres", "Litres:", c =>
                AddInput<InputNumber<decimal>, decimal>(c, 0, "productlitres", "form-control", model.ProductLitres,
                    EventCallback.Factory.Create<decimal>(this, l => CalculateRate(l, model.AreaTreated)),
                    () => model.ProductLitres));

            // The adjuvant options come from the same ProductList as the product select.
            AddColumn(b, 2, "col-lg-3", "adjuvant", "Adjuvant:", c =>
                AddInput<InputSelect<int>, int>(c, 0, "adjuvant", "form-select", model.AdjuvantId,
                    EventCallback.Factory.Create<int>(this, v => model.AdjuvantId = v), () => model.AdjuvantId,
                    o => AddOptions(o, "Select Adjuvant", ProductList, x => x.Id, x => x.Product)));

            AddColumn(b, 3, "col-lg-2", "adjuvantlitres", "Litres:", c =>
                AddInput<InputNumber<decimal>, decimal>(c, 0, "adjuvantlitres", "form-control", model.AdjuvantLitres,
                    EventCallback.Factory.Create<decimal>(this, v => model.AdjuvantLitres = v), () => model.AdjuvantLitres));
        });

        AddFormRow(builder, 7, b =>
        {
            AddColumn(b, 0, "col-lg-3", "method", "Method:", c =>
                AddInput<InputSelect<int>, int>(c, 0, "method", "form-select", model.MethodId,
                    EventCallback.Factory.Create<int>(this, v => model.MethodId = v), () => model.MethodId,
                    o => AddOptions(o, "Select Method", MethodList, x => x.Id, x => x.MethodName)));

            // The rate is display-only. A null forId makes AddColumn emit a label without a for
            // attribute.
            AddColumn(b, 1, "col-lg-3", null, "Application Rate:", c =>
            {
                c.OpenElement(0, "div");
                c.AddAttribute(1, "class", "align-bottom");
                c.AddContent(2, model.Rate);
                c.AddContent(3, " L/Ha");
                c.CloseElement();
            });
        });

        builder.AddMarkupContent(8, "<hr>\r\n<h5>Weather Data AM</h5>");

        AddFormRow(builder, 9, b =>
        {
            AddColumn(b, 0, "col-lg-2", "tempAm", "Temp (C):", c =>
                AddInput<InputNumber<decimal>, decimal>(c, 0, "tempAm", "form-control", model.TempAm,
                    EventCallback.Factory.Create<decimal>(this, v => model.TempAm = v), () => model.TempAm));

            AddColumn(b, 1, "col-lg-2", "humAm", "Hum (%):", c =>
                AddInput<InputNumber<decimal>, decimal>(c, 0, "humAm", "form-control", model.HumAm,
                    EventCallback.Factory.Create<decimal>(this, v => model.HumAm = v), () => model.HumAm));

            AddColumn(b, 2, "col-lg-3", "wsam", "Wind Speed (km/h):", c =>
                AddInput<InputNumber<decimal>, decimal>(c, 0, "wsam", "form-control", model.WindSpeedAm,
                    EventCallback.Factory.Create<decimal>(this, v => model.WindSpeedAm = v), () => model.WindSpeedAm));

            // The wind direction selects bind the Directions enum, and RenderDirectionOptions
            // supplies every enum value.
            AddColumn(b, 3, "col-lg-3", "wdam", "Wind Direction:", c =>
                AddInput<InputSelect<Directions>, Directions>(c, 0, "wdam", "form-select", model.WindDirAm,
                    EventCallback.Factory.Create<Directions>(this, v => model.WindDirAm = v), () => model.WindDirAm,
                    RenderDirectionOptions));
        });

        builder.AddMarkupContent(10, "<hr>\r\n<h5>Weather Data PM</h5>");

        AddFormRow(builder, 11, b =>
        {
            AddColumn(b, 0, "col-lg-2", "tempPm", "Temp (C):", c =>
                AddInput<InputNumber<decimal>, decimal>(c, 0, "tempPm", "form-control", model.TempPm,
                    EventCallback.Factory.Create<decimal>(this, v => model.TempPm = v), () => model.TempPm));

            AddColumn(b, 1, "col-lg-2", "humPm", "Hum (%):", c =>
                AddInput<InputNumber<decimal>, decimal>(c, 0, "humPm", "form-control", model.HumPm,
                    EventCallback.Factory.Create<decimal>(this, v => model.HumPm = v), () => model.HumPm));

            AddColumn(b, 2, "col-lg-3", "wspm", "Wind Speed (km/h):", c =>
                AddInput<InputNumber<decimal>, decimal>(c, 0, "wspm", "form-control", model.WindSpeedPm,
                    EventCallback.Factory.Create<decimal>(this, v => model.WindSpeedPm = v), () => model.WindSpeedPm));

            AddColumn(b, 3, "col-lg-3", "wdpm", "Wind Direction:", c =>
                AddInput<InputSelect<Directions>, Directions>(c, 0, "wdpm", "form-select", model.WindDirPm,
                    EventCallback.Factory.Create<Directions>(this, v => model.WindDirPm = v), () => model.WindDirPm,
                    RenderDirectionOptions));
        });

        builder.AddMarkupContent(12, "<hr>\r\n<h5>Pests Controlled</h5>");

        // The pest checkboxes go inside the usual row wrapper through the same AddFormRow helper.
        AddFormRow(builder, 13, RenderPests);

        AddFormRow(builder, 14, b =>
        {
            AddColumn(b, 0, "col-lg-3", "purpose", "Purpose:", c =>
                AddInput<InputSelect<int>, int>(c, 0, "purpose", "form-select", model.PurposeId,
                    EventCallback.Factory.Create<int>(this, v => model.PurposeId = v), () => model.PurposeId,
                    o => AddOptions(o, "Select Purpose", PurposeList, x => x.Id, x => x.PurposeName),
                    new Dictionary<string, object> { ["type"] = "submit" }));
        });

        builder.AddContent(15, RenderArchived);

        builder.AddContent(16, RenderButtons);
    }

    /// <summary>
    /// Alerts sit inside a sticky white container, and each one appears only while its string is
    /// non-blank. The warning alert carries the cancel and confirm buttons for deleting, and the
    /// validation summary always comes last.
    /// </summary>
    private void RenderMessages(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "bg-white sticky-top");

        if (!string.IsNullOrWhiteSpace(errorMessage))
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "alert alert-danger sticky-top");
            builder.AddAttribute(4, "role", "alert");
            builder.AddContent(5, errorMessage);
            builder.CloseElement();
        }

        if (!string.IsNullOrWhiteSpace(successMessage))
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "alert alert-success");
            builder.AddAttribute(8, "role", "alert");
            builder.AddContent(9, successMessage);
            builder.CloseElement();
        }

        if (!string.IsNullOrWhiteSpace(infoMessage))
        {
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "alert alert-info sticky-top");
            builder.AddAttribute(12, "role", "alert");
            builder.AddContent(13, infoMessage);
            // The info alert always ends with a reminder to save, since pest changes are only kept
            // in memory until Save.
            builder.AddMarkupContent(14, " - click save when you are done!");
            builder.CloseElement();
        }

        // The delete confirmation: Cancel clears the warning, and Confirm runs DeleteOpsRecord,
        // which also clears it.
        if (!string.IsNullOrWhiteSpace(warningMessage))
        {
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "container-fluid alert alert-danger alert-dismissible fade show sticky-top");
            builder.AddAttribute(17, "role", "alert");

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "row justify-content-between");

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "col-lg-4 mb-3");
            builder.OpenElement(22, "strong");
            builder.AddContent(23, warningMessage);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "col-lg-2 mb-3");
            builder.OpenElement(26, "button");
            builder.AddAttribute(27, "type", "button");
            builder.AddAttribute(28, "class", "btn btn-outline-primary");
            builder.AddAttribute(29, "aria-label", "Close");
            builder.AddAttribute(30, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearWarning));
            builder.AddContent(31, "Cancel Delete");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "col-lg-2");
            builder.OpenElement(34, "button");
            builder.AddAttribute(35, "id", "btn_deleteopsrecord");
            builder.AddAttribute(36, "type", "submit");
            builder.AddAttribute(37, "class", "btn btn-outline-danger");
            builder.AddAttribute(38, "data-bs-dismiss", "alert");
            builder.AddAttribute(39, "aria-label", "Close");
            builder.AddAttribute(40, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteOpsRecord));
            builder.AddContent(41, "Confirm Delete");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        // Lists the DataAnnotations validation messages from the surrounding EditForm's context.
        builder.OpenComponent<ValidationSummary>(42);
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// The placeholder option has an empty value, which suits the string UserId. Each user shows
    /// first and last name and the number of the first certificate whose type contains PESTICIDE,
    /// ignoring case; when there is none, the null content renders nothing.
    /// </summary>
    private void RenderApplicatorOptions(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<option value>Select Applicator</option>");

        foreach (var user in UserList)
        {
            builder.OpenElement(1, "option");
            builder.AddAttribute(2, "value", user.Id);
            builder.AddContent(3, user.FirstName);
            builder.AddContent(4, "  ");
            builder.AddContent(5, user.LastName);
            builder.AddContent(6, " ");
            builder.AddContent(7, user.Certificates
                .Where(x => x.CertificateType.ToUpper().Contains("PESTICIDE")).FirstOrDefault()?.CertificateNumber);
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Bootstrap's d-block d-xl-none classes show the search box only below the xl breakpoint, and
    /// the select beside it is always shown.
    /// </summary>
    private void RenderWorksiteSearch(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "input-group");

        builder.OpenElement(2, "input");
        builder.AddAttribute(3, "type", "text");
        builder.AddAttribute(4, "class", "form-control text-muted d-block d-xl-none");
        builder.AddAttribute(5, "id", "searchblocks");
        builder.AddAttribute(6, "placeholder", "Search...");
        // Every keystroke runs FilterBlocks, which selects the first matching worksite at once:
        // typing "ri" selects the first worksite of the current type whose upper-cased name
        // contains "RI".
        builder.AddAttribute(7, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => blockSearch = FilterBlocks(e)));
        builder.AddAttribute(8, "value", BindConverter.FormatValue(blockSearch));
        // The onchange binder also writes blockSearch, and SetUpdatesAttributeName tells the
        // renderer that this event updates the value attribute.
        builder.AddAttribute(9, "onchange", EventCallback.Factory.CreateBinder(this, v => blockSearch = v, blockSearch));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();

        // Only worksites of selectedBlockTypeId are offered, and the value-0 option carries
        // blockOptionLabel, so a failed search shows "Worksite not found." there.
        AddInput<InputSelect<int>, int>(builder, 10, "block", "form-select", model.BlockId,
            EventCallback.Factory.Create<int>(this, s => SetBlockId(s)), () => model.BlockId,
            o =>
            {
                o.OpenElement(0, "option");
                o.AddAttribute(1, "value", "0");
                o.AddContent(2, blockOptionLabel);
                o.CloseElement();

                foreach (var worksite in BlockList)
                {
                    if (worksite.BlockTypeId == selectedBlockTypeId)
                    {
                        o.OpenElement(3, "option");
                        o.AddAttribute(4, "value", worksite.Id);
                        o.AddContent(5, worksite.BlockName);
                        o.CloseElement();
                    }
                }
            },
            new Dictionary<string, object> { ["name"] = "Block" });

        builder.CloseElement();
    }

    private void RenderDirectionOptions(RenderTreeBuilder builder)
    {
        // Each enum value serves as both the option value and its text, after the usual value-0
        // placeholder.
        AddOptions(builder, "Choose Direction", Enum.GetValues<Directions>(), x => x, x => x);
    }

    /// <summary>
    /// Draws one checkbox per entry of allPests, checked when model.SelectedPests holds a pest with
    /// the same Id. The id attribute ties each checkbox to its label.
    /// </summary>
    private void RenderPests(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<label for=\"pest\">Select Pest(s)</label>");

        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "row mb-3 mt-3 horizontal-scrollable");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "d-flex flex-wrap");

        foreach (var pest in allPests)
        {
            bool isSelected = model.SelectedPests.Select(x => x.Pest.Id).Contains(pest.Id);
            // The value attribute carries the pest Id only while the pest is selected, and is
            // empty otherwise.
            string value = isSelected ? pest.Id.ToString() : "";

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "form-check form-check-inline");

            builder.OpenElement(7, "input");
            builder.AddAttribute(8, "class", "form-check-input fs-5");
            builder.AddAttribute(9, "type", "checkbox");
            builder.AddAttribute(10, "id", $"unselectedpests{pest.Id}");
            // The lambda captures the foreach variable, which C# gives a fresh copy on each
            // iteration, so each checkbox passes its own pest to SelectPest.
            builder.AddAttribute(11, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => SelectPest(pest, e)));
            builder.AddAttribute(12, "checked", isSelected);
            builder.AddAttribute(13, "value", value);
            builder.CloseElement();

            builder.AddContent(14, " ");

            builder.OpenElement(15, "label");
            builder.AddAttribute(16, "class", "form-check-label fs-5");
            builder.AddAttribute(17, "for", $"unselectedpests{pest.Id}");
            builder.AddContent(18, pest.PestName);
            builder.CloseElement();

            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Binds the Archived flag two-way: CreateBinder writes the checkbox value back to the model,
    /// and SetUpdatesAttributeName marks checked as the attribute the event updates.
    /// </summary>
    private void RenderArchived(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "form-group row mt-3 mb-3");
        builder.AddMarkupContent(2, "<label for=\"archived\" class=\"col-md-2 col-form-label\">Archived</label>");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "col-md-5");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "mb-3 mt-2 form-check");

        builder.OpenElement(7, "input");
        builder.AddAttribute(8, "type", "checkbox");
        builder.AddAttribute(9, "class", "form-check-input");
        builder.AddAttribute(10, "id", "archived");
        builder.AddAttribute(11, "checked", BindConverter.FormatValue(model.Archived));
        builder.AddAttribute(12, "onchange", EventCallback.Factory.CreateBinder(this, v => model.Archived = v, model.Archived));
        builder.SetUpdatesAttributeName("checked");
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Save runs SaveOpsRecord. Delete only sets the warning text, and the record is deleted only
    /// from the confirm button in that warning.
    /// </summary>
    private void RenderButtons(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row mt-5 mb-5");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col-md-12 text-right");
        builder.OpenElement(4, "button");
        builder.AddAttribute(5, "id", "btn_saveopsrecord");
        builder.AddAttribute(6, "type", "submit");
        builder.AddAttribute(7, "class", "btn btn-primary");
        builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveOpsRecord));
        builder.AddContent(9, "Save");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "row mt-3");
        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "col-md-12 text-right");
        builder.OpenElement(14, "button");
        builder.AddAttribute(15, "id", "btn_warndelete");
        builder.AddAttribute(16, "type", "submit");
        builder.AddAttribute(17, "class", "btn btn-danger");
        builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteWarning));
        builder.AddContent(19, "Delete");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// The region scopes sequence numbers, so the columns fragment can reuse 0, 1, 2 in every row
    /// without clashing with the outer numbering.
    /// </summary>
    private static void AddFormRow(RenderTreeBuilder builder, int sequence, RenderFragment columns)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "form-group row mb-3");
        builder.AddContent(6, columns);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Builds the label as a raw markup string from labelText and forId, then wraps it and the
    /// content in a div carrying cssClass, inside its own region.
    /// </summary>
    private static void AddColumn(RenderTreeBuilder builder, int sequence, string cssClass, string forId, string labelText, RenderFragment content)
    {
        string label = forId == null
            ? $"<label>{labelText}</label>"
            : $"<label for=\"{forId}\">{labelText}</label>";

        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", cssClass);
        builder.AddMarkupContent(2, label);
        builder.AddContent(3, content);
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Wires any Blazor input component the same way. Value, ValueChanged and ValueExpression
    /// together give a two-way binding, and ValueExpression names the model field that the
    /// EditContext validates and reports.
    /// </summary>
    private static void AddInput<TComponent, TValue>(RenderTreeBuilder builder, int sequence, string id, string cssClass,
        TValue value, EventCallback<TValue> valueChanged, Expression<Func<TValue>> valueExpression,
        RenderFragment options = null, Dictionary<string, object> extraAttributes = null)
        where TComponent : IComponent
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<TComponent>(0);
        builder.AddAttribute(1, "id", id);
        builder.AddAttribute(2, "class", cssClass);
        builder.AddMultipleAttributes(3, extraAttributes);
        builder.AddAttribute(4, "Value", value);
        builder.AddAttribute(5, "ValueChanged", valueChanged);
        builder.AddAttribute(6, "ValueExpression", valueExpression);
        // ChildContent is added only when options are given, which is the case for the InputSelect
        // uses in this page.
        if (options != null)
        {
            builder.AddAttribute(7, "ChildContent", options);
        }
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// The placeholder has value 0, which matches the unset default of the int ids bound to these
    /// selects. Each item's value and text come from the two selectors.
    /// </summary>
    private static void AddOptions<TItem>(RenderTreeBuilder builder, string placeholder, IEnumerable<TItem> items,
        Func<TItem, object> getValue, Func<TItem, object> getText)
    {
        builder.AddMarkupContent(0, $"<option value=\"0\">{placeholder}</option>");

        foreach (var item in items)
        {
            builder.OpenElement(1, "option");
            builder.AddAttribute(2, "value", getValue(item));
            builder.AddContent(3, getText(item));
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Loads the record and every lookup list in turn. A failure is written to the console and
    /// shown, and blocks saving; the page then renders with whatever lists were loaded before it.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // Get record to edit
        model.Id = int.Parse(Id);
        // Every await is inside this block, so a throw at any step leaves the later lists at their
        // empty defaults and sets loadFailed.
        try
        {
            // Replaces the whole model, including the Id assigned just above.
            model = await OpsRecordEndpoint.GetOpsRecordById(int.Parse(Id));

            ClientList = await ClientEndpoint.GetAll();

            UserList = await OpsRecordEndpoint.GetCertifiedUsers();

            // The record's applicator may not be in the certified list. When it is missing, that
            // user is fetched and appended so the select can still show the current value.
            if (UserList.Select(x => x.Id).Contains(model.UserId) == false)
            {
                var user = await UserEndpoint.GetUserById(model.UserId);
                UserList.Add(user);
            }

            BlockTypeList = await BlockTypeEndpoint.GetActiveBlockTypes();
            BlockTypeList = BlockTypeList.Where(x => x.Name.ToUpper().Contains("BRUSHING") || 
            x.Name.ToUpper().Contains("ROADSIDE")).ToList();

            PestList = await PestEndpoint.GetAll();

            ProductList = await HerbicideEndpoint.GetAll();

            MethodList = await MethodEndpoint.GetAll();

            PurposeList = await PurposeEndpoint.GetAll();

            selectedPests = await OpsRecordEndpoint.GetSelectedPests(int.Parse(Id));

            allPests = await PestEndpoint.GetAll();

            // Seeds the type filter and the client's type list from the loaded record, so the
            // worksite controls start on its current choices.
            selectedBlockTypeId = model.BlockTypeId;

            ClientBlockTypeList = BlockTypeList.Where(x => x.ClientId == model.ClientId).ToList();

            // When no listed type matches the record's type, the worksite list is left empty.
            BlockList = BlockTypeList
                .Where(x => x.Id == selectedBlockTypeId).FirstOrDefault()?.AssignedBlocks?
                .Where(x => x.BlockHa > 0).ToList() ?? new();

            // Captured after the model is loaded and before any edit, because CalculateRate
            // compares later choices against these values.
            originalBlockId = model.BlockId;

            originalHa = model.AreaTreated;

            // Null when the record's worksite is not in BlockList, for example when its BlockHa is
            // zero, which hides the remaining-hectares hint.
            selectedBlock = BlockList.Where(x => x.Id == model.BlockId).FirstOrDefault();

        }
        catch (Exception ex)
        {
            // Only the exception message goes to the console, and the user sees a generic reload
            // prompt.
            Console.WriteLine(ex.Message);
            loadFailed = true;
            errorMessage = "The ops record could not be loaded. Please reload the page.";
        }
    }

    /// <summary>
    /// A new client narrows the types to its own, clears the chosen type, and lets SetBlockType(0)
    /// rebuild the worksite list and drop the worksite if it no longer fits.
    /// </summary>
    private void LoadBlockTypes(int c)
    {
        ClientBlockTypeList = BlockTypeList.Where(x => x.ClientId == c).ToList();

        model.BlockTypeId = 0;

        SetBlockType(0);
    }

    /// <summary>
    /// Rebuilds BlockList for the new type. The block field keeps the last worksite found for the
    /// current BlockId; if that worksite's type differs from the new one, BlockId is reset to 0. If
    /// the id is not in the new list, block keeps its earlier value.
    /// </summary>
    private void SetBlockType(int e)
    {
        model.BlockTypeId = e;
        selectedBlockTypeId = e;

        blockSearch = "";

        BlockList = BlockTypeList
                .Where(x => x.Id == selectedBlockTypeId).FirstOrDefault()?.AssignedBlocks?
                .Where(x => x.BlockHa > 0).ToList() ?? new();

        if (BlockList.Where(x => x.Id == model.BlockId).FirstOrDefault() != null)
        {
            block = BlockList.Where(x => x.Id == model.BlockId).FirstOrDefault();
        }

        if (block.BlockTypeId != selectedBlockTypeId)
        {
            model.BlockId = 0;
        }
    }

    /// <summary>
    /// Returns a completed Task so it fits the EventCallback. It reruns CalculateRate so the area
    /// is capped against the newly chosen worksite.
    /// </summary>
    private Task SetBlockId(int id)
    {
        model.BlockId = id;

        selectedBlock = BlockList.Where(x => x.Id == id).FirstOrDefault();

        CalculateRate(model.ProductLitres, model.AreaTreated);

        return Task.CompletedTask;
    }

    /// <summary>
    /// Caps the area and derives the rate. A different worksite with 3 Ha remaining caps 5 down to
    /// 3. On the original worksite with 1 Ha remaining and originalHa 2, the cap is 3, because the
    /// record's own 2 Ha are already counted as used.
    /// </summary>
    private void CalculateRate(decimal l, decimal a)
    {
        // Clears any error message, whatever set it, before checking again.
        errorMessage = "";

        if (selectedBlock != null && selectedBlock.Id != originalBlockId && a > selectedBlock.RemainingHa)
        {
            a = selectedBlock.RemainingHa;
        }

        if (selectedBlock != null && selectedBlock.Id == originalBlockId && a > selectedBlock.RemainingHa + originalHa)
        {
            a = selectedBlock.RemainingHa + originalHa;
        }

        model.AreaTreated = a;
        model.ProductLitres = l;

        if (a > 0)
        {
            // For example, 10 L over 3 Ha gives 3.3333 L/Ha. With a zero area the rate keeps its
            // previous value.
            model.Rate = Math.Round(l / a, 4);
            area = a.ToString();
        }
        else
        {
            if (area != null)
            {
                errorMessage = "Area treated must be greater than 0.";
            }
        }
    }

    /// <summary>
    /// Saving is blocked when the record did not load or pestLabel equals the placeholder text. On
    /// success the page navigates to the list. On failure it stays and shows a message that
    /// suggests a possible duplicate.
    /// </summary>
    private async Task SaveOpsRecord()
    {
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

            // The whole model, including SelectedPests, is sent to the endpoint, and a false
            // result keeps the user on the page.
            bool result = await OpsRecordEndpoint.EditOpsRecord(model);

            if (result)
            {
                NavManager.NavigateTo("/opsrecordlist", false);
            }
            else
            {
                errorMessage = "Your ops record was not updated. Please try again. You may already have a duplicate ops record";
            }
        }

    }

    /// <summary>
    /// Clears both messages first, so the confirmation alert disappears even when the delete fails.
    /// </summary>
    private async Task DeleteOpsRecord()
    {
        errorMessage = "";
        warningMessage = "";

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
    /// The checkbox value's text is compared with "False", and any other value counts as checked.
    /// Removing takes the pest's entry out of model.SelectedPests and warns when none remain.
    /// Adding appends a new entry linked to this record and re-sorts the list by pest name.
    /// </summary>
    private async void SelectPest(PestModel pest, ChangeEventArgs e)
    {
        if (e.Value.ToString() == false.ToString())
        {
            saved = false;
            var deSelectedPest = model.SelectedPests.Where(x => x.Pest.Id == pest.Id).FirstOrDefault();
            model.SelectedPests?.Remove(deSelectedPest);

            // Re-sorting allPests by name changes the order of the checkboxes on the next render.
            allPests = allPests.OrderBy(x => x.PestName).ToList();

            if (model.SelectedPests.Count == 0)
            {
                errorMessage = "Select at least one pest.";
            }
            else
            {
                MessageDelay("infoMessage", $"Removing {pest.PestName}", 2000);
            }
        }
        else
        {
            errorMessage = "";
            MessageDelay("infoMessage", $"Adding {pest.PestName}", 2000);

            saved = false;
            model.SelectedPests.Add(new OpsPestModel { Pest = pest, OpsRecordId = model.Id });

            model.SelectedPests = model.SelectedPests.OrderBy(x => x.Pest.PestName).ToList();
        }
    }

    /// <summary>
    /// Runs without being awaited: it sets the chosen message, re-renders, waits delay
    /// milliseconds, then clears the message and re-renders. For example, 2000 shows the info text
    /// for about two seconds.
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
                await InvokeAsync(StateHasChanged);
                await Task.Delay(delay);
            }
            infoMessage = "";
            await InvokeAsync(StateHasChanged);
        }
    }

    /// <summary>
    /// Case-insensitive match on the first worksite of the selected type. An empty search string
    /// sets the "not found" caption and clears the worksite. The typed text is returned so the
    /// oninput handler can store it.
    /// </summary>
    private string FilterBlocks(ChangeEventArgs e)
    {
        string searchString = e.Value.ToString();

        var result = BlockList.Where(x => x.BlockName.ToUpper().Contains(searchString.ToUpper()) &&
            x.BlockTypeId == selectedBlockTypeId).FirstOrDefault();

        if (searchString != "" && result != null)
        {
            blockOptionLabel = "Select Worksite";
            SetBlockId(result.Id);
        }
        else
        {
            blockOptionLabel = "Worksite not found.";
            SetBlockId(0);
        }

        return searchString;
    }

    /// <summary>
    /// Resets the method and adjuvant, then applies presets from name tests in order. A later match
    /// overwrites an earlier MethodId, and an unknown product id gives an empty name, which leaves
    /// both at 0.
    /// </summary>
    private void ChangeProduct(int productId)
    {
        model.MethodId = 0;
        model.AdjuvantId = 0;

        var productName = ProductList.Where(x => x.Id == productId).FirstOrDefault()?.Product ?? "";

        if (productName.ToUpper().Contains("RTU"))
        {
            // When no method name contains BASAL, the method stays unset, as in the XRT and truck
            // branches.
            model.MethodId = MethodList.Where(x => x.MethodName.ToUpper().Contains("BASAL")).FirstOrDefault()?.Id ?? 0;
        }

        if (productName.ToUpper().Contains("XRT"))
        {
            // Presets the adjuvant to the first product whose name contains GATEWAY, and the
            // method to the first whose name contains FASAL; each is 0 when no name matches.
            model.AdjuvantId = ProductList.Where(x => x.Product.ToUpper().Contains("GATEWAY")).FirstOrDefault() == null ? 0 : ProductList.Where(x => x.Product.ToUpper().Contains("GATEWAY")).FirstOrDefault().Id;
            model.MethodId = MethodList.Where(x => x.MethodName.ToUpper().Contains("FASAL")).FirstOrDefault() == null ? 0 : MethodList.Where(x => x.MethodName.ToUpper().Contains("FASAL")).FirstOrDefault().Id;
        }

        // A match on either name fragment presets the method to the first one whose name contains
        // TRUCK, or 0 when none does.
        if (productName.ToUpper().Contains("VP480") || productName.ToUpper().Contains("VISIONMAX"))
        {
            model.MethodId = MethodList.Where(x => x.MethodName.ToUpper().Contains("TRUCK")).FirstOrDefault() == null ? 0 : MethodList.Where(x => x.MethodName.ToUpper().Contains("TRUCK")).FirstOrDefault().Id;
        }

    }
}
