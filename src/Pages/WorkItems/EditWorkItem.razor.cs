/*
 * Admin page for editing one work item. On initialization it loads the item named by the route Id
 * and the full client list, then sets the item's client from the route's ClientId. The markup is
 * built by hand: a heading, optional alerts, and an EditForm whose fields write straight into
 * model through change callbacks. A valid submit runs SaveWorkItem, which sends model to the
 * endpoint and either navigates to the list or shows an error. OpenFieldRow and CloseFieldRow must
 * be called in pairs to keep the elements balanced.
 */
using System.Linq.Expressions;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;


namespace JalvoDor.Pages.WorkItems;

/// <summary>
/// Only users in the Admin role reach this page; both route segments arrive as strings and are
/// parsed during initialization.
/// </summary>
[Authorize(Roles = "Admin")]
[Route("/editworkitem/{Id}/{ClientId}")]
public class EditWorkItem : ComponentBase
{

    [Inject]
    private NavigationManager NavManager { get; set; }
    [Inject]
    private IClientEndpoint ClientEndpoint { get; set; }
    [Inject]
    private IWorkItemEndpoint WorkItemEndpoint { get; set; }

    /// <summary>
    /// Starts as an empty instance so the first render, which happens while OnInitializedAsync is
    /// still awaiting, has a model to bind to.
    /// </summary>
    WorkItemModel model = new WorkItemModel();
    private List<ItemModel> assignedItems = new();
    public List<ClientModel> ClientList = new();
    string? errorMessage;
    string infoMessage;
    [Parameter]
    public string Id { get; set; }
    [Parameter]
    public string ClientId {get;set;}

   protected override async Task OnInitializedAsync()
    {
        
        try
        {
        // Int32.Parse throws on a non-numeric Id, and the catch below handles it; when this line
        // fails, the client list and client id below are not loaded either.
        model = await WorkItemEndpoint.GetWorkItemById(Int32.Parse(Id));
        ClientList = await ClientEndpoint.GetAll();
        // The route value overrides the stored client, so for /editworkitem/7/3 item 7 loads and
        // the select starts on client 3.
        model.ClientId = Int32.Parse(ClientId);
        }
        catch(Exception ex)
        {
            // Only the message is logged; the page still renders with whatever state loaded before
            // the failure.
            Console.WriteLine(ex.Message);
        }
    }
   

    /// <summary>
    /// Reached only through OnValidSubmit, so the data annotation checks have already passed.
    /// </summary>
    private async Task SaveWorkItem()
    {
        // Clears any earlier error before the new attempt.
        errorMessage = "";
        bool result = await WorkItemEndpoint.EditWorkItem(model);

        if(result == true)
        {
            // forceLoad false keeps navigation inside the running app rather than reloading the
            // page.
            NavManager.NavigateTo("/workitemlist", forceLoad:false);

        }
        else
        {
            errorMessage = "Your work item was not updated. Please try again. You may already have a work item with that name";
        }
    }

    /// <summary>
    /// Sequence numbers are fixed per source position so the diffing engine can match frames
    /// between renders; each conditional block keeps its own numbers.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h3>Edit Work Item</h3>");

        if (!string.IsNullOrWhiteSpace(errorMessage))
        {
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "alert alert-danger");
            builder.AddAttribute(3, "role", "alert");
            builder.AddContent(4, errorMessage);
            builder.CloseElement();
        }

        if (!string.IsNullOrWhiteSpace(infoMessage))
        {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "alert alert-info");
            builder.AddAttribute(7, "role", "alert");
            builder.AddContent(8, infoMessage);
            builder.AddMarkupContent(9, " - click save when you are done!");
            builder.CloseElement();
        }

        builder.OpenComponent<EditForm>(10);
        builder.AddAttribute(11, "Model", model);
        // The EditContext argument is ignored; the fragment is just BuildFormContent.
        builder.AddAttribute(12, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
        builder.AddAttribute(13, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SaveWorkItem));
        builder.CloseComponent();
    }

    /// <summary>
    /// Numbers here restart at 20 because a child fragment has its own sequence space.
    /// </summary>
    private void BuildFormContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DataAnnotationsValidator>(20);
        builder.CloseComponent();

        // Project
        OpenFieldRow(builder, 21, "<label for=\"category\" class=\"col-md-2 col-form-label\">Project</label>");
        // OpenFieldRow(21) used 21 to 29, so the input starts at 30; the Value, ValueChanged and
        // ValueExpression trio lets EditContext track the field for validation.
        builder.OpenComponent<InputText>(30);
        builder.AddAttribute(31, "id", "category");
        builder.AddAttribute(32, "class", "form-control");
        builder.AddAttribute(33, "Value", model.Project);
        builder.AddAttribute(34, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.Project = value));
        builder.AddAttribute(35, "ValueExpression", (Expression<Func<string>>)(() => model.Project));
        builder.CloseComponent();
        builder.OpenComponent<ValidationMessage<string>>(36);
        builder.AddAttribute(37, "For", (Expression<Func<string>>)(() => model.Project));
        builder.CloseComponent();
        CloseFieldRow(builder);

        // Client
        OpenFieldRow(builder, 40, "<label for=\"client\" class=\"col-md-2 col-form-label\">Client</label>");
        // OpenFieldRow(40) used 40 to 48, leaving 50 free for the select.
        builder.OpenElement(50, "select");
        builder.AddAttribute(51, "id", "client");
        builder.AddAttribute(52, "class", "form-select");
        builder.AddAttribute(53, "value", BindConverter.FormatValue(model.ClientId));
        // The binder converts the option's string value to int before writing model.ClientId, and
        // SetUpdatesAttributeName tells the renderer this event changes the value attribute.
        builder.AddAttribute(54, "onchange", EventCallback.Factory.CreateBinder<int>(this, value => model.ClientId = value, model.ClientId));
        builder.SetUpdatesAttributeName("value");
        builder.OpenElement(55, "option");
        builder.AddContent(56, "Select Client");
        builder.CloseElement();
        // Every loop pass reuses sequences 57 to 59, which the diffing engine allows for repeated
        // content.
        foreach (var client in ClientList)
        {
            builder.OpenElement(57, "option");
            // Option values are client ids, so they match the int held in model.ClientId.
            builder.AddAttribute(58, "value", client.Id);
            builder.AddContent(59, client.ClientName);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.OpenComponent<ValidationMessage<int>>(60);
        builder.AddAttribute(61, "For", (Expression<Func<int>>)(() => model.ClientId));
        builder.CloseComponent();
        CloseFieldRow(builder);

        // Archived
        builder.OpenElement(70, "div");
        // Built inline instead of through OpenFieldRow because this row has no outer row and col
        // wrappers; the four closes below end the input, the form-check div, the col-md-5 div and
        // this div.
        builder.AddAttribute(71, "class", "form-group row mt-3 mb-3");
        builder.AddMarkupContent(72, "<label for=\"archived\" class=\"col-md-2 col-form-label\">Archived</label>");
        builder.OpenElement(73, "div");
        builder.AddAttribute(74, "class", "col-md-5");
        builder.OpenElement(75, "div");
        builder.AddAttribute(76, "class", "mb-3 mt-2 form-check");
        builder.OpenElement(77, "input");
        builder.AddAttribute(78, "type", "checkbox");
        builder.AddAttribute(79, "class", "form-check-input");
        builder.AddAttribute(80, "id", "archived");
        // The boolean is formatted for the checked attribute, and the binder writes the parsed
        // value back on change.
        builder.AddAttribute(81, "checked", BindConverter.FormatValue(model.Archived));
        builder.AddAttribute(82, "onchange", EventCallback.Factory.CreateBinder<bool>(this, value => model.Archived = value, model.Archived));
        builder.SetUpdatesAttributeName("checked");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Save
        builder.OpenElement(90, "div");
        builder.AddAttribute(91, "class", "row mt-5");
        builder.OpenElement(92, "div");
        builder.AddAttribute(93, "class", "col-md-12 text-right");
        builder.OpenElement(94, "button");
        builder.AddAttribute(95, "id", "btn_saveworkitem");
        builder.AddAttribute(96, "type", "submit");
        builder.AddAttribute(97, "class", "btn btn-primary");
        builder.AddContent(99, "Save");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Assigned items
        if (model.AssignedItems?.Count > 0)
        {
            builder.OpenElement(100, "div");
            builder.AddAttribute(101, "class", "row mb-5 mt-5");
            builder.OpenElement(102, "div");
            builder.AddAttribute(103, "class", "col");
            builder.AddMarkupContent(104, "<h5>Assigned Items</h5>");
            builder.OpenElement(105, "ul");
            builder.AddAttribute(106, "class", "list-group");
            // false sorts before true, so active items come first, each group ordered by
            // RequestKey.
            foreach (var item in model.AssignedItems.OrderBy(x => x.Archived).ThenBy(x => x.RequestKey))
            {
                builder.OpenElement(107, "li");
                // Archived items get the secondary style so they stand out from active ones.
                builder.AddAttribute(108, "class", "list-group-item " + (item.Archived ? "list-group-item list-group-item-secondary" : ""));
                builder.OpenElement(109, "a");
                // Uses the route's ClientId, not model.ClientId, so changing the select before
                // saving does not change this link.
                builder.AddAttribute(110, "href", "edititem/" + item.Id.ToString() + "/" + ClientId);
                builder.AddContent(111, item.RequestKey);
                builder.AddContent(112, " ");
                builder.AddContent(113, item.Species);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        else
        {
            // Shown when AssignedItems is empty or null; with null, the ?.Count comparison
            // evaluates to false.
            builder.AddMarkupContent(114, "<div class=\"row mt-5\"><div class=\"col\"><h5>There are no assigned items for this type.</h5></div></div>");
        }

        // Add item
        builder.OpenElement(120, "div");
        builder.AddAttribute(121, "class", "row mt-5");
        builder.OpenElement(122, "div");
        builder.AddAttribute(123, "class", "col-2");
        builder.OpenElement(124, "a");
        // Uses model.Id, which holds the loaded item's id once initialization succeeds.
        builder.AddAttribute(125, "href", "/newitem/" + model.Id.ToString() + "/" + ClientId);
        builder.AddAttribute(126, "class", "btn btn-outline-primary me-2");
        builder.AddContent(127, "Add Item");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Opens four divs and uses sequence through sequence + 8, so the caller's next number must be
    /// at least sequence + 9; the col-md-5 div stays open for the caller's input.
    /// </summary>
    private static void OpenFieldRow(RenderTreeBuilder builder, int sequence, string labelMarkup)
    {
        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "class", "row");
        builder.OpenElement(sequence + 2, "div");
        builder.AddAttribute(sequence + 3, "class", "col");
        builder.OpenElement(sequence + 4, "div");
        builder.AddAttribute(sequence + 5, "class", "form-group row mt-3 mb-3");
        builder.AddMarkupContent(sequence + 6, labelMarkup);
        builder.OpenElement(sequence + 7, "div");
        builder.AddAttribute(sequence + 8, "class", "col-md-5");
    }

    /// <summary>
    /// Closes the four divs opened by OpenFieldRow, innermost first.
    /// </summary>
    private static void CloseFieldRow(RenderTreeBuilder builder)
    {
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
