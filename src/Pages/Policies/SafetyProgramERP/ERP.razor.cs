/*
 * Records this page's route in the shared page history when the component first initializes, using
 * the injected history service.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using JalvoDor.Models;

namespace JalvoDor.Pages.Policies.SafetyProgramERP
{
    public partial class ERP : ComponentBase
    {
        [Inject]
        PageHistoryState PageHistoryStates { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // Runs once per component instance, before the first render.
            PageHistoryStates.AddPageToHistory("/safetyprogramerp/ERP");
        }
    }

}
