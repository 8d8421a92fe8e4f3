#pragma warning disable 1591

namespace JalvoDor.Pages.Reports
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Components;
using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using JalvoDor;
using JalvoDor.Shared;
using JalvoDor.Services;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using HelperLibrary.Services;
using JalvoDor.Pages;
using JalvoDor.Pages.Reports;
using Microsoft.AspNetCore.Authorization;
using System.Collections.Generic;
using CsvHelper;
using System.IO;
using System.Globalization;
using System.Security.Claims;
using System.Text;
    /// <summary>
    /// One component instance holds all filter, paging and loading state in the fields declared
    /// below the markup, so the page starts from an empty selection with no period chosen.
    /// </summary>
    [Microsoft.AspNetCore.Components.RouteAttribute("/employeetimesheetsummary")]
    public class EmployeeTimesheetSummary : Microsoft.AspNetCore.Components.ComponentBase
    {
        #pragma warning disable 1998
        /// <summary>
        /// Renders the pay period picker first, then one of several states: a message when the
        /// loaded period has no entries, a loading message while loaded is false, or, once loaded,
        /// the filter panel followed by a no-data message, a loading message while listLoaded is
        /// false, or the paging buttons, export button and table. The optional table columns for
        /// ha, items, truck days, km and reimbursements appear only when the matching summary total
        /// is above zero. The header row, the totals row and the body rows test the same
        /// conditions, so every cell stays under its heading.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // userName comes from the Name claim in OnInitializedAsync and stays null for an
            // unauthenticated user, in which case the heading ends after the colon.
            __builder.OpenElement(0, "h3");
            __builder.AddContent(1, "Timesheet Summary for: ");
            __builder.AddContent(2, userName);
            __builder.CloseElement();
            __builder.AddMarkupContent(3, "\r\n\r\n");
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.EditForm>(4);
            // This form's model is Timesheet, but the select inside reads and writes
            // selectedPayPeriodId, so the form only wraps the picker.
            __builder.AddAttribute(5, "Model", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(Timesheet));
            __builder.AddAttribute(6, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Forms.EditContext>)((context) => (__builder2) => {
                __builder2.OpenElement(7, "div");
                __builder2.AddAttribute(8, "class", "row d-flex mb-3");
                __builder2.AddMarkupContent(9, "<label>Select Pay Period:</label>\r\n    ");
                __builder2.OpenElement(10, "div");
                __builder2.AddAttribute(11, "class", "col-lg-4 col-sm-5 mb-3");
                // payPeriods is empty until the GetAllPayPeriods call in OnInitializedAsync
                // returns, so the first render shows the label without a select. It also means
                // ChangePayPeriod can only run with a non-empty list, which the Min and Max calls
                // for Show All rely on.
                if (payPeriods.Count != 0)
                {
                    __builder2.OpenElement(12, "select");
                    __builder2.AddAttribute(13, "class", "form-select");
                    __builder2.AddAttribute(14, "aria-label", "Pay Period");
                    // Two handlers share this select: oninput runs ChangePayPeriod, which loads
                    // data and sets selectedPayPeriodId itself from the event value, and the
                    // onchange binder writes the same value again. Loading therefore starts on the
                    // input event rather than on change.
                    __builder2.AddAttribute(15, "oninput", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ChangePayPeriod));
                    __builder2.AddAttribute(16, "value", Microsoft.AspNetCore.Components.BindConverter.FormatValue(selectedPayPeriodId));
                    __builder2.AddAttribute(17, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.CreateBinder(this, __value => selectedPayPeriodId = __value, selectedPayPeriodId));
                    __builder2.SetUpdatesAttributeName("value");
                    __builder2.OpenElement(18, "option");
                    // The value 0 is the no-selection marker that OnInitializedAsync also stores
                    // in selectedPayPeriodId; ChangePayPeriod clears the details and fetches
                    // nothing for it, so the page then shows the no timesheets message.
                    __builder2.AddAttribute(19, "value", "0");
                    __builder2.AddAttribute(20, "selected");
                    __builder2.AddContent(21, " Select a Pay Period");
                    __builder2.CloseElement();
                    foreach (var c in payPeriods)
                    {
                        __builder2.OpenElement(22, "option");
                        // The option value is the period Id, which ChangePayPeriod turns back into
                        // a number with Int32.Parse to find the period's dates; the text shows
                        // both dates as dd-MMM-yyyy.
                        __builder2.AddAttribute(23, "value", c.Id);
                        __builder2.AddContent(24, c.StartDate.ToString("dd-MMM-yyyy"));
                        __builder2.AddContent(25, " to ");
                        __builder2.AddContent(26, c.EndDate.ToString("dd-MMM-yyyy"));
                        __builder2.CloseElement();
                    }
                    __builder2.OpenElement(27, "option");
                    // The literal all makes ChangePayPeriod span from the earliest start date to
                    // the latest end date over every loaded period, instead of looking up a single
                    // Id.
                    __builder2.AddAttribute(28, "value", "all");
                    __builder2.AddContent(29, "Show All");
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
            }
            ));
            __builder.CloseComponent();
            // An empty AllDetails here means the selected period, with its default filters,
            // returned no entries.
            if (AllDetails.Count() > 0)
            {
                // loaded is false from the start of ChangePayPeriod until it finishes, keeping the
                // filter panel and table away from half-built Parameters and summary. Because
                // ChangePayPeriod also empties AllDetails before its requests, the outer test
                // above shows the no timesheets message while a period loads.
                if (loaded)
                {
                    // These are the earliest and latest dates among the rows loaded for the period.
                    // The reset button appears only when the chosen dates are narrower than this span.
                    var minDate = AllDetails.Select(x => x.Date.Date).Min();
                    // Date.Date drops the time of day on both ends, so the later comparisons with
                    // Parameters.StartDate and EndDate work on whole days.
                    var maxDate = AllDetails.Select(x => x.Date.Date).Max();
                    __builder.OpenElement(30, "div");
                    __builder.AddAttribute(31, "class", "row ");
                    __builder.OpenElement(32, "div");
                    __builder.AddAttribute(33, "class", "col-lg-3 col-md-4 col-sm-4 mb-3");
                    __builder.OpenElement(34, "a");
                    __builder.AddAttribute(35, "class", "btn btn-outline-primary");
                    __builder.AddAttribute(36, "id", "showFilters");
                    __builder.AddAttribute(37, "href", "");
                    // Only flips showFilters, which the inner form reads to decide whether to
                    // build the filter controls; preventDefault on the next call keeps the empty
                    // href from navigating away.
                    __builder.AddAttribute(38, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => showFilters = !showFilters));
                    __builder.AddEventPreventDefaultAttribute(39, "onclick", true);
                    __builder.AddContent(40, showFilters ? "Hide" : "Show");
                    __builder.AddContent(41, "  Data Filters");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.EditForm>(42);
                    // The inner form's model is Parameters itself, so the date inputs below read
                    // and write the same object that is sent to the timesheet endpoint.
                    __builder.AddAttribute(43, "Model", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(Parameters));
                    __builder.AddAttribute(44, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Forms.EditContext>)((context) => (__builder2) => {
                        // Everything down to the closing rule is built only while the panel is
                        // open; the hr is added either way.
                        if (showFilters)
                        {
                            __builder2.OpenElement(45, "div");
                            __builder2.AddAttribute(46, "class", "row mt-3 mb-3");
                            __builder2.OpenElement(47, "div");
                            __builder2.AddAttribute(48, "class", "col-lg-3 col-sm-3 mt-2");
                            __builder2.AddMarkupContent(49, "<label for=\"date_filter\">Start Date</label>\r\n                    ");
                            __builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputDate<DateTime?>>(50);
                            __builder2.AddAttribute(51, "class", "form-control");
                            __builder2.AddAttribute(52, "id", "startdate_filter");
                            // The start picker is bounded below by the pay period start and above
                            // by the currently chosen end date, so in the browser the start can't
                            // pass the end; the end picker mirrors this against the pay period
                            // end.
                            __builder2.AddAttribute(53, "min", payPeriodStartDate.ToString("yyyy-MM-dd"));
                            __builder2.AddAttribute(54, "max", Parameters.EndDate?.ToString("yyyy-MM-dd"));
                            __builder2.AddAttribute(55, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DateTime?>(Parameters.StartDate));
                            __builder2.AddAttribute(56, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<DateTime?>>>(() => Parameters.StartDate));
                            // A date change writes Parameters first and then calls
                            // ChangeParameters, so the new range is fetched at once and paging
                            // restarts at record 1. The checkboxes, by contrast, only edit
                            // Parameters until View Search Results is pressed.
                            __builder2.AddAttribute(57, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<DateTime?>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DateTime?>(this, async (DateTime? d) =>
                            {
                                Parameters.StartDate = d;
                                await ChangeParameters();
                            })));
                            __builder2.CloseComponent();
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(58, "\r\n                ");
                            __builder2.OpenElement(59, "div");
                            __builder2.AddAttribute(60, "class", "col-lg-3 col-sm-3 mt-2");
                            __builder2.AddMarkupContent(61, "<label for=\"date_filter\">End Date</label>\r\n                    ");
                            __builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputDate<DateTime?>>(62);
                            __builder2.AddAttribute(63, "class", "form-control");
                            __builder2.AddAttribute(64, "id", "enddate_filter");
                            // Bounded above by the pay period end and below by the chosen start
                            // date, the mirror of the start picker's limits.
                            __builder2.AddAttribute(65, "max", payPeriodEndDate.ToString("yyyy-MM-dd"));
                            __builder2.AddAttribute(66, "min", Parameters.StartDate?.ToString("yyyy-MM-dd"));
                            __builder2.AddAttribute(67, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<DateTime?>>>(() => Parameters.EndDate));
                            __builder2.AddAttribute(68, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DateTime?>(Parameters.EndDate));
                            __builder2.AddAttribute(69, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<DateTime?>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DateTime?>(this, async (DateTime? d) =>
                            {
                                Parameters.EndDate = d;
                                await ChangeParameters();
                            })));
                            __builder2.CloseComponent();
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(70, "\r\n            ");
                            __builder2.OpenElement(71, "div");
                            __builder2.AddAttribute(72, "class", "row justify-content-between mb-3");

                            __builder2.OpenElement(73, "div");
                            __builder2.AddAttribute(74, "class", "col-lg-2 col-md-2 col-sm-3 mb-2");
                            __builder2.OpenElement(75, "div");
                            __builder2.AddAttribute(76, "class", "dropdown");
                            __builder2.AddMarkupContent(77, "<button class=\"btn btn-outline-secondary dropdown-toggle\" type=\"button\" id=\"dropdownClients\" data-bs-toggle=\"dropdown\" data-bs-auto-close=\"outside\" aria-expanded=\"false\">\r\n                            Select Clients\r\n                        </button>\r\n                        ");
                            __builder2.OpenElement(78, "ul");
                            __builder2.AddAttribute(79, "class", "dropdown-menu");
                            __builder2.AddAttribute(80, "aria-labelledby", "dropdownClients");
                            __builder2.OpenElement(81, "div");
                            __builder2.AddAttribute(82, "class", "input-group flex-nowrap p-2");
                            __builder2.AddMarkupContent(83, "<span class=\"input-group-text\"><i class=\"bi bi-search\"></i></span>\r\n                                    ");
                            __builder2.OpenElement(84, "input");
                            __builder2.AddAttribute(85, "class", "form-control");
                            __builder2.AddAttribute(86, "id", "clientSearch");
                            __builder2.AddAttribute(87, "placeholder", "Search");
                            // The search text is stored upper-cased and the list below upper-cases
                            // each name before Contains, so matching ignores case; an empty search
                            // matches every name.
                            __builder2.AddAttribute(88, "oninput", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (Microsoft.AspNetCore.Components.ChangeEventArgs e) => clientSearch = e.Value.ToString().ToUpper()));
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(89, "\r\n                            \r\n                            ");
                            __builder2.OpenElement(90, "li");
                            __builder2.AddAttribute(91, "class", "dropdown-item");
                            __builder2.OpenElement(92, "div");
                            __builder2.AddAttribute(93, "class", "form-check");
                            __builder2.OpenElement(94, "input");
                            __builder2.AddAttribute(95, "id", "clientSelectAll");
                            __builder2.AddAttribute(96, "class", "form-check-input fs-5");
                            __builder2.AddAttribute(97, "type", "checkbox");
                            // selectAllClients is true both when every client is selected and when
                            // none is, so an empty selection shows this box ticked.
                            __builder2.AddAttribute(98, "checked", selectAllClients);
                            __builder2.AddAttribute(99, "oninput", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (Microsoft.AspNetCore.Components.ChangeEventArgs e) =>
                            {
                                // The event value is the box's new checked state, compared in its
                                // string form: False empties ClientId, anything else fills it with
                                // every key in ClientList. The UpdateFilters call passes 0 for
                                // client and task and -1 for worksite, values its branches skip,
                                // so it only recomputes which tasks, worksites and leads the other
                                // dropdowns offer.
                                Parameters.ClientId = e.Value.ToString() == "False" ? new List<int>() : TimesheetSummary.ClientList.Keys.ToList();
                                UpdateFilters(null, null, 0, 0, -1, null, null, e);
                            }));
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(100, "\r\n                                    ");
                            __builder2.AddMarkupContent(101, "<label class=\"form-check-label\" for=\"clientSelectAll\">Select All</label>");
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(102, "\r\n                            <li class=\"dropdown-divider\"></li>");
                            // Clients are listed from the full ClientList rather than from a
                            // filtered set, narrowed only by the search text and sorted by name.
                            foreach (var client in TimesheetSummary.ClientList.Where(x => x.Value.ToUpper().Contains(clientSearch)).OrderBy(x => x.Value))
                            {
                                bool clientChecked = Parameters.ClientId.Contains(client.Key);
                                // The index is the client's position in the unsorted ClientList,
                                // so the checkbox id and the label's for attribute stay the same
                                // however the search narrows or the sort reorders the list.
                                // Example: a client third in ClientList gets the id client2.
                                int clientIndex = TimesheetSummary.ClientList.ToList().IndexOf(client);
                                __builder2.OpenElement(103, "li");
                                __builder2.AddAttribute(104, "class", "dropdown-item");
                                __builder2.OpenElement(105, "div");
                                __builder2.AddAttribute(106, "class", "form-check");
                                __builder2.OpenElement(107, "input");
                                __builder2.AddAttribute(108, "id", $"client{clientIndex}");
                                __builder2.AddAttribute(109, "class", "form-check-input fs-5");
                                __builder2.AddAttribute(110, "type", "checkbox");
                                __builder2.AddAttribute(111, "checked", clientChecked);
                                // Passes this client's key with the event, so UpdateFilters adds
                                // it when ticked or removes it when unticked, but never removes
                                // the last remaining client. The worksite argument is 0, not -1,
                                // and UpdateFilters tests worksite ids with >= 0, so this click
                                // also adds worksite id 0 to WorkSiteId when ticking and removes
                                // it when unticking.
                                __builder2.AddAttribute(112, "oninput", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (Microsoft.AspNetCore.Components.ChangeEventArgs e) => UpdateFilters(null, null, client.Key, 0, 0, null, null, e)));
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(113, "\r\n                                        ");
                                __builder2.OpenElement(114, "label");
                                __builder2.AddAttribute(115, "class", "form-check-label");
                                __builder2.AddAttribute(116, "for", $"client{clientIndex}");
                                __builder2.AddContent(117, client.Value);
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                            }
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(118, "\r\n                ");

                            __builder2.OpenElement(119, "div");
                            __builder2.AddAttribute(120, "class", "col-lg-2 col-md-2 col-sm-3 mb-2");
                            __builder2.OpenElement(121, "div");
                            __builder2.AddAttribute(122, "class", "dropdown");
                            __builder2.AddMarkupContent(123, "<button class=\"btn btn-outline-secondary dropdown-toggle\" type=\"button\" id=\"dropdownTasks\" data-bs-toggle=\"dropdown\" data-bs-auto-close=\"outside\" aria-expanded=\"false\">\r\n                            Select Tasks\r\n                        </button>\r\n                        ");
                            __builder2.OpenElement(124, "ul");
                            __builder2.AddAttribute(125, "class", "dropdown-menu");
                            __builder2.AddAttribute(126, "aria-labelledby", "dropdownTasks");
                            __builder2.OpenElement(127, "div");
                            __builder2.AddAttribute(128, "class", "input-group flex-nowrap p-2");
                            __builder2.AddMarkupContent(129, "<span class=\"input-group-text\"><i class=\"bi bi-search\"></i></span>\r\n                                    ");
                            __builder2.OpenElement(130, "input");
                            __builder2.AddAttribute(131, "class", "form-control");
                            __builder2.AddAttribute(132, "id", "taskSearch");
                            __builder2.AddAttribute(133, "placeholder", "Search");
                            __builder2.AddAttribute(134, "oninput", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (Microsoft.AspNetCore.Components.ChangeEventArgs e) =>
                            {
                                // Same case-insensitive search as for clients, applied to the task
                                // list below.
                                taskSearch = e.Value.ToString().ToUpper();
                            }));
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(135, "\r\n\r\n                            ");
                            __builder2.OpenElement(136, "li");
                            __builder2.AddAttribute(137, "class", "dropdown-item");
                            __builder2.OpenElement(138, "div");
                            __builder2.AddAttribute(139, "class", "form-check");
                            __builder2.OpenElement(140, "input");
                            __builder2.AddAttribute(141, "id", "taskSelectAll");
                            __builder2.AddAttribute(142, "class", "form-check-input fs-5");
                            __builder2.AddAttribute(143, "type", "checkbox");
                            __builder2.AddAttribute(144, "checked", selectAllTasks);
                            __builder2.AddAttribute(145, "oninput", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (Microsoft.AspNetCore.Components.ChangeEventArgs e) =>
                            {
                                // Same select-all handling as for clients, over TaskList and
                                // WorkTaskId; the UpdateFilters call again only recomputes the
                                // offers in the dropdowns.
                                Parameters.WorkTaskId = e.Value.ToString() == "False" ? new List<int>() : TimesheetSummary.TaskList.Keys.ToList();
                                UpdateFilters(null, null, 0, 0, -1, null, null, e);
                            }));
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(146, "\r\n                                    ");
                            __builder2.AddMarkupContent(147, "<label class=\"form-check-label\" for=\"taskSelectAll\">Select All</label>");
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(148, "\r\n                            <li class=\"dropdown-divider\"></li>");
                            // Unlike clients, tasks come from filteredTasks, which UpdateFilters
                            // limits to tasks that occur together with a selected client in
                            // TimesheetSummaryDetails.
                            foreach (var task in filteredTasks.Where(x => x.Value.ToUpper().Contains(taskSearch)).OrderBy(x => x.Value))
                            {
                                bool taskChecked = Parameters.WorkTaskId.Contains(task.Key);
                                // filteredTasks entries are copied from TaskList, and KeyValuePair
                                // compares by key and value, so IndexOf finds the entry's position
                                // in the full TaskList and the id stays stable while the offers
                                // change.
                                int taskIndex = TimesheetSummary.TaskList.ToList().IndexOf(task);
                                __builder2.OpenElement(149, "li");
                                __builder2.AddAttribute(150, "class", "dropdown-item");
                                __builder2.OpenElement(151, "div");
                                __builder2.AddAttribute(152, "class", "form-check");
                                __builder2.OpenElement(153, "input");
                                __builder2.AddAttribute(154, "id", $"task{taskIndex}");
                                __builder2.AddAttribute(155, "class", "form-check-input fs-5");
                                __builder2.AddAttribute(156, "type", "checkbox");
                                __builder2.AddAttribute(157, "checked", taskChecked);
                                // Passes the task key; as with clients, the 0 worksite argument
                                // also adds or removes worksite id 0. Unlike clients, a task can
                                // be unticked even when it is the last one left, leaving
                                // WorkTaskId empty.
                                __builder2.AddAttribute(158, "oninput", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (Microsoft.AspNetCore.Components.ChangeEventArgs e) => UpdateFilters(null, null, 0, task.Key, 0, null, null, e)));
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(159, "\r\n                                        ");
                                __builder2.OpenElement(160, "label");
                                __builder2.AddAttribute(161, "class", "form-check-label");
                                __builder2.AddAttribute(162, "for", $"task{taskIndex}");
                                __builder2.AddContent(163, task.Value);
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                            }
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.CloseElement();

                            // The worksite dropdown, like the Worksite column, exists only when
                            // the summary counts at least one worksite.
                            if (countWorksites > 0)
                            {
                                __builder2.OpenElement(164, "div");
                                __builder2.AddAttribute(165, "class", "col-lg-2 col-md-2 col-sm-3 mb-2");
                                __builder2.OpenElement(166, "div");
                                __builder2.AddAttribute(167, "class", "dropdown");
                                __builder2.AddMarkupContent(168, "<button class=\"btn btn-outline-secondary dropdown-toggle\" type=\"button\" id=\"dropdownWorksites\" data-bs-toggle=\"dropdown\" data-bs-auto-close=\"outside\" aria-expanded=\"false\">\r\n                                Select Worksites\r\n                            </button>\r\n                            ");
                                __builder2.OpenElement(169, "ul");
                                __builder2.AddAttribute(170, "class", "dropdown-menu");
                                __builder2.AddAttribute(171, "aria-labelledby", "dropdownWorksites");
                                __builder2.OpenElement(172, "div");
                                __builder2.AddAttribute(173, "class", "input-group flex-nowrap p-2");
                                __builder2.AddMarkupContent(174, "<span class=\"input-group-text\"><i class=\"bi bi-search\"></i></span>\r\n                                    ");
                                __builder2.OpenElement(175, "input");
                                __builder2.AddAttribute(176, "class", "form-control");
                                __builder2.AddAttribute(177, "id", "blockSearch");
                                __builder2.AddAttribute(178, "placeholder", "Search");
                                __builder2.AddAttribute(179, "oninput", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (Microsoft.AspNetCore.Components.ChangeEventArgs e) => blockSearch = e.Value.ToString().ToUpper()));
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(180, "\r\n\r\n                                ");
                                __builder2.OpenElement(181, "li");
                                __builder2.AddAttribute(182, "class", "dropdown-item");
                                __builder2.OpenElement(183, "div");
                                __builder2.AddAttribute(184, "class", "form-check");
                                __builder2.OpenElement(185, "input");
                                __builder2.AddAttribute(186, "id", "blockSelectAll");
                                __builder2.AddAttribute(187, "class", "form-check-input fs-5");
                                __builder2.AddAttribute(188, "type", "checkbox");
                                __builder2.AddAttribute(189, "checked", selectAllBlocks);
                                __builder2.AddAttribute(190, "oninput", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (Microsoft.AspNetCore.Components.ChangeEventArgs e) =>
                                {
                                    // Select all for worksites sets WorkSiteId to every key in
                                    // BlockList or clears it, then lets UpdateFilters recompute
                                    // the offers.
                                    Parameters.WorkSiteId = e.Value.ToString() == "False" ? new List<int>() : TimesheetSummary.BlockList.Keys.ToList();
                                    UpdateFilters(null, null, 0, 0, -1, null, null, e);
                                }));
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(191, "\r\n                                        ");
                                __builder2.AddMarkupContent(192, "<label class=\"form-check-label\" for=\"blockSelectAll\">Select All</label>");
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(193, "\r\n                                <li class=\"dropdown-divider\"></li>");
                                // Worksites come from filteredBlocks, which UpdateFilters limits
                                // to worksites found with both a selected client and a selected
                                // task.
                                foreach (var block in filteredBlocks.Where(x => x.Value.ToUpper().Contains(blockSearch)).OrderBy(x => x.Value))
                                {
                                    bool blockChecked = Parameters.WorkSiteId.Contains(block.Key);
                                    int blockIndex = TimesheetSummary.BlockList.ToList().IndexOf(block);
                                    __builder2.OpenElement(194, "li");
                                    __builder2.AddAttribute(195, "class", "dropdown-item");
                                    __builder2.OpenElement(196, "div");
                                    __builder2.AddAttribute(197, "class", "form-check");
                                    __builder2.OpenElement(198, "input");
                                    __builder2.AddAttribute(199, "id", $"block{blockIndex}");
                                    __builder2.AddAttribute(200, "class", "form-check-input fs-5");
                                    __builder2.AddAttribute(201, "type", "checkbox");
                                    __builder2.AddAttribute(202, "checked", blockChecked);
                                    // The worksite key goes in the worksite argument; because
                                    // UpdateFilters tests >= 0, a key of 0 is added or removed
                                    // like any other.
                                    __builder2.AddAttribute(203, "oninput", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (Microsoft.AspNetCore.Components.ChangeEventArgs e) => UpdateFilters(null, null, 0, 0, block.Key, null, null, e)));
                                    __builder2.CloseElement();
                                    __builder2.AddMarkupContent(204, "\r\n                                            ");
                                    __builder2.OpenElement(205, "label");
                                    __builder2.AddAttribute(206, "class", "form-check-label");
                                    __builder2.AddAttribute(207, "for", $"block{blockIndex}");
                                    __builder2.AddContent(208, block.Value);
                                    __builder2.CloseElement();
                                    __builder2.CloseElement();
                                    __builder2.CloseElement();
                                }
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                            }

                            __builder2.OpenElement(209, "div");
                            __builder2.AddAttribute(210, "class", "col-lg-2 col-sm-3 col-md-2 mb-2");
                            __builder2.OpenElement(211, "div");
                            __builder2.AddAttribute(212, "class", "dropdown");
                            __builder2.AddMarkupContent(213, "<button class=\"btn btn-outline-secondary dropdown-toggle\" type=\"button\" id=\"dropdownLeads\" data-bs-toggle=\"dropdown\" data-bs-auto-close=\"outside\" aria-expanded=\"false\">\r\n                            Select Leads\r\n                        </button>\r\n                        ");
                            __builder2.OpenElement(214, "ul");
                            __builder2.AddAttribute(215, "class", "dropdown-menu");
                            __builder2.AddAttribute(216, "aria-labelledby", "dropdownLeads");
                            __builder2.OpenElement(217, "div");
                            __builder2.AddAttribute(218, "class", "input-group flex-nowrap p-2");
                            __builder2.AddMarkupContent(219, "<span class=\"input-group-text\"><i class=\"bi bi-search\"></i></span>\r\n                                ");
                            __builder2.OpenElement(220, "input");
                            __builder2.AddAttribute(221, "class", "form-control");
                            __builder2.AddAttribute(222, "id", "leadSearch");
                            __builder2.AddAttribute(223, "placeholder", "Search");
                            __builder2.AddAttribute(224, "oninput", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (Microsoft.AspNetCore.Components.ChangeEventArgs e) => leadSearch = e.Value.ToString().ToUpper()));
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(225, "\r\n\r\n                            ");
                            __builder2.OpenElement(226, "li");
                            __builder2.AddAttribute(227, "class", "dropdown-item");
                            __builder2.OpenElement(228, "div");
                            __builder2.AddAttribute(229, "class", "form-check");
                            __builder2.OpenElement(230, "input");
                            __builder2.AddAttribute(231, "id", "leadSelectAll");
                            __builder2.AddAttribute(232, "class", "form-check-input fs-5");
                            __builder2.AddAttribute(233, "type", "checkbox");
                            __builder2.AddAttribute(234, "checked", selectAllLeads);
                            __builder2.AddAttribute(235, "oninput", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (Microsoft.AspNetCore.Components.ChangeEventArgs e) =>
                            {
                                // Lead ids are strings, so the cleared list is a List of string
                                // and the fill takes LeadList's string keys.
                                Parameters.CrewLeadId = e.Value.ToString() == "False" ? new List<string>() : TimesheetSummary.LeadList.Keys.ToList();
                                UpdateFilters(null, null, 0, 0, -1, null, null, e);
                            }));
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(236, "\r\n                                    ");
                            __builder2.AddMarkupContent(237, "<label class=\"form-check-label\" for=\"leadSelectAll\">Select All</label>");
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(238, "\r\n                            <li class=\"dropdown-divider\"></li>");
                            // Leads come from filteredLeads, limited to leads found in detail rows
                            // with a selected client, task and worksite.
                            foreach (var lead in filteredLeads.Where(x => x.Value.ToUpper().Contains(leadSearch)).OrderBy(x => x.Value))
                            {
                                bool leadChecked = Parameters.CrewLeadId.Contains(lead.Key);
                                int leadIndex = TimesheetSummary.LeadList.ToList().IndexOf(lead);
                                __builder2.OpenElement(239, "li");
                                __builder2.AddAttribute(240, "class", "dropdown-item");
                                __builder2.OpenElement(241, "div");
                                __builder2.AddAttribute(242, "class", "form-check");
                                __builder2.OpenElement(243, "input");
                                __builder2.AddAttribute(244, "id", $"lead{leadIndex}");
                                __builder2.AddAttribute(245, "class", "form-check-input fs-5");
                                __builder2.AddAttribute(246, "type", "checkbox");
                                __builder2.AddAttribute(247, "checked", leadChecked);
                                // The lead key travels in the crewleadid argument; the 0 worksite
                                // argument again adds or removes worksite id 0 together with the
                                // lead.
                                __builder2.AddAttribute(248, "oninput", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (Microsoft.AspNetCore.Components.ChangeEventArgs e) => UpdateFilters(null, null, 0, 0, 0, null, lead.Key, e)));
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(249, "\r\n                                        ");
                                __builder2.OpenElement(250, "label");
                                __builder2.AddAttribute(251, "class", "form-check-label");
                                __builder2.AddAttribute(252, "for", $"lead{leadIndex}");
                                __builder2.AddContent(253, lead.Value);
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                            }
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(254, "\r\n                ");
                            __builder2.OpenElement(255, "div");
                            __builder2.AddAttribute(256, "class", "row");
                            // The reset and search buttons show only when some filter is narrower
                            // than what the period loaded: a start after the earliest loaded day,
                            // an end before the latest, or any id list shorter than its list in
                            // the summary. A null date makes its comparison false. Example: loaded
                            // days 3 to 14 and a chosen start of 5 give 5 > 3, so the buttons
                            // show. When ChangePayPeriod added the signed-in user as the only crew
                            // member, the crew member test is true whenever CrewMemberList has
                            // more than one entry.
                            if (Parameters.StartDate?.Date > minDate
                                || Parameters.EndDate?.Date < maxDate
                                || Parameters.ClientId.Count < TimesheetSummary.ClientList.Count
                                || Parameters.WorkTaskId.Count < TimesheetSummary.TaskList.Count
                                || Parameters.WorkSiteId.Count < TimesheetSummary.BlockList.Count
                                || (Parameters.CrewMemberId != null && Parameters.CrewMemberId.Count() < TimesheetSummary.CrewMemberList.Count)
                                || (Parameters.CrewLeadId != null && Parameters.CrewLeadId.Count() < TimesheetSummary.LeadList.Count))
                            {
                                __builder2.OpenElement(257, "div");
                                __builder2.AddAttribute(258, "class", "col-lg-3 col-md-3 col-sm-4 mb-3");
                                __builder2.OpenElement(259, "a");
                                __builder2.AddAttribute(260, "class", "btn btn-outline-primary");
                                __builder2.AddAttribute(261, "id", "clearFilters");
                                __builder2.AddAttribute(262, "href", "");
                                // ResetFilters must run first: it puts the dates back to the pay
                                // period bounds and empties every id list, and ResetParameters
                                // fills a list with every summary key only when it finds it empty.
                                // ChangeParameters then fetches with the full selection.
                                // CrewMemberId is left alone, so the report stays on the signed-in
                                // user.
                                __builder2.AddAttribute(263, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                                {
                                    ResetFilters();
                                    ResetParameters();
                                    await ChangeParameters();
                                }));
                                __builder2.AddEventPreventDefaultAttribute(264, "onclick", true);
                                __builder2.AddMarkupContent(265, "\r\n                                Reset Data Filters\r\n                            ");
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.OpenElement(266, "div");
                                __builder2.AddAttribute(267, "class", "col-lg-4 col-md-4 col-sm-4 mb-3");
                                __builder2.OpenElement(268, "button");
                                __builder2.AddAttribute(269, "class", "btn btn-success");
                                // UpdateLists first puts back the task, worksite and lead offers
                                // for each level whose selection is all or none, then
                                // ChangeParameters refetches. ChangeParameters clears listLoaded
                                // before its requests and calls StateHasChanged when done, which
                                // drives the spinner below.
                                __builder2.AddAttribute(270, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () =>
                                {
                                    UpdateLists();
                                    ChangeParameters();
                                }));
                                __builder2.AddMarkupContent(271, "\r\n                                View Search Results\r\n");
                                if (!listLoaded)
                                {
                                    __builder2.AddMarkupContent(272, "<span class=\"spinner-grow spinner-grow-sm\" role=\"status\" aria-hidden=\"true\"></span>\r\n                                    <span class=\"sr-only\"></span>");
                                }
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                            }
                            __builder2.CloseElement();
                        }
                        __builder2.AddMarkupContent(273, "<hr>");
                    }
                    ));
                    __builder.CloseComponent();
                    // TimesheetList holds the current page for the current filters, while
                    // AllDetails is not refreshed by filter changes, so the filter panel stays
                    // visible when this branch reports no data.
                    if (TimesheetList.Count() > 0)
                    {
                        if (listLoaded)
                        {
                            __builder.OpenElement(274, "div");
                            __builder.AddAttribute(275, "class", "row mt-3 mb-3 align-items-start");
                            __builder.OpenElement(276, "div");
                            __builder.AddAttribute(277, "class", "col-lg-6");
                            __builder.OpenElement(278, "p");
                            __builder.AddContent(279, "Displaying records ");
                            // countPages is the number of the first record on the page, starting
                            // at 1 and moving by PageSize, and the last shown number is capped at
                            // CountRecords. Example: PageSize 25, countPages 26 and 40 records
                            // give 26 + 24 = 50, above 40, so the text reads 26 to 40 of 40.
                            __builder.AddContent(280, countPages);
                            __builder.AddContent(281, " to ");
                            __builder.AddContent(282, countPages + (Parameters.PageSize - 1) > TimesheetSummary.CountRecords ? TimesheetSummary.CountRecords : countPages + (Parameters.PageSize - 1));
                            __builder.AddContent(283, " of ");
                            __builder.AddContent(284, TimesheetSummary.CountRecords);
                            __builder.CloseElement();
                            __builder.CloseElement();
                            __builder.AddMarkupContent(285, "\r\n                    ");
                            __builder.OpenElement(286, "div");
                            __builder.AddAttribute(287, "class", "row");
                            __builder.OpenElement(288, "div");
                            __builder.AddAttribute(289, "class", "col-lg-8");
                            // Previous is offered only once countPages has moved past the first
                            // page: with PageSize 25, countPages 26 is above 25 but 1 is not.
                            if (countPages > Parameters.PageSize)
                            {
                                __builder.OpenElement(290, "div");
                                __builder.AddAttribute(291, "class", "col-lg-2 mb-3 d-inline-block");
                                __builder.OpenElement(292, "button");
                                __builder.AddAttribute(293, "type", "button");
                                __builder.AddAttribute(294, "class", "btn btn-outline-primary");
                                __builder.AddAttribute(295, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                                {
                                    // Steps back one page of records and refetches only the
                                    // entries; the summary, totals and pageCount stay as they are.
                                    countPages -= Parameters.PageSize;
                                    await ChangePages(countPages);
                                }));
                                __builder.AddContent(296, "Previous Page");
                                __builder.CloseElement();
                                __builder.CloseElement();
                            }
                            // Next is offered while another page's first record exists: with
                            // PageSize 25 and 40 records, 1 + 25 = 26 <= 40 shows it and 26 + 25 =
                            // 51 does not.
                            if (countPages + Parameters.PageSize <= TimesheetSummary.CountRecords)
                            {
                                __builder.OpenElement(297, "div");
                                __builder.AddAttribute(298, "class", "col-lg-2 mb-3 d-inline-block");
                                __builder.OpenElement(299, "button");
                                __builder.AddAttribute(300, "type", "button");
                                __builder.AddAttribute(301, "class", "btn btn-outline-primary");
                                __builder.AddAttribute(302, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                                {
                                    // Steps forward one page of records and lets ChangePages turn
                                    // that record number into a page number.
                                    countPages += Parameters.PageSize;
                                    await ChangePages(countPages);
                                }));
                                __builder.AddContent(303, "Next Page");
                                __builder.CloseElement();
                                __builder.CloseElement();
                            }
                            __builder.CloseElement();
                            __builder.CloseElement();
                            __builder.AddMarkupContent(304, "\r\n\r\n\r\n                    ");
                            __builder.OpenElement(305, "div");
                            __builder.AddAttribute(306, "class", "col-lg-2 col-sm-3 mb-3");
                            __builder.OpenElement(307, "button");
                            __builder.AddAttribute(308, "class", "btn btn-primary");
                            __builder.AddAttribute(309, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ExportCsv));
                            __builder.AddMarkupContent(310, "\r\n                            Export to CSV\r\n");
                            // loadingCSV is set at the start of ExportCsv and cleared at its end;
                            // the handler's first await lets this spinner render in between.
                            if (loadingCSV)
                            {
                                __builder.AddMarkupContent(311, "<span class=\"spinner-grow spinner-grow-sm\" role=\"status\" aria-hidden=\"true\"></span>\r\n                                <span class=\"sr-only\"></span>");
                            }
                            __builder.CloseElement();
                            __builder.CloseElement();
                            __builder.CloseElement();

                            __builder.OpenElement(312, "div");
                            __builder.AddAttribute(313, "class", "row");
                            __builder.OpenElement(314, "div");
                            __builder.AddAttribute(315, "class", "col");
                            __builder.OpenElement(316, "table");
                            __builder.AddAttribute(317, "class", "table");
                            __builder.OpenElement(318, "thead");
                            __builder.OpenElement(319, "tr");
                            __builder.AddMarkupContent(320, "<th scope=\"col\">Date</th>\r\n                                    ");
                            __builder.AddMarkupContent(321, "<th scope=\"col\">Client</th>\r\n                                    ");
                            __builder.AddMarkupContent(322, "<th scope=\"col\">Task</th>");
                            // The Worksite heading depends on the same count as the worksite
                            // dropdown; the totals row and body rows test it too, so all three
                            // rows keep the same columns.
                            if (countWorksites > 0)
                            {
                                __builder.AddMarkupContent(323, "<th scope=\"col\">Worksite</th>");
                            }
                            __builder.AddMarkupContent(324, "<th class=\"text-end\" scope=\"col\">Hours</th>");
                            // The Ha and Ha Price columns depend on sumHa, which is rounded to two
                            // places, so a total of 0.004 rounds to 0 and hides both.
                            if (sumHa > 0)
                            {
                                __builder.AddMarkupContent(325, "<th class=\"text-end\" scope=\"col\">Ha</th>");
                                // Ha Price is compared as currency text with zero formatted the
                                // same way, so a total that formats as zero in the current culture
                                // hides the column; with two currency decimals, 0.004 formats the
                                // same as 0.
                                if (sumHaPrice != 0.ToString("C", CultureInfo.CurrentCulture))
                                {
                                    __builder.AddMarkupContent(326, "<th class=\"text-end\" scope=\"col\">Ha Price</th>");
                                }
                            }
                            // Items uses the summed item count, and Item Price compares the
                            // formatted item price total with formatted zero, as Ha Price does.
                            if (countItems > 0)
                            {
                                __builder.AddMarkupContent(327, "<th class=\"text-end\" scope=\"col\">Items</th>");
                                if (sumItemPrice != 0.ToString("C", CultureInfo.CurrentCulture))
                                {
                                    __builder.AddMarkupContent(328, "<th class=\"text-end\" scope=\"col\">Item Price</th>");
                                }
                            }
                            if (sumVehicleDays > 0)
                            {
                                __builder.AddMarkupContent(329, "<th class=\"text-end\" scope=\"col\">Truck Days</th>");
                            }
                            if (sumKm > 0)
                            {
                                __builder.AddMarkupContent(330, "<th class=\"text-end\" scope=\"col\">Km</th>");
                            }
                            if (sumRental > 0)
                            {
                                __builder.AddMarkupContent(331, "<th class=\"text-end\" scope=\"col\">Reimbursements</th>");
                            }
                            __builder.AddMarkupContent(332, "<th scope=\"col\">Crew Lead</th>\r\n                                    ");
                            __builder.AddMarkupContent(333, "<th scope=\"col\">Notes</th>");
                            __builder.CloseElement();
                            __builder.AddMarkupContent(334, "\r\n                                ");
                            // The second header row shows the summary's counts and totals under
                            // each heading, built with the same conditions as the headings above
                            // it.
                            __builder.OpenElement(335, "tr");
                            __builder.OpenElement(336, "th");
                            __builder.AddAttribute(337, "class", "fw-lighter");
                            __builder.AddAttribute(338, "scope", "col");
                            __builder.AddContent(339, countDays);
                            __builder.CloseElement();
                            __builder.AddMarkupContent(340, "\r\n                                    ");
                            __builder.OpenElement(341, "th");
                            __builder.AddAttribute(342, "class", "fw-lighter");
                            __builder.AddAttribute(343, "scope", "col");
                            __builder.AddContent(344, countClients);
                            __builder.CloseElement();
                            __builder.AddMarkupContent(345, "\r\n                                    ");
                            __builder.OpenElement(346, "th");
                            __builder.AddAttribute(347, "class", "fw-lighter");
                            __builder.AddAttribute(348, "scope", "col");
                            __builder.AddContent(349, countTasks);
                            __builder.CloseElement();
                            if (countWorksites > 0)
                            {
                                __builder.OpenElement(350, "th");
                                __builder.AddAttribute(351, "class", "fw-lighter");
                                __builder.AddAttribute(352, "scope", "col");
                                __builder.AddContent(353, countWorksites);
                                __builder.CloseElement();
                            }
                            __builder.OpenElement(354, "th");
                            __builder.AddAttribute(355, "class", "text-end");
                            __builder.AddAttribute(356, "scope", "col");
                            __builder.AddContent(357, sumHours);
                            __builder.CloseElement();
                            if (sumHa > 0)
                            {
                                __builder.OpenElement(358, "th");
                                __builder.AddAttribute(359, "class", "text-end");
                                __builder.AddAttribute(360, "scope", "col");
                                __builder.AddContent(361, sumHa);
                                __builder.CloseElement();
                                if (sumHaPrice != 0.ToString("C", CultureInfo.CurrentCulture))
                                {
                                    __builder.OpenElement(362, "th");
                                    __builder.AddAttribute(363, "class", "text-end");
                                    __builder.AddAttribute(364, "scope", "col");
                                    __builder.AddContent(365, sumHaPrice);
                                    __builder.CloseElement();
                                }
                            }
                            if (countItems > 0)
                            {
                                __builder.OpenElement(366, "th");
                                __builder.AddAttribute(367, "class", "text-end");
                                __builder.AddAttribute(368, "scope", "col");
                                __builder.AddContent(369, countItems);
                                __builder.CloseElement();
                                if (sumItemPrice != 0.ToString("C", CultureInfo.CurrentCulture))
                                {
                                    __builder.OpenElement(370, "th");
                                    __builder.AddAttribute(371, "class", "text-end");
                                    __builder.AddAttribute(372, "scope", "col");
                                    __builder.AddContent(373, sumItemPrice);
                                    __builder.CloseElement();
                                }
                            }
                            if (sumVehicleDays > 0)
                            {
                                __builder.OpenElement(374, "th");
                                __builder.AddAttribute(375, "class", "text-end");
                                __builder.AddAttribute(376, "scope", "col");
                                __builder.AddContent(377, sumVehicleDays);
                                __builder.CloseElement();
                            }
                            if (sumKm > 0)
                            {
                                __builder.OpenElement(378, "th");
                                __builder.AddAttribute(379, "class", "text-end");
                                __builder.AddAttribute(380, "scope", "col");
                                __builder.AddContent(381, sumKm);
                                __builder.CloseElement();
                            }
                            if (sumRental > 0)
                            {
                                __builder.OpenElement(382, "th");
                                __builder.AddAttribute(383, "class", "text-end");
                                __builder.AddAttribute(384, "scope", "col");
                                // Reimbursements is formatted as currency here, while sumHaPrice
                                // and sumItemPrice arrive already formatted as strings.
                                __builder.AddContent(385, sumRental.ToString("C", CultureInfo.CurrentCulture));
                                __builder.CloseElement();
                            }
                            __builder.OpenElement(386, "th");
                            __builder.AddAttribute(387, "class", "fw-lighter");
                            __builder.AddAttribute(388, "scope", "col");
                            __builder.AddContent(389, countLeads);
                            __builder.CloseElement();
                            __builder.AddMarkupContent(390, "\r\n                                    <th></th>");
                            __builder.CloseElement();
                            __builder.CloseElement();
                            __builder.AddMarkupContent(391, "\r\n               \r\n                            ");
                            __builder.OpenElement(392, "tbody");
                            // Entries are sorted by date within the fetched page; which entries
                            // make up a page is decided by the endpoint.
                            foreach (var detail in TimesheetList.OrderBy(x => x.Detail.Date))
                            {
                                // The lead name is the first LeadList entry whose key
                                // detail.CrewLeadId contains; with no match FirstOrDefault yields
                                // a default pair whose Value is null, so the cell is empty.
                                var rowLeadName = TimesheetSummary.LeadList.Where(x => detail.CrewLeadId.Contains(x.Key)).FirstOrDefault().Value;
                                // Each optional cell is blank instead of 0 when the entry has
                                // nothing for it; DailyHa is also rounded to two places.
                                var rowDailyHa = detail.Detail.DailyHa > 0 ? Decimal.Round(detail.Detail.DailyHa, 2).ToString() : "";
                                // Truck days and km are sums over all vehicles used on the entry,
                                // so DayPart values of 1 and 2 show 3.
                                var rowVehicleDays = detail.Detail.VehicleUse.Sum(x => x.DayPart) > 0 ? detail.Detail.VehicleUse.Sum(x => x.DayPart).ToString() : "";
                                var rowKm = detail.Detail.VehicleUse.Sum(x => x.DailyKm) > 0 ? detail.Detail.VehicleUse.Sum(x => x.DailyKm).ToString() : "";
                                var rowItems = detail.Detail.TimesheetItems.Sum(x => x.ItemCount) > 0 ? detail.Detail.TimesheetItems.Sum(x => x.ItemCount).ToString() : "";
                                // A worksite missing from BlockList gives a default pair with a
                                // null Value, which the test turns into an empty string.
                                var rowBlock = TimesheetSummary.BlockList.Where(x => x.Key == detail.Detail.Worksite).FirstOrDefault().Value != null ? TimesheetSummary.BlockList.Where(x => x.Key == detail.Detail.Worksite).FirstOrDefault().Value : "";
                                // The item price is the average weighted by item count, computed
                                // only when prices and counts are nonzero so the division is never
                                // by zero. Example: 3 items at 2.00 and 1 item at 6.00 give (6 +
                                // 6) / 4 = 3.00.
                                var rowItemPrice = detail.Detail.TimesheetItems.Sum(x => x.ItemPrice) > 0 && detail.Detail.TimesheetItems.Sum(x => x.ItemCount) != 0 ? (detail.Detail.TimesheetItems.Sum(x => x.ItemPrice * x.ItemCount) / detail.Detail.TimesheetItems.Sum(x => x.ItemCount)).ToString("C", CultureInfo.CurrentCulture) : "";
                                var rowHaPrice = detail.Detail.HaPrice > 0 ? detail.Detail.HaPrice.ToString("C", CultureInfo.CurrentCulture) : "";
                                // Client and task names come from the summary's lookup
                                // dictionaries; an id not found there leaves the cell empty.
                                var rowClient = TimesheetSummary.ClientList.Where(x => x.Key == detail.Detail.Client).FirstOrDefault().Value;
                                var rowTask = TimesheetSummary.TaskList.Where(x => x.Key == detail.Detail.WorkTask).FirstOrDefault().Value;
                                // Reimbursement is the sum of the entry's rental amounts, shown as
                                // currency and blank when the sum is zero.
                                var rowRental = detail.Detail.RentalList.Sum(x => x.Amount) > 0 ? detail.Detail.RentalList.Sum(x => x.Amount).ToString("C", CultureInfo.CurrentCulture) : "";

                                __builder.OpenElement(393, "tr");
                                __builder.OpenElement(394, "td");
                                __builder.AddContent(395, detail.Detail.Date.ToShortDateString());
                                __builder.CloseElement();
                                __builder.AddMarkupContent(396, "\r\n                                        ");
                                __builder.OpenElement(397, "td");
                                __builder.AddContent(398, rowClient);
                                __builder.CloseElement();
                                __builder.AddMarkupContent(399, "\r\n                                        ");
                                __builder.OpenElement(400, "td");
                                __builder.AddContent(401, rowTask);
                                __builder.CloseElement();
                                if (countWorksites > 0)
                                {
                                    __builder.OpenElement(402, "td");
                                    __builder.AddContent(403, rowBlock);
                                    __builder.CloseElement();
                                }
                                __builder.OpenElement(404, "td");
                                __builder.AddAttribute(405, "class", "text-end");
                                __builder.AddContent(406, detail.Detail.Hours);
                                __builder.CloseElement();
                                if (sumHa > 0)
                                {
                                    __builder.OpenElement(407, "td");
                                    __builder.AddAttribute(408, "class", "text-end");
                                    __builder.AddContent(409, rowDailyHa);
                                    __builder.CloseElement();
                                    if (sumHaPrice != 0.ToString("C", CultureInfo.CurrentCulture))
                                    {
                                        __builder.OpenElement(410, "td");
                                        __builder.AddAttribute(411, "class", "text-end");
                                        __builder.AddContent(412, rowHaPrice);
                                        __builder.CloseElement();
                                    }
                                }
                                if (countItems > 0)
                                {
                                    __builder.OpenElement(413, "td");
                                    __builder.AddAttribute(414, "class", "text-end");
                                    __builder.AddContent(415, rowItems);
                                    __builder.CloseElement();
                                    if (sumItemPrice != 0.ToString("C", CultureInfo.CurrentCulture))
                                    {
                                        __builder.OpenElement(416, "td");
                                        __builder.AddAttribute(417, "class", "text-end");
                                        __builder.AddContent(418, rowItemPrice);
                                        __builder.CloseElement();
                                    }
                                }
                                if (sumVehicleDays > 0)
                                {
                                    __builder.OpenElement(419, "td");
                                    __builder.AddAttribute(420, "class", "text-end");
                                    __builder.AddContent(421, rowVehicleDays);
                                    __builder.CloseElement();
                                }
                                if (sumKm > 0)
                                {
                                    __builder.OpenElement(422, "td");
                                    __builder.AddAttribute(423, "class", "text-end");
                                    __builder.AddContent(424, rowKm);
                                    __builder.CloseElement();
                                }
                                if (sumRental > 0)
                                {
                                    __builder.OpenElement(425, "td");
                                    __builder.AddAttribute(426, "class", "text-end");
                                    __builder.AddAttribute(427, "scope", "col");
                                    __builder.AddContent(428, rowRental);
                                    __builder.CloseElement();
                                }
                                __builder.OpenElement(429, "td");
                                __builder.AddContent(430, rowLeadName);
                                __builder.CloseElement();
                                __builder.AddMarkupContent(431, "\r\n                                        ");
                                __builder.OpenElement(432, "td");
                                __builder.AddContent(433, detail.Detail.Notes);
                                __builder.CloseElement();
                                __builder.CloseElement();
                            }
                            __builder.CloseElement();
                            __builder.CloseElement();
                            __builder.CloseElement();
                            __builder.CloseElement();
                        }
                        else
                        {
                            __builder.AddMarkupContent(434, "<p>Loading data...</p>");
                        }
                    }
                    else
                    {
                        __builder.AddMarkupContent(435, "<h5>There is no data for the selected parameters.</h5>");
                    }
                }
                else
                {
                    __builder.AddMarkupContent(436, "<h5>Loading details...</h5>");
                }
            }
            else
            {
                __builder.AddMarkupContent(437, "<h5>No timesheets have been submitted for this payperiod.</h5>");
            }
        }
        #pragma warning restore 1998

    /// <summary>
    /// Awaited once in OnInitializedAsync to read the user's claims.
    /// </summary>
    [CascadingParameter]
    public Task<AuthenticationState> AuthState { get; set; }
    [Inject]
    private IJSRuntime JSRuntime { get; set; }
    [Inject]
    private NavigationManager NavManager { get; set; }
    [Inject]
    private IReportEndpoint ReportEndpoint { get; set; }
    [Inject]
    private IItemEndpoint ItemEndpoint { get; set; }
    [Inject]
    private ITimesheetEndpoint TimesheetEndpoint { get; set; }
    [Inject]
    private ICrewListEndpoint CrewListEndpoint { get; set; }
    [Inject]
    private IUserEndpoint UserEndpoint { get; set; }
    [Inject]
    private IBlockEndpoint BlockEndpoint { get; set; }
    [Inject]
    private IBlockTypeEndpoint BlockTypeEndpoint { get; set; }
    [Inject]
    private IVehicleEndpoint VehicleEndpoint { get; set; }
    [Inject]
    private IWorkTaskEndpoint WorkTaskEndpoint { get; set; }
    [Inject]
    private IClientEndpoint ClientEndpoint { get; set; }

    public TimesheetModel Timesheet = new();
    /// <summary>
    /// Parameters carries the date range, the id lists, the crew member, the page number and the
    /// page size sent with both the summary and the entry requests; the date inputs bind to it and
    /// every filter handler edits it in place. ChangePayPeriod replaces it with a new instance.
    /// </summary>
    public TimesheetDetailParameters Parameters = new();
    /// <summary>
    /// Holds the totals shown above the table, the id-to-name dictionaries for clients, tasks,
    /// worksites, leads, vehicles and items, and TimesheetSummaryDetails, the combinations
    /// UpdateFilters uses to cascade the dropdowns.
    /// </summary>
    public TimesheetSummaryModel TimesheetSummary = new();
    /// <summary>
    /// The entries of the current page, each with a Detail and crew lead ids; the table and a
    /// single-page export read it.
    /// </summary>
    private List<TimesheetDetailParameters> TimesheetList = new();
    private List<TimesheetDetailModel> TimesheetDetails = new();
    /// <summary>
    /// Details of the entries loaded when the pay period was chosen. Only ChangePayPeriod fills it,
    /// and the markup uses it to tell an empty period from an empty filter result and to find the
    /// earliest and latest days.
    /// </summary>
    private List<TimesheetDetailModel> AllDetails = new();

    /// <summary>
    /// Holds 0, all, or a period Id as text, matching the option values of the picker.
    /// </summary>
    private string selectedPayPeriodId;
    private bool isAuthenticated = false;
    /// <summary>
    /// Filled from the Name and NameIdentifier claims when the user is authenticated; userId
    /// becomes the crew member in Parameters.
    /// </summary>
    private string userName; 
    public string userId; 

    private DateTime startDateFilter;
    private DateTime endDateFilter;
    private int clientFilter;
    private int taskFilter;
    private int blockFilter;
    private string nameFilter;
    private string crewLeadFilter;
    /// <summary>
    /// The number of pages ExportCsv loops over, recomputed after each summary fetch as
    /// CountRecords divided by PageSize, rounded up, plus one.
    /// </summary>
    private int pageCount;
    /// <summary>
    /// The bounds of the chosen period, or of all periods for Show All; the date pickers use them
    /// as limits and ResetFilters puts Parameters back to them.
    /// </summary>
    private DateTime payPeriodStartDate;
    private DateTime payPeriodEndDate;
    public int detailId;

    private List<PayPeriodModel> payPeriods = new();
    /// <summary>
    /// The filter panel starts closed; only the Show and Hide link changes it.
    /// </summary>
    private bool showFilters = false;
    /// <summary>
    /// loaded guards the whole filter and table area during a period change, while listLoaded
    /// guards only the table while ChangeParameters runs.
    /// </summary>
    private bool loaded = false;
    private bool listLoaded = false;
    /// <summary>
    /// The number of the first record on the current page rather than a count of pages: 1, then 1 +
    /// PageSize, and so on.
    /// </summary>
    private int countPages = 1;

    /// <summary>
    /// Upper-cased search texts for the four dropdowns; a pay period change leaves them as they
    /// are.
    /// </summary>
    private string clientSearch = "";
    private string taskSearch = "";
    private string blockSearch = "";
    private string leadSearch = "";

    private bool DialogIsOpen = false;
    private List<BlockModel> dailyHaList = new();
    public List<CrewMemberModel> CrewList { get; set; }
    public List<UserModel> removedUsers = new();
    private bool loadingCSV = false;

    private Dictionary<int, string> filteredClients = new();
    /// <summary>
    /// The tasks, worksites and leads the dropdowns offer, rebuilt by UpdateFilters from the
    /// selected ids and widened again by UpdateLists.
    /// </summary>
    private Dictionary<int, string> filteredTasks = new();
    private Dictionary<int, string> filteredBlocks = new();
    private Dictionary<string, string> filteredLeads = new();

    /// <summary>
    /// These read straight from TimesheetSummary, so they change as soon as a new summary is
    /// assigned.
    /// </summary>
    int countDays { get => TimesheetSummary.CountDates; }
    int countClients { get => TimesheetSummary.CountClients; }
    int countTasks { get => TimesheetSummary.CountTasks; }
    int countWorksites { get => TimesheetSummary.CountBlocks; }
    int countLeads { get => TimesheetSummary.CountLeads; }
    decimal sumHours { get => TimesheetSummary.SumHours; }
    /// <summary>
    /// Rounded to two places, so the markup's sumHa &gt; 0 tests treat totals below 0.005 as zero.
    /// </summary>
    decimal sumHa { get => Decimal.Round(TimesheetSummary.SumHa, 2); }
    /// <summary>
    /// sumHaPrice and sumItemPrice are currency text in the current culture, which is why the
    /// markup compares them with zero formatted the same way.
    /// </summary>
    string sumHaPrice { get => TimesheetSummary.SumHaPrice.ToString("C", CultureInfo.CurrentCulture); }
    int countItems { get => TimesheetSummary.SumItems; }
    string sumItemPrice { get => TimesheetSummary.SumItemPrice.ToString("C", CultureInfo.CurrentCulture); }
    decimal sumVehicleDays { get => TimesheetSummary.SumTruckDays; }
    decimal sumKm { get => TimesheetSummary.SumKm; }
    decimal sumRental { get => TimesheetSummary.SumRental; }


    /// <summary>
    /// Loads the pay periods before reading the authentication state; nothing else is fetched until
    /// a period is chosen.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        payPeriods = await TimesheetEndpoint.GetAllPayPeriods();
        var authState = await AuthState;

        if (authState.User.Identity.IsAuthenticated)
        {
            isAuthenticated = true;
            // These claims are read only for an authenticated user; otherwise userId stays null
            // and ChangePayPeriod would add null as the crew member.
            userId = authState.User.FindFirst(ClaimTypes.NameIdentifier).Value;
            userName = authState.User.FindFirst(ClaimTypes.Name).Value;
        }

        // 0 matches the placeholder option of the picker.
        selectedPayPeriodId = "0";
        Parameters = new TimesheetDetailParameters();

        // TimesheetSummary is still the empty instance here, so this value is recomputed after
        // every real summary fetch.
        pageCount = (int)Decimal.Ceiling((TimesheetSummary.CountRecords / Parameters.PageSize)) + 1;
    }
    /// <summary>
    /// Order matters here: the summary must arrive before ResetParameters, which fills the id lists
    /// from its dictionaries, and ResetParameters must run before GetAllTimesheets so the entry
    /// request carries the full selection. ResetFilters runs before the new period's bounds are
    /// set, so it assigns the previous bounds, which the assignments below overwrite.
    /// </summary>
    private async Task ChangePayPeriod(ChangeEventArgs e)
    {
        // loaded false hides the filter panel and table until the new data is in place.
        loaded = false;

        Parameters = new TimesheetDetailParameters();
        countPages = 1;
        ResetFilters();
        // Emptying AllDetails before the requests keeps the no timesheets message on screen while
        // the period loads, and leaves it there when the period has no entries.
        AllDetails = new List<TimesheetDetailModel>();

        // The pay period bounds are set here and then copied into Parameters.
        selectedPayPeriodId = e.Value.ToString();

        // For the placeholder value nothing is fetched, yet both flags at the end still turn true,
        // leaving AllDetails empty.
        if (e.Value.ToString() != "0")
        {
            if (e.Value.ToString() == "all")
            {
                // Show All spans from the earliest start to the latest end over all periods.
                payPeriodStartDate = payPeriods.Select(x => x.StartDate).Min();
                payPeriodEndDate = payPeriods.Select(x => x.EndDate).Max();
            }
            else
            {
                // The period is found by parsing the option value back to its Id.
                payPeriodStartDate = payPeriods.Where(x => x.Id == Int32.Parse(selectedPayPeriodId)).FirstOrDefault().StartDate;
                payPeriodEndDate = payPeriods.Where(x => x.Id == Int32.Parse(selectedPayPeriodId)).FirstOrDefault().EndDate;
            }

            Parameters.StartDate = payPeriodStartDate;
            Parameters.EndDate = payPeriodEndDate;
            // Restricts the report to the signed-in user when no crew member is set yet, and adds
            // true to GetPersonalVehicle when that list is empty; both are sent with the summary
            // and entry requests below.
            if (Parameters.CrewMemberId.Count() == 0)
            {
                Parameters.CrewMemberId.Add(userId);
            }
            if (Parameters.GetPersonalVehicle.Count() == 0)
            {
                Parameters.GetPersonalVehicle.Add(true);
            }

            TimesheetSummary = await TimesheetEndpoint.GetEmployeeTimesheetSummary(Parameters);
            ResetParameters();
            TimesheetList = await TimesheetEndpoint.GetAllTimesheets(Parameters);

            // AllDetails gets the Detail of every entry this request returned; later filter
            // changes don't touch it.
            foreach (var Timesheet in TimesheetList)
            {
                AllDetails.Add(Timesheet.Detail);
            }

            // With integer operands this is the quotient plus one: 40 records at PageSize 25 give
            // 40 / 25 = 1, then 1 + 1 = 2.
            pageCount = (int)Decimal.Ceiling((TimesheetSummary.CountRecords / Parameters.PageSize)) + 1;
        }
        loaded = true;
        listLoaded = true;
    }

    /// <summary>
    /// Turns a first-record number into a page number. PageSize is used in integer arithmetic with
    /// countPages, so i / PageSize truncates: with PageSize 25, i = 26 gives 26 / 25 = 1, plus 1 is
    /// page 2, and i = 1 gives page 1. Only the entries are refetched; the summary and pageCount
    /// stay.
    /// </summary>
    private async Task ChangePages(int i)
    {
        Parameters.PageNumber = (int)Decimal.Ceiling(i / Parameters.PageSize) + 1;
        Console.WriteLine(Parameters.PageNumber);

        TimesheetList = await TimesheetEndpoint.GetAllTimesheets(Parameters);

    }

    /// <summary>
    /// Restarts paging at the first record and page 1, then refetches the summary, so totals, name
    /// lists and counts follow the filters, and the first page of entries. AllDetails is not
    /// updated. StateHasChanged makes the result render even for a caller that does not await this
    /// task, as the View Search Results handler does.
    /// </summary>
    private async Task ChangeParameters()
    {
        countPages = 1;

        Parameters.PageNumber = 1;
        // listLoaded false shows the spinner and the loading text while both requests run.
        listLoaded = false;

        TimesheetSummary = await TimesheetEndpoint.GetEmployeeTimesheetSummary(Parameters);
        TimesheetList = await TimesheetEndpoint.GetAllTimesheets(Parameters);

        listLoaded = true;
        pageCount = (int)Decimal.Ceiling((TimesheetSummary.CountRecords / Parameters.PageSize)) + 1;

        this.StateHasChanged();
    }

    /// <summary>
    /// For each of clients, tasks, worksites and leads: an empty id list is filled with every key
    /// from the summary and the dictionary gets each entry, while a non-empty list keeps its ids
    /// and the dictionary is rebuilt from them. Both callers run ResetFilters first, which empties
    /// the lists and dictionaries, so the Add calls in the fill branches meet no existing keys.
    /// </summary>
    private void ResetParameters()
    {
        if (Parameters.ClientId.Count() == 0)
        {
            foreach (var c in TimesheetSummary.ClientList)
            {
                Parameters.ClientId.Add(c.Key);
                filteredClients.Add(c.Key, c.Value);
            }
        }
        else
        {
            filteredClients = new Dictionary<int, string>();
            foreach (var clientId in Parameters.ClientId)
            {
                // Looks up the name for each kept id; FirstOrDefault on the dictionary returns a
                // default pair when the id is no longer in ClientList.
                var c = TimesheetSummary.ClientList.Where(x => x.Key == clientId).FirstOrDefault();
                filteredClients.Add(c.Key, c.Value);
            }
        }

        if (Parameters.WorkTaskId.Count() == 0)
        {
            foreach (var w in TimesheetSummary.TaskList)
            {
                Parameters.WorkTaskId.Add(w.Key);
                filteredTasks.Add(w.Key, w.Value);
            }
        }
        else
        {
            filteredTasks = new Dictionary<int, string>();
            foreach (var taskId in Parameters.WorkTaskId)
            {
                var t = TimesheetSummary.TaskList.Where(x => x.Key == taskId).FirstOrDefault();
                filteredTasks.Add(t.Key, t.Value);
            }
        }

        if (Parameters.WorkSiteId.Count() == 0)
        {
            foreach (var b in TimesheetSummary.BlockList)
            {
                Parameters.WorkSiteId.Add(b.Key);
                filteredBlocks.Add(b.Key, b.Value);
            }
        }
        else
        {
            filteredBlocks = new Dictionary<int, string>();
            foreach (var blockId in Parameters.WorkSiteId)
            {
                var b = TimesheetSummary.BlockList.Where(x => x.Key == blockId).FirstOrDefault();
                // A worksite id missing from BlockList yields a default pair with key 0, and a
                // real key of 0 is skipped too, so neither reaches filteredBlocks.
                if (b.Key > 0)
                {
                    filteredBlocks.Add(b.Key, b.Value);
                }
            }
        }

        if (Parameters.CrewLeadId.Count() == 0)
        {
            foreach (var c in TimesheetSummary.LeadList)
            {
                Parameters.CrewLeadId.Add(c.Key);
                filteredLeads.Add(c.Key, c.Value);
            }
        }
        else
        {
            filteredLeads = new Dictionary<string, string>();
            foreach (var leadId in Parameters.CrewLeadId)
            {
                var c = TimesheetSummary.LeadList.Where(x => x.Key == leadId).FirstOrDefault();
                filteredLeads.Add(c.Key, c.Value);
            }
        }

        // The closing call passes False and ids that every branch skips, including -1 for
        // worksite, so UpdateFilters only recomputes the task, worksite and lead offers, replacing
        // the dictionaries just built for those three.
        ChangeEventArgs checkedValue = new();
        checkedValue.Value = "False";

        UpdateFilters(null, null, 0, 0, -1, null, null, checkedValue);
    }

    /// <summary>
    /// Applies one checkbox change and then recomputes the cascaded offers. A positive client or
    /// task id, a worksite id of 0 or more, or a non-null lead id is added to its list when the
    /// check text is True and removed otherwise; callers pass 0, -1 or null for the kinds they
    /// don't mean.
    /// </summary>
    private void UpdateFilters(DateTime? startDate, DateTime? endDate, int clientId, int worktaskid, int worksiteid, string crewmemberId, string crewleadid, ChangeEventArgs checkedValue)
    {
        // Callers pass either a checkbox event, whose value is read as True or False text, or the
        // False-valued args built in ResetParameters.
        var check = checkedValue.Value.ToString();

        // A null date argument keeps the value Parameters already holds.
        Parameters.StartDate = (startDate == null) ? Parameters.StartDate : startDate;
        Parameters.EndDate = (endDate == null) ? Parameters.EndDate : endDate;

        if (clientId > 0)
        {

            if (check == "True")
            {
                if (!Parameters.ClientId.Contains(clientId))
                {
                    Parameters.ClientId.Add(clientId);
                }
            }
            else
            {
                // A client is removed only while more than one is selected, so single unticks
                // never leave ClientId empty; Select all can still clear it.
                if (Parameters.ClientId.Count() > 1 && Parameters.ClientId.Contains(clientId))
                {
                    Parameters.ClientId.Remove(clientId);
                }
            }
        }
        if (worktaskid > 0)
        {
            if (check == "True")
            {
                if (!Parameters.WorkTaskId.Contains(worktaskid))
                {
                    Parameters.WorkTaskId.Add(worktaskid);
                }
            }
            else
            {
                // Tasks, worksites and leads have no such floor and can be emptied one by one.
                if (Parameters.WorkTaskId.Contains(worktaskid))
                {
                    Parameters.WorkTaskId.Remove(worktaskid);
                }
            }
        }

        // The >= 0 test lets worksite id 0 through, so -1 is the value callers use to skip this
        // branch.
        if (worksiteid >= 0)
        {
            if (check == "True")
            {
                if (!Parameters.WorkSiteId.Contains(worksiteid))
                {
                    Parameters.WorkSiteId.Add(worksiteid);
                }
            }
            else
            {
                if (Parameters.WorkSiteId.Contains(worksiteid))
                {

                    Parameters.WorkSiteId.Remove(worksiteid);
                }
            }
        }

        // Lead ids are strings, so null is the value that skips this branch.
        if (crewleadid != null)
        {
            if (check == "True")
            {
                if (!Parameters.CrewLeadId.Contains(crewleadid))
                {
                    Parameters.CrewLeadId.Add(crewleadid);
                }
            }
            else
            {
                if (Parameters.CrewLeadId.Contains(crewleadid))
                {
                    Parameters.CrewLeadId.Remove(crewleadid);
                }
            }
        }

        // The cascade goes one level at a time: tasks offered are those in detail rows with a
        // selected client. Example: rows (client 1, task 7, site 5, lead A) and (client 2, task 8,
        // site 6, lead B) with ClientId [1] offer task 7 only. Only the offers narrow, so
        // WorkTaskId may still hold 8.
        filteredTasks = new();
        var tasks = TimesheetSummary.TimesheetSummaryDetails.Where<TimesheetSummaryDetails>(y => Parameters.ClientId.Contains(y.clientId)).Select(z => z.worktaskId).Distinct();
        TimesheetSummary.TaskList.Where(x => tasks.Contains(x.Key)).ToList().ForEach(x => filteredTasks.Add(x.Key, x.Value));

        // Worksites offered need a row with both a selected client and a selected task; in the
        // example above, site 5 appears only while WorkTaskId contains 7.
        filteredBlocks = new();
        var blocks = TimesheetSummary.TimesheetSummaryDetails.Where<TimesheetSummaryDetails>(y => Parameters.ClientId.Contains(y.clientId)
            && Parameters.WorkTaskId.Contains(y.worktaskId)).Select(z => z.worksiteId).Distinct();
        TimesheetSummary.BlockList.Where(x => blocks.Contains(x.Key)).ToList().ForEach(x => filteredBlocks.Add(x.Key, x.Value));

        // Leads offered need a row matching a selected client, task and worksite; in the example
        // above, lead A needs 1 in ClientId, 7 in WorkTaskId and 5 in WorkSiteId.
        filteredLeads = new();
        var lead = TimesheetSummary.TimesheetSummaryDetails.Where<TimesheetSummaryDetails>(y => Parameters.ClientId.Contains(y.clientId)
            && Parameters.WorkTaskId.Contains(y.worktaskId) && Parameters.WorkSiteId.Contains(y.worksiteId)).Select(z => z.crewleadId).Distinct();
        TimesheetSummary.LeadList.Where(x => lead.Contains(x.Key)).ToList().ForEach(x => filteredLeads.Add(x.Key, x.Value));
    }

    /// <summary>
    /// Widens the offers back out level by level: when clients are all or none selected, every task
    /// is offered again; when tasks are too, every worksite; and when worksites are too, every
    /// lead. Contains here checks the whole key and value pair, and only pairs not yet present are
    /// added.
    /// </summary>
    private void UpdateLists()
    {
        if (selectAllClients)
        {
            foreach (var task in TimesheetSummary.TaskList)
            {
                if (!filteredTasks.Contains(task))
                {
                    filteredTasks.Add(task.Key, task.Value);
                }
            }
            if (selectAllTasks)
            {
                foreach (var block in TimesheetSummary.BlockList)
                {
                    if (!filteredBlocks.Contains(block))
                    {
                        filteredBlocks.Add(block.Key, block.Value);
                    }
                }
                if (selectAllBlocks)
                {
                    foreach (var lead in TimesheetSummary.LeadList)
                    {
                        if (!filteredLeads.Contains(lead))
                        {
                            filteredLeads.Add(lead.Key, lead.Value);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Puts the dates back to the pay period bounds and empties the four id lists and their
    /// dictionaries. The lists stay empty until ResetParameters refills them, which the reset
    /// button and a period choice other than the placeholder do next. CrewMemberId,
    /// GetPersonalVehicle and the page number are left as they are.
    /// </summary>
    private void ResetFilters()
    {
        Parameters.StartDate = payPeriodStartDate;
        Parameters.EndDate = payPeriodEndDate;
        Parameters.ClientId = new();
        filteredClients = new();
        Parameters.WorkTaskId = new();
        filteredTasks = new();
        Parameters.WorkSiteId = new();
        filteredBlocks = new();
        Parameters.CrewLeadId = new();
        filteredLeads = new();
    }

    /// <summary>
    /// Each is true when its id list holds every key of the summary list or holds none. Example: 4
    /// clients and 2 ids in ClientId give false; 0 or 4 ids give true.
    /// </summary>
    private bool selectAllClients { get => (Parameters.ClientId.Count() != TimesheetSummary.ClientList.Count && Parameters.ClientId.Count() != 0) ? false : true; }
    private bool selectAllTasks { get => (Parameters.WorkTaskId.Count() != TimesheetSummary.TaskList.Count && Parameters.WorkTaskId.Count() != 0) ? false : true; }
    private bool selectAllBlocks { get => (Parameters.WorkSiteId.Count() != TimesheetSummary.BlockList.Count && Parameters.WorkSiteId.Count() != 0) ? false : true; }
    private bool selectAllLeads { get => (Parameters.CrewLeadId.Count() != TimesheetSummary.LeadList.Count && Parameters.CrewLeadId.Count() != 0) ? false : true; }

    /// <summary>
    /// Collects every matching entry, turns each into one or more CSV rows, writes them to a file
    /// through CsvHelper and passes the file's text to the browser.
    /// </summary>
    public async Task ExportCsv()
    {
        loadingCSV = true;

        List<CsvExportModel> csvExport = new();
        List<TimesheetDetailParameters> allTimesheetLists = new();

        // With more than one page, pages 1 through pageCount are fetched again with the current
        // Parameters; the loop leaves Parameters.PageNumber at the last page requested until the
        // next ChangePages or ChangeParameters call sets it. With one page the entries already on
        // screen are used.
        if (pageCount > 1)
        {
            for (int i = 1; i < pageCount + 1; i++)
            {
                Parameters.PageNumber = i;
                List<TimesheetDetailParameters> page = await TimesheetEndpoint.GetAllTimesheets(Parameters);
                // Each page is sorted by date before it is appended, so rows are in date order
                // within each page.
                allTimesheetLists.AddRange(page.OrderBy(x => x.Detail.Date));
            }
        }
        else
        {
            allTimesheetLists.AddRange(TimesheetList.OrderBy(x => x.Detail.Date));
        }

        foreach (var detail in allTimesheetLists)
        {
            // These per-entry values match the table cells but as numbers, with 0 for missing
            // amounts, so the divisions below work on them.
            var crewLeadName = TimesheetSummary.LeadList.Where(x => detail.CrewLeadId.Contains(x.Key)).FirstOrDefault().Value;
            var dailyHa = detail.Detail.DailyHa > 0 ? detail.Detail.DailyHa : 0;
            var dayPart = detail.Detail.VehicleUse.Sum(x => x.DayPart) > 0 ? detail.Detail.VehicleUse.Sum(x => x.DayPart) : 0;
            var dailyKm = detail.Detail.VehicleUse.Sum(x => x.DailyKm) > 0 ? detail.Detail.VehicleUse.Sum(x => x.DailyKm) : 0;
            int sumItems = detail.Detail.TimesheetItems.Sum(x => x.ItemCount) > 0 ? detail.Detail.TimesheetItems.Sum(x => x.ItemCount) : 0;
            decimal sumRental = detail.Detail.RentalList.Sum(x => x.Amount) > 0 ? detail.Detail.RentalList.Sum(x => x.Amount) : 0;
            var block = TimesheetSummary.BlockList.Where(x => x.Key == detail.Detail.Worksite).FirstOrDefault().Value != null ? TimesheetSummary.BlockList.Where(x => x.Key == detail.Detail.Worksite).FirstOrDefault().Value : "";
            // The same count-weighted average item price as in the table, left as a number: 3
            // items at 2.00 and 1 at 6.00 give 3.00.
            var avgItemPrice = detail.Detail.TimesheetItems.Sum(x => x.ItemPrice) > 0 && detail.Detail.TimesheetItems.Sum(x => x.ItemCount) != 0 ? detail.Detail.TimesheetItems.Sum(x => x.ItemPrice * x.ItemCount) / detail.Detail.TimesheetItems.Sum(x => x.ItemCount) : 0;
            var haPrice = detail.Detail.HaPrice > 0 ? detail.Detail.HaPrice : 0;
            var clientName = TimesheetSummary.ClientList.Where(x => x.Key == detail.Detail.Client).FirstOrDefault().Value;
            var taskName = TimesheetSummary.TaskList.Where(x => x.Key == detail.Detail.WorkTask).FirstOrDefault().Value;

            if (detail.Detail.VehicleUse != null && detail.Detail.VehicleUse.Count() > 0)
            {
                var countVehicles = detail.Detail.VehicleUse.Count();
                foreach (var vehicle in detail.Detail.VehicleUse)
                {
                    var vehicleDescription = TimesheetSummary.VehicleList.Where(x => x.Key == vehicle.VehicleId).FirstOrDefault().Value;
                    if (detail.Detail.TimesheetItems != null && detail.Detail.TimesheetItems.Count() > 0)
                    {
                        var countItems = detail.Detail.TimesheetItems.Count();
                        foreach (var item in detail.Detail.TimesheetItems)
                        {
                            var itemDescription = TimesheetSummary.ItemList.Where(x => x.Key == item.ItemId).FirstOrDefault().Value;

                            // ItemCount is an int divided across vehicles, with the remainder
                            // added to the row for the vehicle that equals the first in
                            // VehicleUse, so the rows add up to the item's count. Example: a count
                            // of 5 over 2 vehicles gives 5 / 2 = 2, plus 5 % 2 = 1 for the first
                            // vehicle, so 3 and 2.
                            var record = new CsvExportModel()
                            {
                                Date = detail.Detail.Date.ToShortDateString(),
                                CrewLead = crewLeadName,
                                Client = clientName,
                                Worksite = block,
                                Task = taskName,
                                DailyHa = dailyHa / countItems / countVehicles,
                                HaPrice = haPrice,
                                DailyHours = item.ItemHours / countVehicles,
                                ItemDescription = itemDescription,
                                ItemCount = item.ItemCount / countVehicles + (Equals(vehicle, detail.Detail.VehicleUse.First()) ? item.ItemCount % countVehicles : 0),
                                ItemHourRate = item.ItemHourRate,
                                ItemPrice = item.ItemPrice,
                                VehicleUnit = vehicleDescription,
                                VehicleDays = vehicle.DayPart / countItems,
                                DayRate = vehicle.DayRate,
                                VehicleKm = vehicle.DailyKm / countItems,
                                KmRate = vehicle.KmRate,
                                Reimbursement = detail.Detail.RentalList.Sum(x => x.Amount) / countItems / countVehicles,
                                Notes = detail.Detail.Notes
                            };
                            csvExport.Add(record);
                        }
                    }
                    else
                    {
                        // With vehicles but no items, each vehicle gets one row; ha, hours and
                        // reimbursement are split evenly across vehicles while the vehicle's own
                        // days and km stay whole.
                        var record = new CsvExportModel()
                        {
                            Date = detail.Detail.Date.ToShortDateString(),
                            CrewLead = crewLeadName,
                            Client = clientName,
                            Worksite = block,
                            Task = taskName,
                            DailyHa = dailyHa / countVehicles,
                            HaPrice = haPrice,
                            DailyHours = detail.Detail.Hours / countVehicles,
                            VehicleUnit = vehicleDescription,
                            VehicleDays = vehicle.DayPart,
                            DayRate = vehicle.DayRate,
                            VehicleKm = vehicle.DailyKm,
                            KmRate = vehicle.KmRate,
                            Reimbursement = detail.Detail.RentalList.Sum(x => x.Amount) / countVehicles,
                            Notes = detail.Detail.Notes
                        };
                        csvExport.Add(record);
                    }
                }
            }
            else
            {
                // With items but no vehicles, each item gets one row with its own hours and count,
                // and ha and reimbursement are split evenly across items.
                if (detail.Detail.TimesheetItems != null && detail.Detail.TimesheetItems.Count() > 0)
                {
                    var countItems = detail.Detail.TimesheetItems.Count();
                    foreach (var item in detail.Detail.TimesheetItems)
                    {
                        var itemDescription = TimesheetSummary.ItemList.Where(x => x.Key == item.ItemId).FirstOrDefault().Value;

                        var record = new CsvExportModel()
                        {
                            Date = detail.Detail.Date.ToShortDateString(),
                            CrewLead = crewLeadName,
                            Client = clientName,
                            Worksite = block,
                            Task = taskName,
                            DailyHa = dailyHa / countItems,
                            HaPrice = haPrice,
                            DailyHours = item.ItemHours,
                            ItemDescription = itemDescription,
                            ItemCount = item.ItemCount,
                            ItemHourRate = item.ItemHourRate,
                            ItemPrice = item.ItemPrice,
                            Reimbursement = detail.Detail.RentalList.Sum(x => x.Amount) / countItems,
                            Notes = detail.Detail.Notes
                        };
                        csvExport.Add(record);
                    }
                }
                else
                {
                    // With neither vehicles nor items, the entry becomes a single row carrying its
                    // whole values.
                    var record = new CsvExportModel()
                    {
                        Date = detail.Detail.Date.ToShortDateString(),
                        CrewLead = crewLeadName,
                        Client = clientName,
                        Worksite = block,
                        Task = taskName,
                        DailyHa = dailyHa,
                        HaPrice = haPrice,
                        DailyHours = detail.Detail.Hours,
                        Reimbursement = detail.Detail.RentalList.Sum(x => x.Amount),
                        Notes = detail.Detail.Notes
                    };
                    csvExport.Add(record);
                }
            }
        }

        // write to csv file
        string fileName = $"Timesheet_Data_{Parameters.StartDate?.ToShortDateString().Replace("/", "-")}_{Parameters.EndDate?.ToShortDateString().Replace("/", "-")}.csv";
        // ToShortDateString can produce slashes depending on culture, and a slash would be read as
        // a directory separator in the file name above, so each becomes a dash.
        FileStream? stream = null;
        try
        {
            // The file is created with a relative path, so it lands in the process's working
            // directory, and FileMode.Create overwrites an earlier export of the same date range.
            stream = new FileStream(fileName, FileMode.Create);
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            using (var csv = new CsvWriter(writer, CultureInfo.InvariantCulture, false))
            {
                // EmployeeCsvExportMap decides the CSV columns and their order, and the invariant
                // culture keeps numbers in the same format whatever the user's culture.
                csv.Context.RegisterClassMap<EmployeeCsvExportMap>();
                csv.WriteRecords(csvExport);
            }
        }
        finally
        {
            // The using blocks dispose the writer, which closes the stream; disposing it again
            // here is allowed for streams and covers a failure before the writer exists.
            if (stream != null)
            {
                stream.Dispose();
            }
        }

        // The file is read back whole, printed to the console, and its text goes with the file
        // name to the browser-side FileSaveAs function through JS interop.
        string readText = System.IO.File.ReadAllText(fileName);
        Console.WriteLine(readText);
        await JSRuntime.InvokeAsync<object>(
               "FileSaveAs",
               fileName, readText);

        // Clearing the flag removes the export spinner on the render that follows the handler.
        loadingCSV = false;
    }

    }
}
#pragma warning restore 1591
