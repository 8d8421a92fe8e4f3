/*
 * Renders and handles an edit form for one herbicide signout record, fetched by the route's Id,
 * with the route's inventory segment giving the litres remaining per herbicide. OnInitializedAsync
 * loads the record, certified users, active clients, products and signout types, parses the
 * inventory pairs, then sets loaded so BuildRenderTree draws the form. The form reveals one
 * section at a time as name, client, signout type and product are chosen, and UpdateSignoutVolume
 * keeps containers and litres consistent through the product's container volume. On a valid submit
 * EditSignout fills in display names, applies the sign for usage and disposal, checks usage
 * against inventory and saves, returning to the signout list on success.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Collections;
using System.Linq.Expressions;


namespace JalvoDor.Pages.OpsRecords;

/// <summary>
/// Only users in the OpsRecords or Admin role can reach the page; the Id segment is parsed as an
/// int for the record lookup, and inventory carries the ampersand-separated pairs read in
/// OnInitializedAsync.
/// </summary>
[Authorize(Roles = "OpsRecords, Admin")]
[Route("/editherbicidesignout/{Id}/{inventory}")]
public class EditHerbicideSignout : ComponentBase
{
    [Inject]
    private NavigationManager NavManager { get; set; }

    [Inject]
    private IClientEndpoint ClientEndpoint { get; set; }

    [Inject]
    private IUserEndpoint UserEndpoint { get; set; }

    /// <summary>
    /// Supplies the product list; each product links a herbicide to a container volume, which
    /// drives every conversion between containers and litres.
    /// </summary>
    [Inject]
    private IHerbicideEndpoint HerbicideEndpoint { get; set; }

    [Inject]
    private IOpsRecordEndpoint OpsRecordEndpoint { get; set; }

    [Parameter]
    public string Id { get; set; }

    [Parameter]
    public string inventory { get; set;}

    /// <summary>
    /// Replaced by the fetched signout in OnInitializedAsync, bound to the form, and changed in
    /// place by EditSignout before it is sent.
    /// </summary>
    HerbicideSignoutModel model = new HerbicideSignoutModel();
    List<ProductModel> products = new List<ProductModel>();
    List<UserModel> certifiedUsers = new List<UserModel>();
    List<ClientModel> clients = new List<ClientModel>();

    // Error Message
    private string errorMessage;
    private string successMessage;
    private string infoMessage;

    /// <summary>
    /// Chooses which of the two quantity inputs is shown; both values are kept in step by
    /// UpdateSignoutVolume, so toggling loses nothing. The label text also serves as the input's id
    /// and the label's for target.
    /// </summary>
    private bool showContainers = true;
    private string label { get => showContainers ? "Containers" : "Litres"; }
    private string switchLabel { get => showContainers ? "Show Litres" : "Show Containers"; }
    /// <summary>
    /// Container volume in litres of the selected product, refreshed on each quantity or product
    /// change and in the inventory-cap branch of EditSignout.
    /// </summary>
    decimal productVolume;
    /// <summary>
    /// Stays false until OnInitializedAsync finishes, because Blazor renders once while the awaited
    /// loads are still pending and the form needs the fetched model and lists.
    /// </summary>
    bool loaded = false;

    /// <summary>
    /// Litres remaining, keyed by herbicide id rather than product id, so products sharing a
    /// herbicide in different container sizes draw on one total.
    /// </summary>
    private Dictionary<int, decimal> inventoryDict = new Dictionary<int, decimal>();

    IEnumerable<SignoutTypes> signoutTypes;

    /// <summary>
    /// Sequence numbers are fixed literals so the renderer can match frames between renders; loops
    /// and branches reuse the same numbers on every pass.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h3>Edit Herbicide Signout</h3>\r\n\r\n");

        // Messages
        builder.OpenElement(1, "div");
        // sticky-top keeps the alerts in view while scrolling; each alert renders only when its
        // text is non-blank, so setting a message to "" hides it.
        builder.AddAttribute(2, "class", "sticky-top");
        if (!string.IsNullOrWhiteSpace(errorMessage))
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "alert alert-danger");
            builder.AddAttribute(5, "role", "alert");
            builder.AddContent(6, errorMessage);
            builder.CloseElement();
        }
        if (!string.IsNullOrWhiteSpace(successMessage))
        {
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "alert alert-success");
            builder.AddAttribute(9, "role", "alert");
            builder.AddContent(10, successMessage);
            builder.CloseElement();
        }
        if (!string.IsNullOrWhiteSpace(infoMessage))
        {
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "alert alert-info");
            builder.AddAttribute(13, "role", "alert");
            builder.AddContent(14, infoMessage);
            builder.CloseElement();
        }
        builder.CloseElement();

        if (!loaded)
        {
            return;
        }

        builder.OpenComponent<EditForm>(15);
        builder.AddAttribute(16, "Model", model);
        builder.AddAttribute(17, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, EditSignout));
        // The form body is a fragment taking the EditContext; a return inside it ends only this
        // fragment, so each early return below hides every later section and the Save button until
        // the earlier choice is made.
        builder.AddAttribute(18, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
        {
            // Date
            formBuilder.OpenElement(19, "div");
            formBuilder.AddAttribute(20, "class", "row mb-3");
            formBuilder.OpenElement(21, "div");
            formBuilder.AddAttribute(22, "class", "col");
            formBuilder.OpenElement(23, "div");
            formBuilder.AddAttribute(24, "class", "form-group row");
            formBuilder.AddMarkupContent(25, "<label for=\"product\" class=\"col-md-2 col-form-label\">Date</label>");
            formBuilder.OpenElement(26, "div");
            formBuilder.AddAttribute(27, "class", "col-md-5");
            formBuilder.OpenComponent<InputDate<DateTime>>(28);
            formBuilder.AddAttribute(29, "id", "date");
            formBuilder.AddAttribute(30, "class", "form-control");
            formBuilder.AddAttribute(31, "Value", model.Date);
            // InputDate needs Value, ValueChanged and ValueExpression together; the expression is
            // what lets the validation message find model.Date.
            formBuilder.AddAttribute(32, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => model.Date = value));
            formBuilder.AddAttribute(33, "ValueExpression", (Expression<Func<DateTime>>)(() => model.Date));
            formBuilder.CloseComponent();
            formBuilder.OpenComponent<ValidationMessage<DateTime>>(35);
            formBuilder.AddAttribute(36, "For", (Expression<Func<DateTime>>)(() => model.Date));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.CloseElement();

            // Name
            formBuilder.OpenElement(38, "div");
            formBuilder.AddAttribute(39, "class", "row mb-3");
            formBuilder.OpenElement(40, "div");
            formBuilder.AddAttribute(41, "class", "col");
            formBuilder.OpenElement(42, "div");
            formBuilder.AddAttribute(43, "class", "form-group row");
            formBuilder.AddMarkupContent(44, "<label for=\"name\" class=\"col-md-2 col-form-label\">Name</label>");
            formBuilder.OpenElement(45, "div");
            formBuilder.AddAttribute(46, "class", "col-md-5");
            formBuilder.OpenComponent<InputSelect<string>>(47);
            formBuilder.AddAttribute(48, "id", "name");
            formBuilder.AddAttribute(49, "class", "form-select");
            formBuilder.AddAttribute(50, "Value", model.UserId);
            formBuilder.AddAttribute(51, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.UserId = value));
            formBuilder.AddAttribute(52, "ValueExpression", (Expression<Func<string>>)(() => model.UserId));
            formBuilder.AddAttribute(53, "ChildContent", (RenderFragment)(optionBuilder =>
            {
                // The placeholder posts "0", which the check after this section treats as no name
                // chosen. Each user shows name plus first certificate number, the same text
                // EditSignout stores as UserName.
                optionBuilder.AddMarkupContent(54, "<option value=\"0\">Select Name</option>");
                foreach (var h in certifiedUsers)
                {
                    optionBuilder.OpenElement(55, "option");
                    optionBuilder.AddAttribute(56, "value", h.Id);
                    optionBuilder.AddContent(57, $"{h.FirstName} {h.LastName} - {h.Certificates[0].CertificateNumber}");
                    optionBuilder.CloseElement();
                }
            }));
            formBuilder.CloseComponent();
            formBuilder.OpenComponent<ValidationMessage<string>>(59);
            formBuilder.AddAttribute(60, "For", (Expression<Func<string>>)(() => model.UserId));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.CloseElement();

            // While the placeholder is selected, rendering stops here, so client, type, product
            // and Save stay hidden.
            if (model.UserId == "0")
            {
                return;
            }

            // Client
            formBuilder.OpenElement(61, "div");
            formBuilder.AddAttribute(62, "class", "row mb-3");
            formBuilder.OpenElement(63, "div");
            formBuilder.AddAttribute(64, "class", "col");
            formBuilder.OpenElement(65, "div");
            formBuilder.AddAttribute(66, "class", "form-group row");
            formBuilder.AddMarkupContent(67, "<label for=\"client\" class=\"col-md-2 col-form-label\">Client</label>");
            formBuilder.OpenElement(68, "div");
            formBuilder.AddAttribute(69, "class", "col-md-5");
            formBuilder.OpenComponent<InputSelect<int>>(70);
            formBuilder.AddAttribute(71, "id", "client");
            formBuilder.AddAttribute(72, "class", "form-select");
            formBuilder.AddAttribute(73, "Value", model.ClientId);
            formBuilder.AddAttribute(74, "ValueChanged", EventCallback.Factory.Create<int>(this, value => model.ClientId = value));
            formBuilder.AddAttribute(75, "ValueExpression", (Expression<Func<int>>)(() => model.ClientId));
            formBuilder.AddAttribute(76, "ChildContent", (RenderFragment)(optionBuilder =>
            {
                optionBuilder.AddMarkupContent(77, "<option value=\"0\">Select Client</option>");
                foreach (var l in clients)
                {
                    optionBuilder.OpenElement(78, "option");
                    optionBuilder.AddAttribute(79, "value", l.Id);
                    optionBuilder.AddContent(80, l.ClientName);
                    optionBuilder.CloseElement();
                }
            }));
            formBuilder.CloseComponent();
            formBuilder.OpenComponent<ValidationMessage<int>>(82);
            formBuilder.AddAttribute(83, "For", (Expression<Func<int>>)(() => model.ClientId));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.CloseElement();

            // A client id of 0 or below means the placeholder is still selected, so later sections
            // stay hidden.
            if (model.ClientId <= 0)
            {
                return;
            }

            // Signout type
            formBuilder.OpenElement(84, "div");
            formBuilder.AddAttribute(85, "class", "row mb-3");
            formBuilder.OpenElement(86, "div");
            formBuilder.AddAttribute(87, "class", "col");
            formBuilder.OpenElement(88, "div");
            formBuilder.AddAttribute(89, "class", "form-group row");
            formBuilder.AddMarkupContent(90, "<label for=\"type\" class=\"col-md-2 col-form-label\">Signout Type</label>");
            formBuilder.OpenElement(91, "div");
            formBuilder.AddAttribute(92, "class", "col-md-5");
            formBuilder.OpenComponent<InputSelect<SignoutTypes>>(93);
            formBuilder.AddAttribute(94, "id", "type");
            formBuilder.AddAttribute(95, "class", "form-select");
            formBuilder.AddAttribute(96, "Value", model.SignoutType);
            formBuilder.AddAttribute(97, "ValueChanged", EventCallback.Factory.Create<SignoutTypes>(this, value => model.SignoutType = value));
            formBuilder.AddAttribute(98, "ValueExpression", (Expression<Func<SignoutTypes>>)(() => model.SignoutType));
            formBuilder.AddAttribute(99, "ChildContent", (RenderFragment)(optionBuilder =>
            {
                // Every enum value is listed, the default included, with no separate placeholder;
                // option values are enum names, which InputSelect parses back into SignoutTypes.
                foreach (var p in signoutTypes)
                {
                    optionBuilder.OpenElement(100, "option");
                    optionBuilder.AddAttribute(101, "value", p);
                    optionBuilder.AddContent(102, p.GetDisplayName());
                    optionBuilder.CloseElement();
                }
            }));
            formBuilder.CloseComponent();
            formBuilder.OpenComponent<ValidationMessage<SignoutTypes>>(104);
            formBuilder.AddAttribute(105, "For", (Expression<Func<SignoutTypes>>)(() => model.SignoutType));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.CloseElement();

            // While the type is still the enum's default value, the product section and everything
            // after it are not rendered.
            if (model.SignoutType == default(SignoutTypes))
            {
                return;
            }

            // Product
            formBuilder.OpenElement(106, "div");
            formBuilder.AddAttribute(107, "class", "row mb-3");
            formBuilder.OpenElement(108, "div");
            formBuilder.AddAttribute(109, "class", "col");
            formBuilder.OpenElement(110, "div");
            formBuilder.AddAttribute(111, "class", "form-group row");
            formBuilder.AddMarkupContent(112, "<label for=\"product\" class=\"col-md-2 col-form-label\">Product</label>");
            formBuilder.OpenElement(113, "div");
            formBuilder.AddAttribute(114, "class", "col-md-5");
            // A plain select is used so the input event can also recompute litres: oninput sets
            // ProductId and calls UpdateSignoutVolume, and the onchange binder then sets ProductId
            // from the same value.
            formBuilder.OpenElement(115, "select");
            formBuilder.AddAttribute(116, "id", "product");
            formBuilder.AddAttribute(117, "class", "form-select");
            formBuilder.AddAttribute(118, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e =>
            {
                model.ProductId = int.Parse(e.Value.ToString());
                // Changing product keeps the container count and rescales litres, e.g. 2
                // containers switching from a 10L product to a 20L product gives 40L.
                UpdateSignoutVolume(e.Value.ToString(), "product");
            }));
            formBuilder.AddAttribute(119, "value", BindConverter.FormatValue(model.ProductId));
            formBuilder.AddAttribute(120, "onchange", EventCallback.Factory.CreateBinder(this, value => model.ProductId = value, model.ProductId));
            // Marks value as the attribute the onchange binder updates, which two-way binding
            // needs so the browser's value and the rendered value stay matched.
            formBuilder.SetUpdatesAttributeName("value");
            formBuilder.OpenElement(121, "option");
            formBuilder.AddAttribute(122, "value", "0");
            formBuilder.AddContent(123, "Select Product");
            formBuilder.CloseElement();
            foreach (var b in products)
            {
                formBuilder.OpenElement(124, "option");
                formBuilder.AddAttribute(125, "value", b.Id);
                formBuilder.AddContent(126, $"{b.HerbicideName}-{b.ContainerVolume}L");
                formBuilder.CloseElement();
            }
            formBuilder.CloseElement();
            formBuilder.OpenComponent<ValidationMessage<int>>(128);
            formBuilder.AddAttribute(129, "For", (Expression<Func<int>>)(() => model.ProductId));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.CloseElement();

            // Quantity, archived flag and Save appear only once a product is picked, so quantities
            // are entered against a known container volume.
            if (model.ProductId <= 0)
            {
                return;
            }

            // Containers / Litres
            formBuilder.OpenElement(130, "div");
            formBuilder.AddAttribute(131, "class", "row mb-3");
            formBuilder.OpenElement(132, "div");
            formBuilder.AddAttribute(133, "class", "col");
            formBuilder.OpenElement(134, "div");
            formBuilder.AddAttribute(135, "class", "form-group row");
            formBuilder.OpenElement(136, "label");
            formBuilder.AddAttribute(137, "for", label);
            formBuilder.AddAttribute(138, "class", "col-md-2 col-form-label");
            formBuilder.AddContent(139, label);
            formBuilder.CloseElement();
            formBuilder.OpenElement(141, "div");
            formBuilder.AddAttribute(142, "class", "col-md-5");
            if (showContainers)
            {
                formBuilder.OpenComponent<InputNumber<decimal>>(143);
                formBuilder.AddAttribute(144, "id", label);
                formBuilder.AddAttribute(145, "class", "form-control");
                formBuilder.AddAttribute(146, "Value", model.Containers);
                formBuilder.AddAttribute(147, "ValueExpression", (Expression<Func<decimal>>)(() => model.Containers));
                // ValueChanged does not write model.Containers directly; UpdateSignoutVolume sets
                // the containers and recomputes litres in one step.
                formBuilder.AddAttribute(148, "ValueChanged", EventCallback.Factory.Create<decimal>(this, d => UpdateSignoutVolume(d.ToString(), "containers")));
                formBuilder.CloseComponent();
                formBuilder.OpenComponent<ValidationMessage<decimal>>(150);
                formBuilder.AddAttribute(151, "For", (Expression<Func<decimal>>)(() => model.Containers));
                formBuilder.CloseComponent();
            }
            else
            {
                formBuilder.OpenComponent<InputNumber<decimal>>(152);
                formBuilder.AddAttribute(153, "id", label);
                formBuilder.AddAttribute(154, "class", "form-control");
                formBuilder.AddAttribute(155, "Value", model.Litres);
                formBuilder.AddAttribute(156, "ValueExpression", (Expression<Func<decimal>>)(() => model.Litres));
                // A value entered here sets model.Litres and recomputes containers through
                // UpdateSignoutVolume.
                formBuilder.AddAttribute(157, "ValueChanged", EventCallback.Factory.Create<decimal>(this, d => UpdateSignoutVolume(d.ToString(), "litres")));
                formBuilder.CloseComponent();
                formBuilder.OpenComponent<ValidationMessage<decimal>>(159);
                formBuilder.AddAttribute(160, "For", (Expression<Func<decimal>>)(() => model.Litres));
                formBuilder.CloseComponent();
            }
            formBuilder.OpenElement(161, "label");
            formBuilder.AddAttribute(162, "class", "col-md-5 col-form-label");
            formBuilder.OpenElement(163, "a");
            formBuilder.AddAttribute(164, "id", "a_showContainers");
            formBuilder.AddAttribute(165, "href", "");
            // Prevents the empty href from navigating, so a click only flips showContainers and
            // re-renders with the other input and switch text.
            formBuilder.AddEventPreventDefaultAttribute(166, "onclick", true);
            formBuilder.AddAttribute(167, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => showContainers = !showContainers));
            formBuilder.AddContent(168, switchLabel);
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.CloseElement();

            // Archived
            formBuilder.OpenElement(169, "div");
            formBuilder.AddAttribute(170, "class", "form-group row mt-3 mb-3");
            formBuilder.AddMarkupContent(171, "<label for=\"archived\" class=\"col-md-2 col-form-label\">Archived</label>");
            formBuilder.OpenElement(172, "div");
            formBuilder.AddAttribute(173, "class", "col-md-5");
            formBuilder.OpenElement(174, "div");
            formBuilder.AddAttribute(175, "class", "mb-3 mt-2 form-check");
            formBuilder.OpenElement(176, "input");
            formBuilder.AddAttribute(177, "type", "checkbox");
            formBuilder.AddAttribute(178, "class", "form-check-input");
            formBuilder.AddAttribute(179, "id", "archived");
            // Uses the same value-plus-binder pair as the product select; an archived signout
            // skips the inventory check in EditSignout.
            formBuilder.AddAttribute(180, "checked", BindConverter.FormatValue(model.Archived));
            formBuilder.AddAttribute(181, "onchange", EventCallback.Factory.CreateBinder(this, value => model.Archived = value, model.Archived));
            formBuilder.SetUpdatesAttributeName("checked");
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.CloseElement();

            // Save submits the EditForm, which calls EditSignout only when validation passes.
            formBuilder.AddMarkupContent(182, "<div class=\"row\"><div class=\"col-md-12 text-right\"><button id=\"btn_saveSignout\" type=\"submit\" class=\"btn btn-primary\">Save</button></div></div>");
        }));
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        loaded = false;
        // The stored record keeps usage and disposal amounts negative; the absolute values below
        // let the form show positive quantities, and EditSignout restores the sign before saving.
        model = await OpsRecordEndpoint.GetSignoutById(int.Parse(Id));

        // Just getting rid of the negatives for now
        model.Containers = Math.Abs(model.Containers);
        model.Litres = Math.Abs(model.Litres);

        certifiedUsers = await OpsRecordEndpoint.GetCertifiedUsers();
        clients = await ClientEndpoint.GetActiveClients();
        products = await HerbicideEndpoint.GetAllProducts();
        // All values of SignoutTypes, in declaration order, feed the type dropdown.
        signoutTypes = Enum.GetValues(typeof(SignoutTypes)).OfType<SignoutTypes>();

        // The segment alternates herbicide id and litres separated by '&', e.g. "5&12.5&7&3" gives
        // {5: 12.5, 7: 3}; a null segment leaves the dictionary empty. Only even indices start a
        // pair, each reading the next item as litres, and a repeated id makes Dictionary.Add
        // throw.
        string[] paramArray = inventory == null ? new string[0] : inventory.Split('&');

        for (int i = 0; i < paramArray.Length; i++)
        {
            if (i % 2 == 0)
            {
                this.inventoryDict.Add(int.Parse(paramArray[i]), decimal.Parse(paramArray[i + 1]));
            }
        }

        loaded = true;
    }

    private async Task EditSignout()
    {
        // Clearing messages first means each submit shows only its own outcome.
        errorMessage = "";
        successMessage = "";

        if (model.ProductId == 0)
        {
            errorMessage = "Please select a product.";
            return;
        }

        // Only Litres is checked, and a cancelled signout may carry zero litres. Amounts are
        // positive at this point because the sign was removed on load or restored after a failed
        // save.
        if (model.Litres <= 0 && !(model.SignoutType == SignoutTypes.Cancelled))
        {
            errorMessage = "Signout must be greater than 0 litres";
            return;
        }

        // Keeps only the calendar date, dropping any time of day.
        model.Date = model.Date.Date;
        // Falls back to the record's existing client name when the id is not among the active
        // clients; UserName becomes null when the user id is not in the certified list.
        model.ClientName = clients.Where(x => x.Id == model.ClientId).FirstOrDefault()?.ClientName ?? model.ClientName;
        model.UserName = certifiedUsers.Where(x => x.Id == model.UserId)
            .Select(x => $"{x.FirstName} {x.LastName} - {x.Certificates[0].CertificateNumber}")
            .FirstOrDefault();

        // Determine inventory left before I make things negative
        var herbicide = products.Where(x => x.Id == model.ProductId).FirstOrDefault();
        // Name and herbicide id come from the chosen product; the herbicide id is the key for the
        // inventory lookup below.
        model.HerbicideName = herbicide.HerbicideName;
        model.HerbicideId = herbicide.HerbicideId;

        // Make it negative if it's a usage
        model.Litres = model.SignoutType == SignoutTypes.Usage || model.SignoutType == SignoutTypes.Disposal ? -model.Litres : model.Litres;
        // Disposal is negated as well; every other type, Cancelled included, keeps positive
        // amounts.
        model.Containers = model.SignoutType == SignoutTypes.Usage || model.SignoutType == SignoutTypes.Disposal ? -model.Containers : model.Containers;

        // Determine inventory left in litres
        var inventoryLitres = inventoryDict.Where(x => x.Key == herbicide.HerbicideId).FirstOrDefault().Value;

        // A herbicide missing from inventoryDict yields the default pair with Value 0, so any
        // unarchived usage of it is rejected. Example: 10L remaining and a usage of 12L, stored as
        // -12, gives 12 > 10, so the form resets to 10L and, for a 20L container, 0.5 containers,
        // both positive, and nothing is saved. Disposal and other types skip this check.
        if (!model.Archived && model.SignoutType == SignoutTypes.Usage && Math.Abs(model.Litres) > inventoryLitres)
        {
            errorMessage = $"There are {inventoryLitres}L remaining in inventory for {herbicide.HerbicideName}.";

            model.Litres = inventoryLitres > 0 ? inventoryLitres : 0;
            productVolume = products.Where(x => x.Id == model.ProductId).FirstOrDefault().ContainerVolume;

            model.Containers = Math.Round(model.Litres / productVolume, 2);
        }
        else
        {
            // The endpoint reports success as a boolean; on true the page leaves, on false the
            // form stays with an error.
            var result = await OpsRecordEndpoint.EditSignout(model);

            if (result)
            {
                // false for forceLoad keeps this a client-side navigation without a full page
                // reload.
                NavManager.NavigateTo("/signoutlist", false);
            }
            else
            {
                errorMessage =
                    "Your signout was not updated. Please try again. You may already have an identical signout for that date.";
                // Negating again returns usage and disposal amounts to positive, so the form shows
                // them as entered and a resubmit negates them once more.
                model.Litres = model.SignoutType == SignoutTypes.Usage || model.SignoutType == SignoutTypes.Disposal ? -model.Litres : model.Litres;
                model.Containers = model.SignoutType == SignoutTypes.Usage || model.SignoutType == SignoutTypes.Disposal ? -model.Containers : model.Containers;
            }
        }
    }

    /// <summary>
    /// Keeps litres = containers × container volume. source names what changed: "product" keeps
    /// containers and rescales litres, "containers" sets containers then litres, "litres" sets
    /// litres then containers rounded to two places. Example with a 20L container: 2.5 containers
    /// gives 50L, and 30L gives 1.5 containers; 10L on a 3L container gives 3.33.
    /// </summary>
    private void UpdateSignoutVolume(string Value, string source)
    {
        errorMessage = "";
        Console.WriteLine(decimal.Parse(Value));

        decimal pUpdate = source == "product" ? int.Parse(Value) : decimal.Parse(Value);
        // With no product chosen the volume is 0, so the containers branch yields 0 litres and the
        // litres branch sets containers to 0 instead of dividing.
        productVolume = model.ProductId > 0 ? products.Where(x => x.Id == model.ProductId).FirstOrDefault().ContainerVolume : 0;

        if (source == "product")
        {
            model.Litres = productVolume * model.Containers;
        }

        if (source == "containers")
        {
            model.Containers = pUpdate;
            model.Litres = model.Containers * productVolume;
        }

        if (source == "litres")
        {
            model.Litres = pUpdate;

            model.Containers = productVolume > 0 ? Math.Round(model.Litres / productVolume, 2) : 0;
        }
    }
}
