/*
 * Adds the daily checklist route to the shared page history each time this page initializes.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using JalvoDor.Models;

namespace JalvoDor.Pages.SafetyProgram.FieldcardsChecklistsECPs
{
    public partial class DailyChecklist
    {
        [Inject] PageHistoryState PageHistoryStates { get; set; }
        protected override async Task OnInitializedAsync()
        {
            PageHistoryStates.AddPageToHistory("/fieldcardschecklistsecps/DailyChecklist");
        }
    }
}
