/*
 * Policy page whose only logic logs its route into the injected page history during first
 * initialization.
 */
using Microsoft.AspNetCore.Components;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies;

[Route("/policies/CDP")]
public partial class CommunicableDiseasePolicy
{
    [Inject]
    private PageHistoryState PageHistoryStates { get; set; }

    protected override async Task OnInitializedAsync()
    {
        // Kept identical to the Route attribute path.
        PageHistoryStates.AddPageToHistory("/policies/CDP");
    }
}
