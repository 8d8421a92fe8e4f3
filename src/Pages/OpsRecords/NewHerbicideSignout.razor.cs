/*
 * Renders a step-by-step form for recording a herbicide signout and saves it through the
 * ops-record endpoint. On initialisation it loads certified users, active clients and products,
 * preselects the route's user, and parses the route's inventory tail into herbicide-to-litres
 * pairs. The render tree shows each field only after the previous one has a value, so date, name,
 * client, type, product and volume appear in that order. Containers and litres are kept in step
 * through UpdateSignoutVolume, using the chosen product's container volume. On submit
 * CreateSignout validates the form, makes usage and disposal volumes negative, checks usage
 * against inventory, and restores the sign if saving fails.
 */
namespace JalvoDor.Pages.OpsRecords;

using System.Linq.Expressions;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

/// <summary>
/// Only users in the OpsRecords or Admin roles reach the page. The route takes the user id and a
/// catch-all tail that holds inventory pairs, such as 5&amp;12.5&amp;7&amp;3.
/// </summary>
[Authorize(Roles = "OpsRecords, Admin")]
[Route("/newherbicidesignout/{userId}/{*inventory}")]
public class NewHerbicideSignout : ComponentBase
{
    /// <summary>
    /// Bound form model. Its Containers and Litres hold positive values while editing and are
    /// negated only during submission for usage and disposal.
    /// </summary>
    HerbicideSignoutModel model = new();
#nullable enable
    [Inject]
    NavigationManager? NavManager { get; set; } = null!;
    [Inject]
    IClientEndpoint? ClientEndpoint { get; set; } = null!;
    [Inject]
    IUserEndpoint? UserEndpoint { get; set; } = null!;
    [Inject]
    IHerbicideEndpoint? HerbicideEndpoint { get; set; } = null!;
    [Inject]
    IOpsRecordEndpoint? OpsRecordEndpoint { get; set; } = null!;
#nullable disable
    /// <summary>
    /// Lookup lists filled once in OnInitializedAsync. The select options and the name, client and
    /// product lookups in CreateSignout all read from them.
    /// </summary>
    List<ProductModel> products = new();
    List<UserModel> certifiedUsers = new();
    List<ClientModel> clients = new();
    /// <summary>
    /// Alert texts shown in the sticky banner; each non-blank one renders as its own alert.
    /// </summary>
    string errorMessage;
    string successMessage;
    string infoMessage;
    /// <summary>
    /// Chooses whether the volume input edits Containers or Litres; label and switchLabel take
    /// their text from it.
    /// </summary>
    bool showContainers = true;
    /// <summary>
    /// Container volume in litres of the selected product, refreshed by UpdateSignoutVolume and by
    /// the inventory cap in CreateSignout; it is 0 when no product is chosen.
    /// </summary>
    decimal productVolume;
    [Parameter]
    public string userId { get; set; }
    [Parameter]
    public string inventory { get; set; }
    /// <summary>
    /// Holds back the form until the lookups have loaded, so the signout type loop never runs while
    /// signoutTypes is still null.
    /// </summary>
    bool loaded = false;
    string label
    {
        get
        {
            return showContainers ? "Containers" : "Litres";
        }
    }
    string switchLabel
    {
        get
        {
            return showContainers ? "Show Litres" : "Show Containers";
        }
    }
    IEnumerable<SignoutTypes> signoutTypes;
    /// <summary>
    /// Remaining litres keyed by herbicide id, built from the route's inventory tail; CreateSignout
    /// caps usage against it.
    /// </summary>
    Dictionary<int, decimal> inventoryDict = new();

    /// <summary>
    /// Builds the alert banner and, once loaded, an EditForm whose valid submit runs CreateSignout.
    /// Blazor diffs the tree by these sequence numbers, so each call keeps a fixed, distinct number
    /// for its place in the source.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h3>New Herbicide Signout</h3>\r\n\r\n");
        builder.OpenElement(1, "div");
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

        if (loaded)
        {
            builder.OpenComponent<EditForm>(15);
            builder.AddAttribute(16, "Model", model);
            builder.AddAttribute(17, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, CreateSignout));
            // The form body is drawn by BuildFormContent, which does not use the EditContext
            // argument.
            builder.AddAttribute(18, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Lays out the form as stacked rows and returns early after any row whose selection is still
    /// empty, so later rows appear only in order. For example, with UserId "0" only the date and
    /// name rows render; choosing a user re-renders the form and adds the client row.
    /// </summary>
    private void BuildFormContent(RenderTreeBuilder builder)
    {
        //date
        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "row mb-3");
        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", "col");
        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "form-group row");
        builder.AddMarkupContent(25, "<label for=\"product\" class=\"col-md-2 col-form-label\">Date</label>\r\n                    ");
        builder.OpenElement(26, "div");
        builder.AddAttribute(27, "class", "col-md-5");
        builder.OpenComponent<InputDate<DateTime>>(28);
        builder.AddAttribute(29, "id", "date");
        builder.AddAttribute(30, "class", "form-control");
        builder.AddAttribute(31, "Value", model.Date);
        builder.AddAttribute(32, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => model.Date = value));
        builder.AddAttribute(33, "ValueExpression", (Expression<Func<DateTime>>)(() => model.Date));
        builder.CloseComponent();
        builder.AddMarkupContent(34, "\r\n                        ");
        builder.OpenComponent<ValidationMessage<DateTime>>(35);
        builder.AddAttribute(36, "For", (Expression<Func<DateTime>>)(() => model.Date));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        //name
        builder.AddMarkupContent(37, "\r\n        \r\n        ");
        builder.OpenElement(38, "div");
        builder.AddAttribute(39, "class", "row mb-3");
        builder.OpenElement(40, "div");
        builder.AddAttribute(41, "class", "col");
        builder.OpenElement(42, "div");
        builder.AddAttribute(43, "class", "form-group row");
        builder.AddMarkupContent(44, "<label for=\"name\" class=\"col-md-2 col-form-label\">Name</label>\r\n                    ");
        builder.OpenElement(45, "div");
        builder.AddAttribute(46, "class", "col-md-5");
        builder.OpenComponent<InputSelect<string>>(47);
        builder.AddAttribute(48, "id", "name");
        builder.AddAttribute(49, "class", "form-select");
        builder.AddAttribute(50, "Value", model.UserId);
        builder.AddAttribute(51, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.UserId = value));
        builder.AddAttribute(52, "ValueExpression", (Expression<Func<string>>)(() => model.UserId));
        builder.AddAttribute(53, "ChildContent", (RenderFragment)(options =>
        {
            // The placeholder carries the value "0", which the check below treats as no user
            // chosen.
            options.AddMarkupContent(54, "<option value=\"0\">Select Name</option>");
            foreach (UserModel user in certifiedUsers)
            {
                options.OpenElement(55, "option");
                options.AddAttribute(56, "value", user.Id);
                // Each option shows the user's first certificate number, in the same text format
                // that is stored in model.UserName.
                options.AddContent(57, $"{user.FirstName} {user.LastName} - {user.Certificates[0].CertificateNumber}");
                options.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(58, "\r\n                        ");
        builder.OpenComponent<ValidationMessage<string>>(59);
        builder.AddAttribute(60, "For", (Expression<Func<string>>)(() => model.UserId));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Stops here until a user is picked. OnInitializedAsync sets "0" when the route user is
        // not in the certified list.
        if (model.UserId == "0")
        {
            return;
        }

        //client
        builder.OpenElement(61, "div");
        builder.AddAttribute(62, "class", "row mb-3");
        builder.OpenElement(63, "div");
        builder.AddAttribute(64, "class", "col");
        builder.OpenElement(65, "div");
        builder.AddAttribute(66, "class", "form-group row");
        builder.AddMarkupContent(67, "<label for=\"client\" class=\"col-md-2 col-form-label\">Client</label>\r\n                        ");
        builder.OpenElement(68, "div");
        builder.AddAttribute(69, "class", "col-md-5");
        builder.OpenComponent<InputSelect<int>>(70);
        builder.AddAttribute(71, "id", "client");
        builder.AddAttribute(72, "class", "form-select");
        builder.AddAttribute(73, "Value", model.ClientId);
        builder.AddAttribute(74, "ValueChanged", EventCallback.Factory.Create<int>(this, value => model.ClientId = value));
        builder.AddAttribute(75, "ValueExpression", (Expression<Func<int>>)(() => model.ClientId));
        builder.AddAttribute(76, "ChildContent", (RenderFragment)(options =>
        {
            options.AddMarkupContent(77, "<option value=\"0\">Select Client</option>");
            foreach (ClientModel client in clients)
            {
                options.OpenElement(78, "option");
                options.AddAttribute(79, "value", client.Id);
                options.AddContent(80, client.ClientName);
                options.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(81, "\r\n                            ");
        builder.OpenComponent<ValidationMessage<int>>(82);
        builder.AddAttribute(83, "For", (Expression<Func<int>>)(() => model.ClientId));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Client ids above 0 count as chosen; the placeholder option is 0.
        if (model.ClientId <= 0)
        {
            return;
        }

        //signout type
        builder.OpenElement(84, "div");
        builder.AddAttribute(85, "class", "row mb-3");
        builder.OpenElement(86, "div");
        builder.AddAttribute(87, "class", "col");
        builder.OpenElement(88, "div");
        builder.AddAttribute(89, "class", "form-group row");
        builder.AddMarkupContent(90, "<label for=\"type\" class=\"col-md-2 col-form-label\">Signout Type</label>\r\n                            ");
        builder.OpenElement(91, "div");
        builder.AddAttribute(92, "class", "col-md-5");
        builder.OpenComponent<InputSelect<SignoutTypes>>(93);
        builder.AddAttribute(94, "id", "type");
        builder.AddAttribute(95, "class", "form-select");
        builder.AddAttribute(96, "Value", model.SignoutType);
        builder.AddAttribute(97, "ValueChanged", EventCallback.Factory.Create<SignoutTypes>(this, value => model.SignoutType = value));
        builder.AddAttribute(98, "ValueExpression", (Expression<Func<SignoutTypes>>)(() => model.SignoutType));
        builder.AddAttribute(99, "ChildContent", (RenderFragment)(options =>
        {
            // No placeholder is added here. Every enum value is listed, including the default one.
            foreach (SignoutTypes type in signoutTypes)
            {
                options.OpenElement(100, "option");
                options.AddAttribute(101, "value", type);
                options.AddContent(102, EnumExtensions.GetDisplayName(type));
                options.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(103, "\r\n                                ");
        builder.OpenComponent<ValidationMessage<SignoutTypes>>(104);
        builder.AddAttribute(105, "For", (Expression<Func<SignoutTypes>>)(() => model.SignoutType));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // The default enum value acts as the unselected state, so the product row stays hidden
        // until another type is chosen.
        if (model.SignoutType == default(SignoutTypes))
        {
            return;
        }

        //product
        builder.OpenElement(106, "div");
        builder.AddAttribute(107, "class", "row mb-3");
        builder.OpenElement(108, "div");
        builder.AddAttribute(109, "class", "col");
        builder.OpenElement(110, "div");
        builder.AddAttribute(111, "class", "form-group row");
        builder.AddMarkupContent(112, "<label for=\"product\" class=\"col-md-2 col-form-label\">Product</label>\r\n                                ");
        builder.OpenElement(113, "div");
        builder.AddAttribute(114, "class", "col-md-5");
        // A plain select is used instead of InputSelect so that oninput can recompute litres as
        // soon as the product changes, while onchange binds the value.
        builder.OpenElement(115, "select");
        builder.AddAttribute(116, "id", "product");
        builder.AddAttribute(117, "class", "form-select");
        // oninput runs OnProductInput, which sets ProductId and recalculates Litres from the
        // current Containers with the new container volume.
        builder.AddAttribute(118, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnProductInput));
        builder.AddAttribute(119, "value", BindConverter.FormatValue(model.ProductId));
        builder.AddAttribute(120, "onchange", EventCallback.Factory.CreateBinder(this, new Action<int>(value => model.ProductId = value), model.ProductId));
        // Tells the renderer that the binder updates the value attribute, so the rendered
        // selection follows model.ProductId.
        builder.SetUpdatesAttributeName("value");
        builder.OpenElement(121, "option");
        builder.AddAttribute(122, "value", "0");
        builder.AddContent(123, "Select Product");
        builder.CloseElement();
        foreach (ProductModel product in products)
        {
            builder.OpenElement(124, "option");
            builder.AddAttribute(125, "value", product.Id);
            // The option text shows the herbicide name and container size; for example, a 10 litre
            // product reads as name-10L.
            builder.AddContent(126, $"{product.HerbicideName}-{product.ContainerVolume}L");
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(127, "\r\n                                    ");
        builder.OpenComponent<ValidationMessage<int>>(128);
        builder.AddAttribute(129, "For", (Expression<Func<int>>)(() => model.ProductId));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        if (model.ProductId <= 0)
        {
            return;
        }

        //volume
        builder.OpenElement(130, "div");
        builder.AddAttribute(131, "class", "row mb-3");
        builder.OpenElement(132, "div");
        builder.AddAttribute(133, "class", "col");
        builder.OpenElement(134, "div");
        builder.AddAttribute(135, "class", "form-group row");
        builder.OpenElement(136, "label");
        // The label text and the input id both follow showContainers, reading Containers or
        // Litres.
        builder.AddAttribute(137, "for", label);
        builder.AddAttribute(138, "class", "col-md-2 col-form-label");
        builder.AddContent(139, label);
        builder.CloseElement();
        builder.AddMarkupContent(140, "\r\n\r\n                                    ");
        builder.OpenElement(141, "div");
        builder.AddAttribute(142, "class", "col-md-5");
        // Only one input exists at a time. Both send their new value to UpdateSignoutVolume as a
        // string with a source tag, so the other quantity is recalculated.
        if (showContainers)
        {
            builder.OpenComponent<InputNumber<decimal>>(143);
            builder.AddAttribute(144, "id", label);
            builder.AddAttribute(145, "class", "form-control");
            builder.AddAttribute(146, "Value", model.Containers);
            builder.AddAttribute(147, "ValueExpression", (Expression<Func<decimal>>)(() => model.Containers));
            builder.AddAttribute(148, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => UpdateSignoutVolume(value.ToString(), "containers")));
            builder.CloseComponent();
            builder.AddMarkupContent(149, "\r\n                                            ");
            builder.OpenComponent<ValidationMessage<decimal>>(150);
            builder.AddAttribute(151, "For", (Expression<Func<decimal>>)(() => model.Containers));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<InputNumber<decimal>>(152);
            builder.AddAttribute(153, "id", label);
            builder.AddAttribute(154, "class", "form-control");
            builder.AddAttribute(155, "Value", model.Litres);
            builder.AddAttribute(156, "ValueExpression", (Expression<Func<decimal>>)(() => model.Litres));
            builder.AddAttribute(157, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => UpdateSignoutVolume(value.ToString(), "litres")));
            builder.CloseComponent();
            builder.AddMarkupContent(158, "\r\n                                            ");
            builder.OpenComponent<ValidationMessage<decimal>>(159);
            builder.AddAttribute(160, "For", (Expression<Func<decimal>>)(() => model.Litres));
            builder.CloseComponent();
        }
        builder.OpenElement(161, "label");
        builder.AddAttribute(162, "class", "col-md-5 col-form-label");
        builder.OpenElement(163, "a");
        builder.AddAttribute(164, "id", "a_showContainers");
        builder.AddAttribute(165, "href", "");
        // Default link navigation is suppressed so the empty href does not reload the page; the
        // click only toggles the unit.
        builder.AddEventPreventDefaultAttribute(166, "onclick", true);
        builder.AddAttribute(167, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleShowContainers));
        builder.AddContent(168, switchLabel);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(169, "<div class=\"row\"><div class=\"col-md-12 text-right\"><button id=\"btn_saveSignout\" type=\"submit\" class=\"btn btn-primary\">Save</button></div></div>");
    }

    /// <summary>
    /// Sets form defaults, loads the lookup lists one after another, preselects the route user if
    /// certified, and parses inventory. Only then does it set loaded, so the form can render.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        loaded = false;
        // Today's date with no time part. The SignoutType default keeps the product row hidden
        // until a type is picked.
        model.Date = DateTime.Now.Date;
        model.CrewLeadId = userId;
        model.SignoutType = default;

        certifiedUsers = await OpsRecordEndpoint.GetCertifiedUsers();
        // A user whose first certificate expires on or before today is still preselected, but an
        // error is shown.
        UserModel user = certifiedUsers.Where(x => x.Id == userId).FirstOrDefault();
        if (user != null)
        {
            if (user.Certificates[0].ExpiryDate <= DateTime.Today)
            {
                errorMessage = "Your Pesticide Applicator License has expired, please contact the Safety Coordinator to arrange renewal.";
            }
            model.UserId = userId;
            model.UserName = $"{user.FirstName} {user.LastName} - {user.Certificates[0].CertificateNumber}";
        }
        else
        {
            model.UserId = "0";
            model.UserName = "";
        }
        clients = await ClientEndpoint.GetActiveClients();
        products = await HerbicideEndpoint.GetAllProducts();
        signoutTypes = Enum.GetValues(typeof(SignoutTypes))
                    .OfType<SignoutTypes>();
        // A null tail gives an empty array and leaves inventoryDict empty. The pairs run key then
        // value, so "5&12.5&7&3" yields 5 to 12.5 and 7 to 3.
        string[] split = inventory == null ? new string[] { } : inventory.Split('&');
        for (int i = 0; i < split.Length; i++)
        {
            //inventory is number&decimal pair, so split index 0 is even and adds to the dictionary key, index 1 is odd and is a value
            if (i % 2 == 0)
            {
                // Add throws on a repeated herbicide id, and a key with no value after it throws
                // when indexing i + 1.
                inventoryDict.Add(int.Parse(split[i]), decimal.Parse(split[i + 1]));
            }
        }
        loaded = true;
    }

    /// <summary>
    /// Runs on valid submit. It clears old alerts, checks the product and litres, fills display
    /// names for the list view, negates usage and disposal volumes, and caps usage against
    /// inventory. It then saves and navigates away on success.
    /// </summary>
    private async Task CreateSignout()
    {
        errorMessage = "";
        successMessage = "";

        if (model.ProductId == 0)
        {
            errorMessage = "Please select a product.";
            
            return;
        }

        // The litres check runs before negation, so it sees the positive value the user entered.
        // Cancelled signouts may carry zero litres.
        if (model.Litres <= 0 && model.SignoutType != SignoutTypes.Cancelled)
        {
            errorMessage = "Signout must be greater than 0 litres";
            return;
        }
        //clear time off date
        model.Date = model.Date.Date;
        //get data for datatable view
        model.ClientName = clients.Where(x => x.Id == model.ClientId).FirstOrDefault().ClientName;
        // UserName is rebuilt in the same name-and-certificate format used by the name options.
        model.UserName = certifiedUsers.Where(x => x.Id == model.UserId).Select(x => $"{x.FirstName} {x.LastName} - {x.Certificates[0].CertificateNumber}").FirstOrDefault();
        // The product is looked up by product id, but the inventory check uses its HerbicideId,
        // because inventoryDict is keyed by herbicide.
        var herbicide = products.Where(x => x.Id == model.ProductId).FirstOrDefault();
        model.HerbicideName = herbicide.HerbicideName;
        model.HerbicideId = herbicide.HerbicideId;
        //if litres are negative we need to update containers so that they use the same calculation as litres
        model.Containers = (model.SignoutType == SignoutTypes.Usage || model.SignoutType == SignoutTypes.Disposal) ? -model.Containers : model.Containers;
        model.Litres = (model.SignoutType == SignoutTypes.Usage || model.SignoutType == SignoutTypes.Disposal) ? -model.Litres : model.Litres;

        // A herbicide missing from inventoryDict yields a default pair whose Value is 0, so any
        // usage above 0 litres fails the check.
        decimal inventoryLitres = inventoryDict.Where(x => x.Key == herbicide.HerbicideId).FirstOrDefault().Value;
        // Example: inventory of 12.5L, a 10L container and usage of 20L. Litres is -20 here and
        // its absolute value exceeds 12.5, so Litres becomes 12.5 and Containers becomes
        // round(12.5 / 10, 2) = 1.25. Both are positive again, ready for the user to resubmit.
        if ((model.SignoutType == SignoutTypes.Usage) && Math.Abs(model.Litres) > inventoryLitres)
        {
            errorMessage = $"There are {inventoryLitres}L remaining in inventory for {herbicide.HerbicideName}.";
            model.Litres = inventoryLitres > 0 ? inventoryLitres : 0;
            productVolume = products.Where(x => x.Id == model.ProductId).FirstOrDefault().ContainerVolume;
            model.Containers = decimal.Round(model.Litres / productVolume, 2);
            return;
        }
        try
        {
            // On failure the volumes are negated back so the form shows the positive numbers the
            // user typed; the next submit negates them once more.
            bool result = await OpsRecordEndpoint.CreateSignout(model);
            if (result == true)
            {
                successMessage = "Your new signout was entered.";
                NavManager.NavigateTo($"/signoutlist");
            }
            else
            {
                errorMessage = "Your signout was not entered. Please try again. You may already have an identical signout for that date.";
                NegateSignoutVolume();
            }
        }
        catch (Exception ex)
        {
            // Any exception from the endpoint becomes the error alert instead of escaping the
            // handler.
            errorMessage = ex.Message;
            NegateSignoutVolume();
        }
    }

    /// <summary>
    /// Undoes the sign flip from CreateSignout for usage and disposal. Other types were not negated
    /// and are left alone.
    /// </summary>
    private void NegateSignoutVolume()
    {
        if (model.SignoutType == SignoutTypes.Usage || model.SignoutType == SignoutTypes.Disposal)
        {
            model.Containers = -model.Containers;
            model.Litres = -model.Litres;
        }
    }

    /// <summary>
    /// Keeps Containers and Litres consistent using the selected product's container volume, with
    /// source naming which value changed: product, containers or litres. Example with a 10L
    /// container: 2.5 containers gives 25 litres, and 7 litres gives 0.7 containers.
    /// </summary>
    private void UpdateSignoutVolume(string Value, string source)
    {

        errorMessage = "";
        Console.WriteLine(decimal.Parse(Value));
        // For the product source, Value is a product id and is parsed as an int. The product
        // branch reads model.Containers rather than this value.
        decimal value = source == "product" ? int.Parse(Value) : decimal.Parse(Value);
        // With no product chosen the volume is 0, so litres become 0 and the litres branch sets
        // containers to 0 instead of dividing by zero.
        productVolume = model.ProductId > 0 ? products.Where(x => x.Id == model.ProductId).FirstOrDefault().ContainerVolume : 0;
        if (source == "product")
        {
            model.Litres = productVolume * model.Containers;
        }
        if (source == "containers")
        {
            model.Containers = value;
            model.Litres = model.Containers * productVolume;
        }
        if (source == "litres")
        {
            model.Litres = value;
            model.Containers = productVolume > 0 ? decimal.Round(model.Litres / productVolume, 2) : 0;
        }
        
    }

    /// <summary>
    /// Parses the chosen option's value as the product id before recalculating, because
    /// UpdateSignoutVolume reads model.ProductId to find the container volume.
    /// </summary>
    private void OnProductInput(ChangeEventArgs e)
    {
        model.ProductId = int.Parse(e.Value.ToString());
        UpdateSignoutVolume(e.Value.ToString(), "product");
    }

    /// <summary>
    /// Switching units re-runs the conversion from the unit now shown. For example, with a 10L
    /// container and 20 litres, showing litres sends 20 and sets containers to 2.
    /// </summary>
    private void ToggleShowContainers()
    {
        showContainers = !showContainers;
        UpdateSignoutVolume(showContainers ? model.Containers.ToString() : model.Litres.ToString(), showContainers ? "containers" : "litres");
    }
}
