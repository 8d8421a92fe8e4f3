/*
 * Renders a table of every vehicle, each with its latest inspection date and badges counting
 * complete and incomplete corrective actions. OnInitializedAsync loads the vehicles and then
 * per-vehicle summaries from the vehicle endpoint, one after the other. BuildRenderTree draws one
 * row per vehicle through AddVehicleRow, which matches each vehicle to its summary by id. While
 * the vehicle list is empty, a placeholder paragraph shows in place of the table.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JalvoDor.Pages.Vehicles
{
    [Authorize(Roles = "Admin, Vehicles")]
    [Route("/vehiclelist")]
    public class VehicleList : ComponentBase
    {
        [Inject]
        private IVehicleEndpoint VehicleEndPoint { get; set; }
        /// <summary>
        /// Both lists start empty, so a render before loading finishes shows the placeholder, not a
        /// table.
        /// </summary>
        private List<VehicleModel> vehicles = new();
        private List<VehicleSummary> summary = new();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid");
            builder.AddMarkupContent(2, "<div class=\"row justify-content-between\"><div class=\"col-10\"><h3>Vehicle List</h3></div>"
                + "<div class=\"col-2\"><a href=\"/newvehicle\" id=\"a_newvehicle\" class=\"btn btn-primary\">New Vehicle</a></div></div>");
            if (vehicles.Count == 0)
            {
                builder.AddMarkupContent(3, "<div class=\"row\"><p>No vehicles have been loaded.</p></div>");
            }
            else
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "row");
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "col-12");
                builder.OpenElement(8, "table");
                builder.AddAttribute(9, "class", "table");
                builder.AddMarkupContent(10, "<thead><tr><th scope=\"col\">Vehicle</th>"
                    + "<th scope=\"col\">Last Inspection</th>"
                    + "<th scope=\"col\">Corrective Actions</th></tr>"
                    + "<tr><td></td>"
                    + "<td><a href=\"listvehicleinspections\"> List All Inspections by Vehicle</a></td>"
                    + "<td></td></tr></thead>");
                // Every row is added with sequence 12; AddVehicleRow opens a region with it so
                // each row reuses the same inner numbering.
                builder.OpenElement(11, "tbody");
                foreach (VehicleModel item in vehicles)
                {
                    AddVehicleRow(builder, 12, item);
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        private void AddVehicleRow(RenderTreeBuilder builder, int sequence, VehicleModel item)
        {
            // Takes the first summary whose VehicleId matches, scanning the list once per row;
            // null when none matches, which shows the No Inspections badge and suppresses both
            // action badges.
            VehicleSummary latest = summary.FirstOrDefault(x => x.VehicleId == item.Id);

            builder.OpenRegion(sequence);
            builder.OpenElement(0, "tr");
            // Archived vehicles get grey shading; other rows get an empty class.
            builder.AddAttribute(1, "class", item.Archived ? "table-secondary" : "");

            builder.OpenElement(2, "th");
            builder.AddAttribute(3, "scope", "row");
            builder.OpenElement(4, "a");
            builder.AddAttribute(5, "href", $"editvehicle/{item.Id}");
            // For unit T12 with license ABC123 the link text is "T12 (ABC123) ".
            builder.AddContent(6, $"{item.UnitNumber} ({item.License}) ");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(7, "td");
            if (latest == null)
            {
                builder.AddMarkupContent(8, "<span class=\"badge bg-warning rounded-pill\">No Inspections</span>");
            }
            else
            {
                builder.OpenElement(9, "a");
                builder.AddAttribute(10, "href", $"viewvehiclechecklist/{item.Id}/vehiclelist");
                // The date is shown as a four-digit year, month and day joined by hyphens.
                builder.AddContent(11, latest.LastInspectionDate.ToString("yyyy-MM-dd"));
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(12, "td");
            // With no summary, latest?. yields null and a null compared with 0 is false, so no
            // badge appears; a zero count also shows nothing, and both badges can appear together.
            if (latest?.IncompleteCorrectiveActions > 0)
            {
                builder.OpenElement(13, "a");
                builder.AddAttribute(14, "href", $"listvehicleinspectionsbyvehicle/{item.Id}/incomplete");
                builder.OpenElement(15, "span");
                builder.AddAttribute(16, "class", "badge bg-danger rounded-pill");
                builder.AddContent(17, $"{latest.IncompleteCorrectiveActions} Incomplete");
                builder.CloseElement();
                builder.CloseElement();
            }
            if (latest?.CompleteCorrectiveActions > 0)
            {
                builder.OpenElement(18, "a");
                builder.AddAttribute(19, "href", $"listvehicleinspectionsbyvehicle/{item.Id}/complete");
                builder.OpenElement(20, "span");
                builder.AddAttribute(21, "class", "badge bg-success rounded-pill");
                builder.AddContent(22, $"{latest.CompleteCorrectiveActions} Complete");
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseRegion();
        }

        protected override async Task OnInitializedAsync()
        {
            vehicles = await VehicleEndPoint.GetAll();
            // Starts only after the vehicle list has arrived; the table renders with both lists
            // once initialization completes.
            summary = await VehicleEndPoint.GetLatestChecklists();


        }
    }
}
