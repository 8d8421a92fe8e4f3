/*
 * Declares the same routed page as a partial class, holding only the injected history service and
 * an initialization step that records this route.
 */
using Microsoft.AspNetCore.Components;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies
{
    [Route("/policies/SAIP")]
    public partial class SubstanceAbuseAndImpairmentPolicySummary
    {



        [Inject]
        PageHistoryState PageHistoryStates { get; set; }


        protected override async Task OnInitializedAsync()
        {
            PageHistoryStates.AddPageToHistory("/policies/SAIP");
        }


    }
}
