/*
 * A Blazor page, open only to the Admin and Campsite Manager roles, that fetches every campsite
 * job application once when it initialises and renders them as a table. Each row shows the
 * applicant's name, which links to the details page, followed by the areas, offseason answer and
 * unit types the applicant ticked. Rendering is written by hand against RenderTreeBuilder, and
 * BuildApplicationRow and AddMarkupIf emit each row's frames inside the tbody that BuildRenderTree
 * opens.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace JalvoDor.Pages.JobApplications;

[Authorize(Roles = "Admin, Campsite Manager")]
[Route("/campsitejobapplications")]
public class CampsiteJobApplications : ComponentBase
{
    [Inject]
    private IJobApplicationsEndpoint JobsEndpoint { get; set; }
    /// <summary>
    /// Stays null until GetAll completes, so the first render shows the placeholder message, and it
    /// is reassigned only in OnInitializedAsync.
    /// </summary>
    private List<CampSiteJobApplication> list;

    protected override async Task OnInitializedAsync()
    {
        // Blazor renders once before this await finishes and again after it, which is when the
        // table replaces the placeholder.
        list = await JobsEndpoint.GetAll();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h3>Campsite Job Applications</h3>\r\n\r\n");
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "container-fluid");

        if (list == null)
        {
            builder.AddMarkupContent(3, "<div class=\"row\"><p>No applications have been loaded.</p></div>");
        }
        else
        {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "col-12");
            builder.OpenElement(8, "table");
            builder.AddAttribute(9, "class", "table table-sm");
            builder.AddMarkupContent(10, "<thead><tr><th scope=\"col\">Name</th>\r\n                            <th scope=\"col\">Areas</th>\r\n                            <th scope=\"col\">Offseason</th>\r\n                            <th scope=\"col\">Unit Type</th></tr></thead>\r\n                    ");
            builder.OpenElement(11, "tbody");

            // Every row uses the same fixed sequence numbers, 12 to 39. Within a loop this is the
            // usual pattern, since the diff matches frames by sequence number and position.
            foreach (var application in list)
            {
                BuildApplicationRow(builder, application);
            }

            // These closes run innermost first: tbody, then table. The empty list-group ul then
            // goes inside the col-12 div before the column and row divs are closed.
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(40, "\r\n                <ul class=\"list-group mb-5\"></ul>");
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    private static void BuildApplicationRow(RenderTreeBuilder builder, CampSiteJobApplication application)
    {
        builder.OpenElement(12, "tr");
        // Archived rows get Bootstrap's grey table-secondary style. Other rows still get a class
        // attribute, with an empty value.
        builder.AddAttribute(13, "class", application.Archived ? "table-secondary" : "");

        // Name column, linking to the application's details
        builder.OpenElement(14, "td");
        builder.OpenElement(15, "a");
        builder.AddAttribute(16, "href", "viewJobApplicationDetails/" + application.Id.ToString());
        // The date appears only for applications created within the last five years. For example,
        // one created six years ago has an empty date, and its link text starts with the space.
        var showDate = application.DateCreated > DateTime.Now.AddYears(-5);
        builder.AddContent(17, showDate ? application.DateCreated.ToString("yyyy-MM-dd") : "");
        builder.AddContent(18, " ");
        builder.AddContent(19, application.FirstName);
        builder.AddContent(20, " ");
        builder.AddContent(21, application.LastName);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(22, "\r\n                                ");

        // Areas column
        builder.OpenElement(23, "td");
        AddMarkupIf(builder, 24, application.SouthIsland, "<label class=\"me-1\"> South Island</label>");
        AddMarkupIf(builder, 25, application.CentralIsland, "<label class=\"me-1\"> Central Island</label>");
        AddMarkupIf(builder, 26, application.NorthIsland, "<label class=\"me-1\"> North Island</label>");
        builder.CloseElement();
        builder.AddMarkupContent(27, "\r\n                                ");

        // Offseason column
        builder.OpenElement(28, "td");
        AddMarkupIf(builder, 29, application.OffseasonMaybe, "<label>Maybe</label>");
        AddMarkupIf(builder, 30, application.OffseasonYes, "<label>Yes</label>");
        AddMarkupIf(builder, 31, application.OffseasonNo, "<label>No</label>");
        builder.CloseElement();
        builder.AddMarkupContent(32, "\r\n                                ");

        // Unit type column
        builder.OpenElement(33, "td");
        AddMarkupIf(builder, 34, application.Camper, "<label>Camper</label>");
        AddMarkupIf(builder, 35, application.FifthWheel, "<label>Fifth Wheel</label>");
        AddMarkupIf(builder, 36, application.MotorHome, "<label>Motor Home</label>");
        AddMarkupIf(builder, 37, application.Trailer, "<label>Trailer</label>");
        // Any value other than the exact empty string gets its own label, including null, because
        // null does not equal "".
        if (application.Other != "")
        {
            builder.OpenElement(38, "label");
            builder.AddContent(39, application.Other);
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Emits nothing when the flag is false. Callers still pass a fixed sequence per option, so
    /// each checkbox keeps the same frame identity across renders whichever flags are set.
    /// </summary>
    private static void AddMarkupIf(RenderTreeBuilder builder, int sequence, bool condition, string markup)
    {
        if (condition)
        {
            builder.AddMarkupContent(sequence, markup);
        }
    }
}
