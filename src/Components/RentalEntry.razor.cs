/*
 * Renders an editable list of rental and reimbursement line items for a timesheet task, and writes
 * every edit straight into the parent-supplied rentalList. On initialization it loads work items
 * through WorkItemEndpoint.GetRental and flags each as a rental when its project name contains
 * "RENTAL". Each row lets the user pick a category, then a type. Rentals then take units and a
 * unit amount, while reimbursements take an amount, a receipt upload and a description. A row's
 * crew comes from dailyCrewList. Change handlers reset a row's values and clear its crewUpdated
 * and priceUpdated flags, and the next render fills in the default crew and price for any row
 * whose flag is still false. MessageService.ErrorMessage is cleared at the start of most handlers
 * and set on validation failures, and handlers ask ComponentRefresh for a refresh after editing
 * rows.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using JalvoDor.Services;

namespace JalvoDor.Components;

/// <summary>
/// The component reads rentalList.Count during rendering and initialization without a null check,
/// so the caller must supply a non-null rentalList. For reimbursement defaults, the caller must
/// also supply a dailyCrewList with at least one entry.
/// </summary>
[Route("/rentalentry")]
public class RentalEntry : ComponentBase
{
    private bool isLoading;

    /// <summary>
    /// Rendering also changes row state. While a row's crewUpdated flag is false it gets a default
    /// crew, and while its priceUpdated flag is false it gets the catalog price. Every
    /// reimbursement row gets Units = 1. The sequence numbers are fixed per source position and
    /// repeat on each loop pass, which is how Blazor's diff matches elements between renders.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The label computed here is the text of the add button at the bottom. When billingUnit is
        // 2 it reads "Add Reimbursement"; any other value gives the combined wording.
        if (rentalList.Count == 0)
        {
            label = billingUnit == 2 ? "Add Reimbursement" : "Add Rental / Reimbursement";
        }
        else
        {
            label = billingUnit == 2 ? "Add Reimbursement" : "Add Rental / Reimbursement";
            // Each row is paired with its position. The event lambdas below capture rental.Index
            // and look the row up in rentalList again when the event fires, rather than holding
            // the row object.
            foreach (var rental in (rentalList?.Select((e, i) => new { rental = e, Index = i })))
            {
                // itemList stays null until OnInitializedAsync has loaded the work items, and rows
                // are not drawn before then.
                if (itemList is not null)
                {
                    var myItem = rentalList[rental.Index];
                    List<ItemModel> items = new();
                    {
                        __builder.OpenElement(0, "div");
                        __builder.AddAttribute(1, "class", "row ");
                        __builder.OpenElement(2, "div");
                        __builder.AddAttribute(3, "class", "col-lg-3 mb-3");
                        __builder.AddMarkupContent(4, "<label>Select Category:</label>\r\n                        ");
                        __builder.OpenElement(5, "select");
                        __builder.AddAttribute(6, "class", "form-select");
                        // Ids append rentalList.Count rather than the row index. With 3 rows, for
                        // example, every row's category select gets the id category3.
                        __builder.AddAttribute(7, "id", $"category{rentalList.Count}");
                        // Choosing a category parses the option value into WorkItemId and then
                        // calls ChangeProject. That clears the row's type, units, amount and both
                        // flags, so the next render starts the row over with defaults.
                        __builder.AddAttribute(
                    8,
                    "oninput",
                    EventCallback.Factory.Create<ChangeEventArgs>(
                        this,
                        e =>
                        {
                            rentalList[rental.Index].WorkItemId = int.Parse(e.Value.ToString());
                            ChangeProject(e, rental.Index);
                        }
                    )
                );
                        // Together, this value attribute, the onchange binder and
                        // SetUpdatesAttributeName form a two-way binding on WorkItemId alongside
                        // the oninput handler above. Both handlers write the same property.
                        __builder.AddAttribute(
                            9,
                            "value",
                            BindConverter.FormatValue(rentalList[rental.Index].WorkItemId)
                        );
                        __builder.AddAttribute(
                            10,
                            "onchange",
                            EventCallback.Factory.CreateBinder(
                                this,
                                __value => rentalList[rental.Index].WorkItemId = __value,
                                rentalList[rental.Index].WorkItemId
                            )
                        );
                        __builder.SetUpdatesAttributeName("value");
                        // The placeholder option has value 0, and WorkItemId 0 is treated as "no
                        // category": the rest of the row is skipped until a real category is
                        // chosen.
                        __builder.OpenElement(11, "option");
                        __builder.AddAttribute(12, "value", "0");
                        __builder.AddContent(13, "Select Category");
                        __builder.CloseElement();
                        // The options come from itemList, so with billingUnit 2 only reimbursement
                        // projects are offered.
                        foreach (var item in itemList)
                        {
                            __builder.OpenElement(14, "option");
                            __builder.AddAttribute(15, "value", item.Id);
                            __builder.AddContent(16, item.Project);
                            __builder.CloseElement();
                        }

                        __builder.CloseElement();
                        __builder.CloseElement();
                        // The type select, amounts, receipt and crew sections appear only after a
                        // category has been chosen.
                        if (myItem.WorkItemId != 0)
                        {
                            var selectedProject = itemList
                                .Where(x => x.Id == myItem.WorkItemId)
                                .FirstOrDefault();
                            // The default crew is rebuilt on every render until crewUpdated turns
                            // true, which the crew checkbox handler does. A rental row takes every
                            // daily crew member, and a reimbursement row takes only
                            // dailyCrewList[0].
                            if (!rentalList[rental.Index].crewUpdated)
                            {
                                List<CrewMemberModel> defaultCrew = new();
                                if (selectedProject.IsRental)
                                {
                                    defaultCrew.AddRange(dailyCrewList);
                                }
                                else
                                {
                                    defaultCrew.Add(dailyCrewList[0]);
                                }

                                // The row receives a new list each time, so the default crew never
                                // shares its list with dailyCrewList.
                                rentalList[rental.Index].CrewMembers = defaultCrew;
                            }

                            __builder.OpenElement(17, "div");
                            __builder.AddAttribute(18, "class", "col-lg-3 mb-3");
                            __builder.AddMarkupContent(19, "<label>Select Type:</label>\r\n                            ");
                            __builder.OpenElement(20, "select");
                            __builder.AddAttribute(21, "class", "form-select");
                            __builder.AddAttribute(22, "id", $"rental{rentalList.Count}");
                            // Choosing a type stores the parsed ItemId. ChangeItem sets the price,
                            // units and amount, and its return value, the item's price or 0, is
                            // written to UnitAmount again.
                            __builder.AddAttribute(
                        23,
                        "oninput",
                        EventCallback.Factory.Create<ChangeEventArgs>(
                            this,
                            e =>
                            {
                                rentalList[rental.Index].ItemId = int.Parse(e.Value.ToString());
                                rentalList[rental.Index].UnitAmount = ChangeItem(
                                    e,
                                    rental.Index
                                );
                            }
                        )
                    );
                            __builder.AddAttribute(
                                24,
                                "value",
                                BindConverter.FormatValue(rentalList[rental.Index].ItemId)
                            );
                            __builder.AddAttribute(
                                25,
                                "onchange",
                                EventCallback.Factory.CreateBinder(
                                    this,
                                    __value => rentalList[rental.Index].ItemId = __value,
                                    rentalList[rental.Index].ItemId
                                )
                            );
                            __builder.SetUpdatesAttributeName("value");
                            __builder.OpenElement(26, "option");
                            __builder.AddAttribute(27, "value", "0");
                            __builder.AddContent(28, "Select Type");
                            __builder.CloseElement();
                            // Only the selected project's non-archived assigned items are listed.
                            // Each is shown as "RequestKey (Species)" with its Id as the option
                            // value.
                            foreach (
                                var item in selectedProject
                                    ?.AssignedItems.Where(x => x.Archived == false)
                                    .ToList()
                            )
                            {
                                __builder.OpenElement(29, "option");
                                __builder.AddAttribute(30, "value", item.Id);
                                __builder.AddContent(31, item.RequestKey);
                                __builder.AddContent(32, " (");
                                __builder.AddContent(33, item.Species);
                                __builder.AddContent(34, ")");
                                __builder.CloseElement();
                            }

                            __builder.CloseElement();
                            __builder.CloseElement();
                            // The amount fields appear only once a type is chosen, since ItemId 0
                            // means nothing selected.
                            if (myItem.ItemId != 0)
                            {
                                var rentalInfo = selectedProject.IsRental
                                    ? "Rental"
                                    : "Reimbursement";
                                var unitINfo = selectedProject.IsRental
                                    ? "Unit Amount:"
                                    : "Amount:";
                                // The catalog price overwrites UnitAmount on each render until the
                                // user focuses the amount input, which sets priceUpdated. For
                                // example, if the price is 25 and the user focuses the input and
                                // types 30, then 30 stays on later renders.
                                if (!rentalList[rental.Index].priceUpdated)
                                {
                                    rentalList[rental.Index].UnitAmount = selectedProject
                                        .AssignedItems.Where(x => x.Id == myItem.ItemId)
                                        .FirstOrDefault().Price;
                                }

                                #region put units between rental type and amount

                                // Only rentals get a units input. A reimbursement row is pinned to
                                // Units = 1 on every render, so its Amount equals its unit amount.
                                if (selectedProject.IsRental)
                                {
                                    // The units label takes its Species from the first assigned
                                    // item whose WorkItemId equals the row's WorkItemId. The
                                    // lookup goes by category, not by the chosen ItemId.
                                    var item = selectedProject.AssignedItems
                                        .Where(x => x.WorkItemId == myItem.WorkItemId)
                                        .FirstOrDefault();
                                    __builder.OpenElement(35, "div");
                                    __builder.AddAttribute(36, "class", "col-lg-2 mb-3");
                                    {
                                        __builder.OpenElement(37, "label");
                                        __builder.AddAttribute(38, "for", $"units{rentalList.Count}");
                                        __builder.AddContent(39, item.Species);
                                        __builder.AddContent(40, ":");
                                        __builder.CloseElement();
                                        __builder.AddMarkupContent(
                                    41,
                                    "\r\n                                    "
                                );
                                        __builder.OpenElement(42, "input");
                                        __builder.AddAttribute(43, "type", "number");
                                        __builder.AddAttribute(44, "class", "form-control");
                                        __builder.AddAttribute(
                                    45,
                                    "id",
                                    $"units{rentalList.Count}"
                                );
                                        // Each keystroke keeps the raw text in UnitsString and
                                        // parses it into Units, using 0 when parsing fails. It
                                        // then recomputes Amount, so typing 2.5 with a UnitAmount
                                        // of 40 gives an Amount of 100.
                                        __builder.AddAttribute(
                                    46,
                                    "oninput",
                                    EventCallback.Factory.Create<ChangeEventArgs>(
                                        this,
                                        e =>
                                        {
                                            rentalList[rental.Index].UnitsString =
                                                e.Value.ToString();
                                            decimal num;
                                            rentalList[rental.Index].Units = decimal.TryParse(
                                                    e.Value.ToString(),
                                                    out num
                                                )
                                                ? num
                                                : 0;
                                            rentalList[rental.Index].Amount =
                                                rentalList[rental.Index].Units
                                                * rentalList[rental.Index].UnitAmount;
                                            ComponentRefresh.CallRequestRefresh();
                                        }
                                    )
                                );
                                        // The input shows UnitsString rather than Units, so
                                        // partial text such as "2." is echoed back as typed
                                        // instead of being reformatted from the decimal.
                                        __builder.AddAttribute(
                                    47,
                                    "value",
                                    BindConverter.FormatValue(
                                        rentalList[rental.Index].UnitsString,
                                        System.Globalization.CultureInfo.InvariantCulture
                                    )
                                );
                                        __builder.AddAttribute(
                                    48,
                                    "onchange",
                                    EventCallback.Factory.CreateBinder(
                                        this,
                                        __value =>
                                            rentalList[rental.Index].UnitsString = __value,
                                        rentalList[rental.Index].UnitsString,
                                        System.Globalization.CultureInfo.InvariantCulture
                                    )
                                );
                                        __builder.SetUpdatesAttributeName("value");
                                        __builder.CloseElement();
                                    }
                                    __builder.CloseElement();
                                }
                                else
                                {
                                    rentalList[rental.Index].Units = 1M;
                                }

                                #endregion put units between rental type and amount

                                // For a rental this field holds the price per unit; for a
                                // reimbursement it holds the whole amount, because Units is 1.
                                __builder.OpenElement(49, "div");
                                __builder.AddAttribute(50, "class", "col-lg-2 mb-3");
                                {
                                    __builder.OpenElement(51, "label");
                                    __builder.AddAttribute(
                                52,
                                "for",
                                $"unitamount{rentalList.Count}"
                            );
                                    __builder.AddContent(53, unitINfo);
                                    __builder.CloseElement();
                                    __builder.AddMarkupContent(
                                54,
                                "\r\n                                "
                            );
                                    __builder.OpenElement(55, "input");
                                    __builder.AddAttribute(56, "type", "number");
                                    __builder.AddAttribute(57, "step", "0.01");
                                    __builder.AddAttribute(58, "class", "form-control");
                                    __builder.AddAttribute(
                                59,
                                "id",
                                $"unitamount{rentalList.Count}"
                            );
                                    __builder.AddAttribute(60, "aria-label", "Unit Amount");
                                    // Focusing the field marks the price as user-owned. Without
                                    // this flag, the next render would reset UnitAmount to the
                                    // catalog price.
                                    __builder.AddAttribute(
                                61,
                                "onfocusin",
                                EventCallback.Factory.Create(
                                    this,
                                    () => rentalList[rental.Index].priceUpdated = true
                                )
                            );
                                    // The handler works like the units handler: the text goes to
                                    // UnitAmountString, the parsed value (or 0) goes to
                                    // UnitAmount, and Amount is recomputed. With Units 3 and input
                                    // 12.50, Amount becomes 37.50.
                                    __builder.AddAttribute(
                                62,
                                "oninput",
                                EventCallback.Factory.Create<ChangeEventArgs>(
                                    this,
                                    async e =>
                                    {
                                        rentalList[rental.Index].UnitAmountString =
                                            e.Value.ToString();
                                        decimal num2;
                                        rentalList[rental.Index].UnitAmount = decimal.TryParse(
                                                e.Value.ToString(),
                                                out num2
                                            )
                                            ? num2
                                            : 0M;
                                        rentalList[rental.Index].Amount =
                                            rentalList[rental.Index].Units
                                            * rentalList[rental.Index].UnitAmount;
                                        ComponentRefresh.CallRequestRefresh();
                                    }
                                )
                            );
                                    __builder.AddAttribute(
                                63,
                                "value",
                                BindConverter.FormatValue(
                                    rentalList[rental.Index].UnitAmountString,
                                    System.Globalization.CultureInfo.InvariantCulture
                                )
                            );
                                    __builder.AddAttribute(
                                64,
                                "onchange",
                                EventCallback.Factory.CreateBinder(
                                    this,
                                    __value =>
                                        rentalList[rental.Index].UnitAmountString = __value,
                                    rentalList[rental.Index].UnitAmountString,
                                    System.Globalization.CultureInfo.InvariantCulture
                                )
                            );
                                    __builder.SetUpdatesAttributeName("value");
                                    __builder.CloseElement();
                                }
                                __builder.CloseElement();
                                // Reimbursements also take a receipt file and a description;
                                // rentals skip this block.
                                if (!selectedProject.IsRental)
                                {
                                    var uploadInfo = string.IsNullOrEmpty(
                                        rentalList[rental.Index].ReceiptName
                                    )
                                        ? "Upload Receipt:"
                                        : "Receipt:";

                                    #region add upload receipt and add description if reimbursement

                                    // Until a receipt name is stored, the row shows a file picker.
                                    // After LoadFile succeeds, the row shows the stored file name
                                    // as text instead.
                                    if (string.IsNullOrEmpty(rentalList[rental.Index].ReceiptName))
                                    {
                                        __builder.OpenElement(65, "div");
                                        __builder.AddAttribute(66, "class", "col-lg-2 mb-3");
                                        {
                                            __builder.OpenElement(67, "label");
                                            __builder.AddAttribute(68, "class", "text-nowrap");
                                            __builder.AddAttribute(
                                        69,
                                        "for",
                                        $"upload{rentalList.Count}"
                                    );
                                            __builder.AddContent(70, uploadInfo);
                                            __builder.CloseElement();
                                            __builder.AddMarkupContent(
                                        71,
                                        "\r\n                                        "
                                    );
                                            __builder.OpenComponent<InputFile>(72);
                                            __builder.AddAttribute(
                                        73,
                                        "id",
                                        $"upload{rentalList.Count}"
                                    );
                                            // A chosen file goes to LoadFile together with this
                                            // row's index, and LoadFile fills the row's receipt
                                            // fields.
                                            __builder.AddAttribute(
                                        74,
                                        "OnChange",
                                        EventCallback.Factory.Create<InputFileChangeEventArgs>(
                                            this,
                                            async e => await LoadFile(e, rental.Index)
                                        )
                                    );
                                            __builder.CloseComponent();
                                            __builder.CloseElement();
                                        }
                                    }
                                    else
                                    {
                                        __builder.OpenElement(75, "div");
                                        __builder.AddAttribute(76, "class", "col-lg-2 mb-3");
                                        {
                                            __builder.OpenElement(77, "label");
                                            __builder.AddAttribute(78, "class", "text-nowrap");
                                            __builder.AddAttribute(
                                        79,
                                        "for",
                                        $"upload{rentalList.Count}"
                                    );
                                            __builder.AddContent(80, uploadInfo);
                                            __builder.CloseElement();
                                            __builder.AddMarkupContent(
                                        81,
                                        "\r\n                                        "
                                    );
                                            __builder.OpenElement(82, "p");
                                            __builder.AddAttribute(83, "class", "text-muted");
                                            __builder.AddContent(
                                        84,
                                        rentalList[rental.Index].ReceiptName
                                    );
                                            __builder.CloseElement();
                                            __builder.CloseElement();
                                        }
                                    }

                                    // The description binds through onchange, so Description
                                    // updates when the textarea loses focus, not on every
                                    // keystroke.
                                    __builder.OpenElement(85, "div");
                                    __builder.AddAttribute(86, "class", "row mb-3");
                                    {
                                        __builder.OpenElement(87, "div");
                                        __builder.AddAttribute(88, "class", "col-lg-6");
                                        {
                                            __builder.OpenElement(89, "label");
                                            __builder.AddAttribute(
                                        90,
                                        "for",
                                        $"description{rentalList.Count}"
                                    );
                                            __builder.AddContent(91, "Description:");
                                            __builder.CloseElement();
                                            __builder.AddMarkupContent(
                                        92,
                                        "\r\n                                        "
                                    );
                                            __builder.OpenElement(93, "textarea");
                                            __builder.AddAttribute(94, "class", "form-control");
                                            __builder.AddAttribute(
                                        95,
                                        "id",
                                        $"description{rentalList.Count}"
                                    );
                                            __builder.AddAttribute(
                                        96,
                                        "value",
                                        BindConverter.FormatValue(
                                            rentalList[rental.Index].Description
                                        )
                                    );
                                            __builder.AddAttribute(
                                        97,
                                        "onchange",
                                        EventCallback.Factory.CreateBinder(
                                            this,
                                            __value =>
                                                rentalList[rental.Index].Description = __value,
                                            rentalList[rental.Index].Description
                                        )
                                    );
                                            __builder.SetUpdatesAttributeName("value");
                                            __builder.CloseElement();
                                        }
                                        __builder.CloseElement();
                                    }
                                    __builder.CloseElement();
                                }

                                #endregion add upload receipt and add description if reimbursement

                                #region Add crewmembers

                                // Crew checkboxes appear only when there is more than one daily
                                // crew member. With a single member, the default crew set above
                                // stays as it is.
                                if (dailyCrewList?.Count > 1)
                                {
                                    __builder.OpenElement(98, "div");
                                    __builder.AddAttribute(99, "class", "row mb-3");
                                    {
                                        __builder.OpenElement(100, "label");
                                        __builder.AddContent(101, "Select crew for ");
                                        __builder.AddContent(102, rentalInfo);
                                        __builder.AddContent(103, ":");
                                        __builder.CloseElement();
                                        __builder.AddMarkupContent(104, "\r\n                                    <hr>\r\n                                    ");
                                        __builder.OpenElement(105, "div");
                                        __builder.AddAttribute(106, "class", "col mb-3");
                                        {
                                            foreach (var crew in dailyCrewList)
                                            {
                                                // The initial checked state follows the same rule as
                                                // the default crew: every member for a rental, and
                                                // only the first daily member for a reimbursement.
                                                var crewChecked =
                                                    selectedProject.IsRental
                                                    || dailyCrewList.IndexOf(crew) == 0;
                                                {
                                                    __builder.OpenElement(107, "div");
                                                    __builder.AddAttribute(
                                                108,
                                                "class",
                                                "form-check form-check-inline ms-2 me-4"
                                            );
                                                    __builder.OpenElement(109, "input");
                                                    __builder.AddAttribute(
                                                110,
                                                "class",
                                                "form-check-input fs-5"
                                            );
                                                    __builder.AddAttribute(
                                                111,
                                                "type",
                                                "checkbox"
                                            );
                                                    __builder.AddAttribute(
                                                112,
                                                "id",
                                                $"crew{crew.Id}{rentalList.Count}"
                                            );
                                                    __builder.AddAttribute(
                                                113,
                                                "checked",
                                                crewChecked
                                            );
                                                    // Toggling a box passes the member and the
                                                    // checkbox's boolean value to FilterCrewList. It
                                                    // then sets crewUpdated so the next render keeps the
                                                    // edited crew instead of restoring the defaults.
                                                    __builder.AddAttribute(
                                                114,
                                                "onchange",
                                                EventCallback.Factory.Create<ChangeEventArgs>(
                                                    this,
                                                    (eventArgs) =>
                                                    {
                                                        FilterCrewList(
                                                            crew.crewMember,
                                                            eventArgs.Value,
                                                            rental.Index
                                                        );
                                                        rentalList[
                                                            rental.Index
                                                        ].crewUpdated = true;
                                                    }
                                                )
                                            );
                                                    __builder.CloseElement();
                                                    __builder.AddContent(115, " ");
                                                    __builder.OpenElement(116, "label");
                                                    __builder.AddAttribute(
                                                117,
                                                "class",
                                                "form-check-label fs-6"
                                            );
                                                    __builder.AddAttribute(
                                                118,
                                                "for",
                                                crew.Id
                                            );
                                                    __builder.AddContent(119, crew.crewMember.FirstName);
                                                    __builder.AddContent(120, " ");
                                                    __builder.AddContent(121, crew.crewMember.LastName);
                                                    __builder.CloseElement();
                                                }
                                                __builder.CloseElement();
                                            }
                                        }

                                        __builder.CloseElement();
                                        __builder.AddMarkupContent(122, "\r\n                                    <hr>");
                                    }
                                    __builder.CloseElement();
                                }

                                #endregion Add crewmembers
                            }
                        }

                        __builder.CloseElement();
                    }
                }
            }
        }

        {
            // This block holds the button that removes the last row. It appears only when at least
            // one row exists.
            __builder.OpenElement(123, "div");
            __builder.AddAttribute(124, "class", "row mb-3");
            if (rentalList.Count > 0)
            {
                var myItem = rentalList[rentalList.Count - 1];
                var item = itemList?.Where(x => x.Id == myItem.WorkItemId).FirstOrDefault();
                // The button says "Rental" or "Reimbursement" only when the last row's work item
                // is found in itemList and its Category has been filled in, by ChangeProject or at
                // initialization. Otherwise it uses the combined wording.
                string removeInfo =
                    item != null && !string.IsNullOrEmpty(myItem.Category)
                        ? (item.IsRental ? "Rental" : "Reimbursement")
                        : "Rental / Reimbursement";
                {
                    __builder.OpenElement(125, "div");
                    __builder.AddAttribute(126, "class", "col-lg-4 mb-4");
                    __builder.OpenElement(127, "label");
                    __builder.AddAttribute(128, "for", $"removeItem{rentalList.Count}");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(129, "\r\n                ");
                    __builder.OpenElement(130, "button");
                    __builder.AddAttribute(131, "id", $"removeItem{rentalList.Count}");
                    __builder.AddAttribute(132, "class", "btn btn-outline-danger");
                    // Only the last row can be removed, whichever row the user was editing.
                    __builder.AddAttribute(
                        133,
                        "onclick",
                        EventCallback.Factory.Create<MouseEventArgs>(
                            this,
                            () => rentalList.Remove(rentalList[rentalList.Count - 1])
                        )
                    );
                    __builder.AddContent(134, "Remove ");
                    __builder.AddContent(135, removeInfo);
                    __builder.CloseElement();
                }
                __builder.CloseElement();
            }
            __builder.CloseElement();
        }

        __builder.AddMarkupContent(136, "\r\n    ");
        __builder.OpenElement(137, "div");
        __builder.AddAttribute(138, "class", "row mb-3");
        // The add button appears when there are no rows, or when every row has nonzero Units,
        // nonzero UnitAmount and a non-empty crew. A freshly added rental row has Units 0, so the
        // button stays hidden until that row's units are entered. Reimbursement rows pass the
        // units check because rendering pins Units to 1.
        if (
            rentalList.Count == 0
            || (
                rentalList.Select(x => x.Units).ToList().Contains(0M) == false
                && rentalList.Select(x => x.UnitAmount).ToList().Contains(0M) == false
                && rentalList.All(x => x.CrewMembers?.Count > 0)
            )
        )
        {
            {
                __builder.OpenElement(139, "div");
                __builder.AddAttribute(140, "class", "col-lg-4 mb-4");
                __builder.OpenElement(141, "label");
                __builder.AddAttribute(142, "for", $"addItem{rentalList.Count}");
                __builder.CloseElement();
                __builder.AddMarkupContent(143, "\r\n                ");
                __builder.OpenElement(144, "button");
                __builder.AddAttribute(145, "id", $"addItem{rentalList.Count}");
                __builder.AddAttribute(146, "class", "btn btn-outline-primary");
                __builder.AddAttribute(
                    147,
                    "onclick",
                    EventCallback.Factory.Create<MouseEventArgs>(
                        this,
                        async () =>
                        {
                            // AddItem receives the component-level itemId, rentalUnits and
                            // unitAmount fields, which start at 0, 0 and "0". Afterwards the
                            // component-level priceUpdated is cleared; this is separate from each
                            // row's own flag.
                            await AddItem(itemId, rentalUnits, unitAmount);
                            priceUpdated = false;
                        }
                    )
                );
                __builder.AddContent(148, label);
                __builder.CloseElement();
            }
            __builder.CloseElement();
        }
        __builder.CloseElement();
    }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }
    /// <summary>
    /// When set to 2, this limits the category list to reimbursement projects and switches the
    /// add-button label.
    /// </summary>
    [Parameter]
    public int billingUnit { get; set; }
    [Parameter]
    public bool parentStateChanged { get; set; }
    [Parameter]
    public int Value { get; set; }
    [Parameter]
    public bool showSaveButton { get; set; }
    [Parameter]
    public TimesheetModel? timesheetModel { get; set; }
    [Parameter]
    public TimesheetDetailModel? detailModel { get; set; }
    /// <summary>
    /// The parent's list is modified in place: rows are added, removed and edited directly, with no
    /// callback to the parent.
    /// </summary>
    [Parameter]
    public List<RentalReimbursementModel>? rentalList { get; set; }
    /// <summary>
    /// FilterCrewList compares this value against crew member ids to decide whether the lead-first
    /// ordering applies.
    /// </summary>
    [Parameter]
    public string userId { get; set; }
    [Parameter]
    public int TaskId { get; set; }
    /// <summary>
    /// This is the pool of crew members for checkboxes and defaults. Its first entry is the default
    /// crew for reimbursements.
    /// </summary>
    [Parameter]
    public List<CrewMemberModel>? dailyCrewList { get; set; }

    [Parameter]
    public string errorMessage { get; set; }

    [Parameter]
    public string infoMessage { get; set; }

    [Parameter]
    public string successMessage { get; set; }

    [Parameter]
    public string warningMessage { get; set; }

    #region Injections

    /// <summary>
    /// Handlers clear ErrorMessage before acting and set it when input is rejected or a file fails
    /// to load.
    /// </summary>
    [Inject]
    private MessageService MessageService { get; set; }

    /// <summary>
    /// Handlers call CallRequestRefresh after changing rows so that the updated values are shown.
    /// </summary>
    [Inject]
    private IComponentRefresh ComponentRefresh { get; set; }

    /// <summary>
    /// The endpoint is used only in OnInitializedAsync, to fetch the work items with their assigned
    /// items.
    /// </summary>
    [Inject]
    private IWorkItemEndpoint WorkItemEndpoint { get; set; }
    #endregion
    List<ItemModel> selectedItems = new();
    WorkItemModel selectedProject = new();
    /// <summary>
    /// These three fields are the arguments the add button passes to AddItem, so each new row
    /// starts from them.
    /// </summary>
    int itemId = 0;
    RentalReimbursementModel rentalModel = new();
    decimal rentalUnits = new();
    string unitAmount = "0";
    private string label = "";
    bool priceUpdated = false;
    bool crewUpdated = false;
    /// <summary>
    /// This holds the full work-item list loaded at initialization, with IsRental already set on
    /// each entry.
    /// </summary>
    private List<WorkItemModel>? initialItemList { get; set; }
    /// <summary>
    /// This builds a new filtered list on every read. When billingUnit is 2, only projects whose
    /// upper-cased name contains "REIMBURSEMENT" are kept, so "Equipment Reimbursement" stays and
    /// "Truck Rental" is dropped. Any other billingUnit returns the full list, and the result is
    /// null before initialization.
    /// </summary>
    private List<WorkItemModel>? itemList
    {
        get
        {
            return billingUnit == 2
                ? initialItemList?
                    .Where(x => x.Project.ToUpper().Contains("REIMBURSEMENT"))
                    .ToList()
                : initialItemList;
        }
    }


    /// <summary>
    /// This loads the work items and flags each as a rental by a case-insensitive "RENTAL" match on
    /// its project name. It then prepares any rows the parent passed in so that the first render
    /// keeps their saved values.
    /// </summary>
    protected async override Task OnInitializedAsync()
    {
        initialItemList = await WorkItemEndpoint.GetRental();
        initialItemList.ForEach(x => x.IsRental = x.Project.ToUpperInvariant().Contains("RENTAL") ? true : false);
        if (rentalList.Count > 0)
        {
            foreach (var item in rentalList)
            {
                // Category is filled from the matching work item's project name, or set to null
                // when no item matches.
                item.Category = initialItemList.Where(x => x.Id == item.WorkItemId).FirstOrDefault()?.Project;
                // Every existing row gets the same dailyCrewList instance. FilterCrewList copies
                // the crew with ToList before editing, so unchecking a box does not alter the
                // shared list.
                item.CrewMembers = dailyCrewList;
                // Both flags are set true so that rendering neither replaces the saved crew with
                // defaults nor overwrites the saved unit amount with the catalog price.
                item.crewUpdated = true;
                item.priceUpdated = true;
                // The text fields are seeded from the decimals with current-culture ToString,
                // because the inputs display the string properties rather than the numbers.
                item.UnitsString = item.Units.ToString();
                item.UnitAmountString = item.UnitAmount.ToString();
            }
        }
    }
    int currentIndex = 0;

    /// <summary>
    /// This starts a row over after a category change. It stores the new WorkItemId, sets Category
    /// to the project name (or "" when none is found), zeroes ItemId, Units and UnitAmount, and
    /// clears both flags. The next render then shows the type select empty and reapplies the
    /// default crew.
    /// </summary>
    void ChangeProject(ChangeEventArgs e, int index)
    {
        List<CrewMemberModel> defaultCrew = new();
        MessageService.ErrorMessage = "";
        rentalList[index].WorkItemId = int.Parse(e.Value.ToString());
        // The result is also kept in the component-level selectedProject field; rendering does its
        // own lookup per row.
        selectedProject = itemList
            .Where(x => x.Id == rentalList[index].WorkItemId)
            .FirstOrDefault();
        rentalList[index].Category = selectedProject == null ? "" : selectedProject.Project;
        rentalList[index].ItemId = 0;
        rentalList[index].Units = 0;
        rentalList[index].UnitAmount = 0;
        rentalList[index].priceUpdated = false;
        rentalList[index].crewUpdated = false;
        ComponentRefresh.CallRequestRefresh();
    }
    #region change item
    /// <summary>
    /// This handles a type change. It looks up the row's project and the item with the chosen id,
    /// then sets UnitAmount and its text to the item's price, or 0 when the item is not found. A
    /// reimbursement gets Units 1, so an item priced 45 gives an Amount of 45. A rental gets Units
    /// 0, so its Amount stays 0 until units are typed. Both flags are cleared, and the price is
    /// returned.
    /// </summary>
    decimal ChangeItem(ChangeEventArgs e, int index)
    {
        RentalReimbursementModel myItem = rentalList[index];
        MessageService.ErrorMessage = "";
        var selectedProject = itemList
            .Where(x => x.Id == myItem.WorkItemId)
            .FirstOrDefault();
        var selectedItem = selectedProject.AssignedItems
            .Where(x => x.Id == int.Parse(e.Value.ToString()))
            .FirstOrDefault();
        rentalList[index].UnitAmount = selectedItem?.Price ?? 0;
        rentalList[index].UnitAmountString = rentalList[index].UnitAmount.ToString();
        var isReimbursement = !selectedProject.IsRental;
        myItem.Units = isReimbursement ? 1 : 0;
        rentalList[index].Amount = myItem.Units * rentalList[index].UnitAmount;
        rentalList[index].priceUpdated = false;
        // Clearing crewUpdated means any custom crew on this row is replaced with the default crew
        // on the next render.
        rentalList[index].crewUpdated = false;
        ComponentRefresh.CallRequestRefresh();
        return selectedItem?.Price ?? 0;
    }
    #endregion change item
    #region Checking Units/Unit amount

    /// <summary>
    /// This accepts only a parsed value above 0, storing it in Units and recomputing Amount from
    /// the current UnitAmount. Zero, negative and unparsable text set an error and return 0 without
    /// changing the row. A null value makes ToString throw, which lands in the catch.
    /// </summary>
    decimal CheckUnits(ChangeEventArgs e, int index)
    {
        try
        {
            decimal newUnits;
            bool haveUnits = decimal.TryParse(e.Value.ToString(), out newUnits);
            if (haveUnits && newUnits > 0)
            {
                MessageService.ErrorMessage = "";
                rentalList[index].Units = newUnits;
                rentalList[index].Amount = rentalList[index].UnitAmount * newUnits;
                ComponentRefresh.CallRequestRefresh();
                return newUnits;
            }
            MessageService.ErrorMessage =
                "Please make sure you enter more than 0 for your units.";
            ComponentRefresh.CallRequestRefresh();
            return 0;
        }
        catch
        {
            MessageService.ErrorMessage = "Please make sure you enter a decimal for your units.";
            ComponentRefresh.CallRequestRefresh();
            return 0;
        }
    }

    /// <summary>
    /// This mirrors CheckUnits for the amount. A value above 0 updates UnitAmount and Amount. A
    /// rejected value resets only UnitAmountString to "0", leaving UnitAmount unchanged, sets the
    /// error, and returns 0.
    /// </summary>
    decimal CheckUnitAmount(ChangeEventArgs x, int index)
    {
        try
        {
            decimal unitAmount;
            bool haveUnitAmount = decimal.TryParse(x.Value.ToString(), out unitAmount);
            if (haveUnitAmount && unitAmount > 0)
            {
                MessageService.ErrorMessage = "";
                rentalList[index].UnitAmount = unitAmount;
                rentalList[index].Amount = rentalList[index].Units * unitAmount;
                ComponentRefresh.CallRequestRefresh();
                return unitAmount;
            }
            rentalList[index].UnitAmountString = "0";
            MessageService.ErrorMessage =
                "Please make sure you enter more than 0 for your amount.";
            ComponentRefresh.CallRequestRefresh();
        }
        catch
        {
            MessageService.ErrorMessage = "Please make sure you enter a decimal for your amount.";
            ComponentRefresh.CallRequestRefresh();
            return 0;
        }
        ComponentRefresh.CallRequestRefresh();
        return 0;
    }
    #endregion Checking Units/Unit amount

    #region Add the line item
    /// <summary>
    /// This refuses to add a row while any existing row has ItemId 0 and leaves the list unchanged.
    /// Otherwise it parses unitAmount with decimal.Parse, which throws on text that is not a
    /// number. It appends a row for TaskId with Amount = units × amount, so the defaults 0 and "0"
    /// give a zero row, and returns the same list instance.
    /// </summary>
    async Task<List<RentalReimbursementModel>> AddItem(
        int itemTypeId,
        decimal units,
        string unitAmount
    )
    {
        MessageService.ErrorMessage = "";
        if (rentalList.Count > 0 && rentalList.Any(x => x.ItemId == 0))
        {
            MessageService.ErrorMessage =
                "Select an item before adding another, or leave unselected if no item used.";
            return rentalList;
        }
        decimal unitamount = decimal.Parse(unitAmount);
        rentalModel = new RentalReimbursementModel
        {
            ItemId = itemTypeId,
            TaskId = TaskId,
            Units = units,
            UnitAmount = unitamount,
            Amount = units * unitamount,
        };
        rentalList.Add(rentalModel);

        return rentalList;
    }
    #endregion Add the line item

    #region LoadFile of receipt
    /// <summary>
    /// This reads the chosen file into the row's Receipt byte array and records its content type,
    /// name and last-modified time as a DateTime.
    /// </summary>
    private async Task LoadFile(InputFileChangeEventArgs e, int index)
    {
        MessageService.ErrorMessage = "";
        var file = e.File;
        var fileType = e.File.ContentType;
        var fileName = e.File.Name;
        var fileDate = e.File.LastModified.DateTime;
        isLoading = true;
        // The old receipt is cleared before reading, so a failed read leaves the row without
        // receipt bytes. ReceiptName is left as it was.
        rentalList[index].Receipt = null;

        try
        {
            // Reads are capped at 1024 × 1024 × 30 = 31,457,280 bytes. A larger file fails during
            // the copy, and its exception message ends up in ErrorMessage.
            var stream = file.OpenReadStream(maxAllowedSize: 1024 * 1024 * 30L);
            using (MemoryStream ms = new())
            {
                await stream.CopyToAsync(ms);
                // CopyToAsync leaves the position at the end of the memory stream, so it must be
                // rewound here; otherwise the Read below would copy nothing.
                ms.Seek(0, SeekOrigin.Begin);
                var reader = new StreamReader(ms);
                stream.Close();
                var receipt = new byte[ms.Length];
                // Converting the length to int cannot overflow, because the cap keeps it far below
                // int.MaxValue.
                ms.Read(receipt, 0, Convert.ToInt32(ms.Length));
                rentalList[index].Receipt = receipt;
                rentalList[index].ReceiptType = fileType;
                rentalList[index].ReceiptName = fileName;
                rentalList[index].ReceiptModified = fileDate;
            }
        }
        catch (Exception ex)
        {
            MessageService.ErrorMessage = ex.Message;
            Console.Write(ex.Message);
        }
    }
    #endregion LoadFile of receipt
    #region Update if crew changes
    /// <summary>
    /// This applies one checkbox change to a copy of the row's crew, reorders the copy, and stores
    /// it only when it is not empty. The result is wrapped in a completed Task, which the checkbox
    /// handler ignores.
    /// </summary>
    Task<List<CrewMemberModel>> FilterCrewList(UserModel user, object checkedValue, int index)
    {
        List<CrewMemberModel>? newCrew = new();
        newCrew = rentalList[index].CrewMembers.ToList();
        MessageService.ErrorMessage = "";
        currentIndex = index;
        // The checkbox value is a bool, so this yields "TRUE" or "FALSE".
        var check = checkedValue.ToString().ToUpper();
        // The member is found in dailyCrewList by user id, so the list entries themselves are what
        // get added and removed.
        var crewMember = dailyCrewList
            .Where(x => x.crewMember.Id == user.Id)
            .FirstOrDefault();
        // A lead joins at the front, and others join at the end. Any unchecked event leads to
        // removal, and a member already present stays.
        if (check == "TRUE" && !newCrew.Contains(crewMember))
        {
            if (crewMember.IsLead)
            {
                newCrew.Insert(0, crewMember);
            }
            else
            {
                newCrew.Add(crewMember);
            }
        }
        else if (check != "TRUE")
        {
            newCrew.Remove(crewMember);
        }

        // When the current user is in the crew, a stable descending sort on IsLead moves leads to
        // the front, the first member is kept in place, and the rest are sorted by first name.
        // With a lead whose name starts with M and others starting with D and B, the order becomes
        // M, B, D. Without the user present, everyone is sorted by first name.
        if (newCrew.Select(x => x.crewMember.Id).Contains(userId))
        {
            newCrew = newCrew.OrderByDescending(x => x.crewMember.IsLead ? 1 : 0)
                .ToList();
            newCrew = newCrew
                .Take(1)
                .Concat(newCrew.Skip(1).OrderBy(x => x.crewMember.FirstName))
                .ToList();
        }
        else
        {
            newCrew = newCrew.OrderBy(x => x.crewMember.FirstName).ToList();
        }
        // An empty crew is rejected. The row keeps its previous CrewMembers, which keeps the add
        // button's crew check satisfied, and an error is shown instead.
        if (newCrew.Count > 0)
        {
            rentalList!.ElementAt(index).CrewMembers = newCrew;
        }
        else
        {
            MessageService.ErrorMessage = "Select at least one crew member";
        }
        ComponentRefresh.CallRequestRefresh();
        return Task.FromResult(newCrew);
    }
    #endregion Update if crew changes

    /// <summary>
    /// This returns true when the category contains "rental" in any case, so "Truck Rental" gives
    /// true and "Reimbursement" gives false. A null category throws.
    /// </summary>
    bool GetCategory(string category)
    {
        var isRental = category.IndexOf("rental", StringComparison.OrdinalIgnoreCase) < 0 ? false : true;
        return isRental;
    }
    /// <summary>
    /// Only an ItemEntry can compare equal, and then only when its timesheetModel equals this
    /// component's according to the default comparer for TimesheetModel.
    /// </summary>
    public override bool Equals(object? obj)
    {
        return obj is ItemEntry entry && EqualityComparer<TimesheetModel>.Default.Equals(timesheetModel, entry.timesheetModel);
    }

    /// <summary>
    /// The hash comes only from timesheetModel, matching the field that Equals compares.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(timesheetModel);
    }
}
