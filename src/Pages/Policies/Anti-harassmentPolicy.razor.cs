/*
 * Blazor page component that adds its own route to the injected page history when it first
 * initializes.
 */
using Microsoft.AspNetCore.Components;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies;

[Route("/policies/AHP")]
public partial class Anti_harassmentPolicy
{
    [Inject]
    private PageHistoryState PageHistoryStates { get; set; }

    protected override async Task OnInitializedAsync()
    {
        // The literal path must match the Route attribute.
        PageHistoryStates.AddPageToHistory("/policies/AHP");
    }
}
