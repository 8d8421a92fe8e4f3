/*
 * Lets the user pick one client from the active-client list and shows that client's block report
 * summary underneath. The client list is fetched once during initialization. Until it arrives, a
 * loading message renders; if the list is empty or null, a message about no submitted timesheets
 * renders instead of the picker. The selected id is kept in a component field, so changing the
 * dropdown re-renders the page and creates or replaces the BlockReportSummary child. A private
 * helper sets timesheet detail flags and, for a positive worksite id, rolls the results up into a
 * block status.
 */
namespace JalvoDor.Pages.Reports;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Components;
using JalvoDor.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

[Route("/blockreport")]
public class BlockReport : ComponentBase
{
    /// <summary>
    /// Stays false until the client list returns, and gates the whole form body.
    /// </summary>
    private bool isLoaded;

    private List<PayPeriodModel> payPeriods = new();

    private BlockReportModel blockReport = new();
    /// <summary>
    /// Filled by GetActiveClients. It supplies both the dropdown options and the name lookup for
    /// the summary.
    /// </summary>
    private List<ClientModel> activeClients = new();

    [Inject]
    private TimesheetDetailService TimesheetDetailService { get; set; } = null!;

    [Inject]
    private IReportEndpoint ReportEndpoint { get; set; } = null!;

    [Inject]
    private IBlockEndpoint BlockEndpoint { get; set; } = null!;

    [Inject]
    private ITimesheetEndpoint TimesheetEndpoint { get; set; } = null!;

    /// <summary>
    /// Zero means no client is chosen and matches the placeholder option's value, so the summary
    /// stays hidden until a real client is selected.
    /// </summary>
    public int selectedClientId = 0;

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.AddMarkupContent(0, "<h3>Block Report</h3>\r\n\r\n");
        __builder.OpenComponent<EditForm>(1);
        __builder.AddAttribute(2, "Model", blockReport);
        // The EditContext argument is ignored, and the form body is drawn straight from the
        // component's fields.
        __builder.AddAttribute(3, "ChildContent", (RenderFragment<EditContext>)(context => new RenderFragment(RenderReportForm)));
        __builder.CloseComponent();
    }

    private void RenderReportForm(RenderTreeBuilder builder)
    {
        // Blazor renders once while GetActiveClients is still awaited, so this branch covers that
        // first pass.
        if (!isLoaded)
        {
            builder.AddMarkupContent(26, "<h5>Loading...</h5>");
            return;
        }

        // If activeClients is null, the lifted comparison is false and the else message renders.
        if (activeClients?.Count > 0)
        {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "form-group row mb-3");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "col-lg-4");
            builder.AddMarkupContent(8, "<label for=\"client\">Client</label>\r\n                    ");
            builder.OpenElement(9, "select");
            builder.AddAttribute(10, "id", "client");
            builder.AddAttribute(11, "class", "form-select");
            builder.AddAttribute(12, "value", BindConverter.FormatValue(selectedClientId));
            // The binder parses the chosen option's value to an int and stores it.
            // SetUpdatesAttributeName marks value as updated by the browser, so the renderer keeps
            // the select in sync.
            builder.AddAttribute(13, "oninput", EventCallback.Factory.CreateBinder(this, new Action<int>(value => selectedClientId = value), selectedClientId));
            builder.SetUpdatesAttributeName("value");
            builder.OpenElement(14, "option");
            builder.AddAttribute(15, "value", "0");
            builder.AddContent(16, "Select Client");
            builder.CloseElement();
            foreach (var client in activeClients)
            {
                builder.OpenElement(17, "option");
                builder.AddAttribute(18, "value", client.Id);
                builder.AddContent(19, client.ClientName);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(20, "\r\n            ");
            builder.OpenElement(21, "div");
            if (selectedClientId != 0)
            {
                // The name is null if the id is not in the list, but the summary still receives
                // the id.
                string? clientName = activeClients.FirstOrDefault(x => x.Id == selectedClientId)?.ClientName;
                builder.OpenComponent<BlockReportSummary>(22);
                builder.AddAttribute(23, "clientId", selectedClientId);
                builder.AddAttribute(24, "clientName", clientName);
                builder.CloseComponent();
            }
            builder.CloseElement();
        }
        else
        {
            builder.AddMarkupContent(25, "<h5>There are currently no submitted timesheets.</h5>");
        }
    }

    protected override async Task OnInitializedAsync() 
    {
        isLoaded = false;
        activeClients = await ReportEndpoint.GetActiveClients();
        isLoaded= true;
    }

    private async Task UpdateBlockStatus(List<int> timesheetDetailIds, int worksiteId, bool updated, bool invoice)
    {
        // Example: if every returned detail is MapSubmitted but one is not Invoiced, the block
        // gets mapSubmitted true and invoiced false. An empty list makes both true, because All is
        // vacuously true.
        var updatedList = await TimesheetEndpoint.UpdateTimesheetDetailStatus(timesheetDetailIds, updated, invoice);

        // Block status is written only for a positive worksite id; zero or a negative id skips it.
        if (worksiteId > 0)
        {
            bool mapSubmitted = updatedList.All(x => x.MapSubmitted);
            bool invoiced = updatedList.All(x => x.Invoiced);

            await BlockEndpoint.UpdateBlockStatus(worksiteId, mapSubmitted, invoiced);
        }
    }
}
