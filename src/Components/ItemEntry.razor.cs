/*
 * Blazor component that edits a parent-supplied list of timesheet item rows, where each row picks
 * an item group from the selected work task's default work items, then an item from that group,
 * then a count and a price. Every handler takes a row index and changes that row of
 * timesheetItemList in place. Validation results are reported through errorMessage and showHours.
 * A row's group must be chosen through ChangeItemGroup before ChangeItem can look up its price and
 * item type.
 */
using HelperLibrary.Models;
using Microsoft.AspNetCore.Components;

namespace JalvoDor.Components;

[Route("/itementry")]
public partial class ItemEntry : ComponentBase
{
    [Parameter]
    public RenderFragment ChildContent { get; set; }

    [Parameter]
    public Action listChanged { get; set; }

    [Parameter]
    public int billingUnit { get; set; }

    [Parameter]
    public bool parentStateChanged { get; set; }

    [Parameter]
    public int Value { get; set; }

    [Parameter]
    public bool showHours { get; set; }

    [Parameter]
    public TimesheetModel timesheetModel { get; set; }

    [Parameter]
    public WorkTaskModel selectedWorkTask { get; set; }

    private List<ItemModel> itemList { get; set; }

    [Parameter]
    public List<TimesheetItemModel> timesheetItemList { get; set; }

    [Parameter]
    public string errorMessage { get; set; }

    [Parameter]
    public string infoMessage { get; set; }

    [Parameter]
    public string successMessage { get; set; }

    [Parameter]
    public string warningMessage { get; set; }

    private WorkTaskItemModel selectedItemGroup = new WorkTaskItemModel();
    private List<ItemModel> selectedItems = new List<ItemModel>();

    private int itemId = 0;
    private TimesheetItemModel timesheetItemModel = new TimesheetItemModel();
    private int itemCount = 0;
    private bool priceUpdated = false;
    private string itemPrice = "0";
    private string label = "";

    /// <summary>
    /// A value of "0" means no group and yields an empty item list; any other value is parsed as a
    /// work item id and takes that work item's AssignedItems. The row's item, count and price are
    /// then reset so nothing chosen under the previous group stays on the row.
    /// </summary>
    private void ChangeItemGroup(ChangeEventArgs e, int index)
    {
        errorMessage = "";
        timesheetItemList[index].SelectedItemGroupId = e.Value.ToString();
        selectedItems = e.Value.ToString() == "0"
            ? new List<ItemModel>()
            : selectedWorkTask.DefaultWorkItems.Where(x => x.WorkItem.Id == int.Parse(e.Value.ToString())).FirstOrDefault().WorkItem.AssignedItems;
        timesheetItemList[index].ItemId = 0;
        timesheetItemList[index].ItemCount = 0;
        timesheetItemList[index].ItemPrice = 0;
        priceUpdated = false;
    }

    private void ChangeItem(ChangeEventArgs e, int index)
    {
        errorMessage = "";
        // selectedItems is only filled by ChangeItemGroup; this rebuilds it from the row's stored
        // group id so it matches the group of the row being changed.
        string workItemId = timesheetItemList[index].SelectedItemGroupId;
        if (!string.IsNullOrEmpty(workItemId) && workItemId != "0")
        {
            selectedItems = selectedWorkTask.DefaultWorkItems.Where(x => x.WorkItem.Id == int.Parse(workItemId)).FirstOrDefault().WorkItem.AssignedItems;
        }
        timesheetItemList[index].ItemCount = 0;
        // ItemId 0 means no item is selected, so price and type are left unchanged.
        if (timesheetItemList[index].ItemId != 0)
        {
            // Only billing unit 2 copies the catalog price; every other unit sets the price to 0.
            // ItemPriceString mirrors the price as text.
            if (billingUnit == 2)
            {
                timesheetItemList[index].ItemPrice = selectedItems.Where(x => x.Id == timesheetItemList[index].ItemId).FirstOrDefault().Price;
            }
            else
            {
                timesheetItemList[index].ItemPrice = 0;
            }
            timesheetItemList[index].ItemPriceString = timesheetItemList[index].ItemPrice.ToString();
            timesheetItemList[index].ItemTypeId = selectedItems.Where(x => x.Id == timesheetItemList[index].ItemId).FirstOrDefault().ItemTypeId;
        }
    }

    /// <summary>
    /// Returns and stores the parsed count only when it is a positive integer; "3" gives 3, while
    /// "0", "-1" or "abc" give 0, set an error and clear showHours. The catch handles an exception
    /// such as e.Value being null.
    /// </summary>
    private int CheckItems(ChangeEventArgs e, int index)
    {
        try
        {
            if (int.TryParse(e.Value.ToString(), out int count) && count > 0)
            {
                errorMessage = "";
                showHours = true;
                timesheetItemList[index].ItemCount = count;
                return count;
            }
            errorMessage = "Please make sure you enter more than 0 for your item count.";
            showHours = false;
            return 0;
        }
        catch
        {
            errorMessage = "Please make sure you enter an integer for your item count.";
            showHours = false;
            return 0;
        }
    }

    /// <summary>
    /// Same pattern for prices: "12.50" stores 12.50. Rejected input resets ItemPriceString to "0"
    /// but leaves ItemPrice at its previous value.
    /// </summary>
    private decimal CheckItemPrice(ChangeEventArgs x, int index)
    {
        try
        {
            if (decimal.TryParse(x.Value.ToString(), out decimal price) && price > 0)
            {
                errorMessage = "";
                showHours = true;
                timesheetItemList[index].ItemPrice = price;
                return price;
            }
            timesheetItemList[index].ItemPriceString = "0";
            errorMessage = "Please make sure you enter more than 0 for your item price.";
            showHours = false;
        }
        catch
        {
            errorMessage = "Please make sure you enter a decimal for your item price.";
            showHours = false;
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// Adding is refused while any existing row still has ItemId 0, and the list is then returned
    /// unchanged. Otherwise a row is built from the arguments and appended, and the same list
    /// instance is returned. decimal.Parse throws if itemPrice is not numeric.
    /// </summary>
    private async Task<List<TimesheetItemModel>> AddItem(int itemId, int itemCount, string itemPrice)
    {
        errorMessage = "";
        if (timesheetItemList.Count > 0 && timesheetItemList.Any(x => x.ItemId == 0))
        {
            errorMessage = "Select an item before adding another, or leave unselected if no item used.";
            return timesheetItemList;
        }
        timesheetItemModel = new TimesheetItemModel
        {
            ItemId = itemId,
            ItemCount = itemCount,
            ItemPrice = decimal.Parse(itemPrice)
        };
        timesheetItemList.Add(timesheetItemModel);
        return timesheetItemList;
    }

    /// <summary>
    /// Two components are equal when their timesheetModel values are equal by the default comparer.
    /// GetHashCode uses the same field, so equal components hash alike.
    /// </summary>
    public override bool Equals(object obj)
    {
        return obj is ItemEntry other && EqualityComparer<TimesheetModel>.Default.Equals(timesheetModel, other.timesheetModel);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(timesheetModel);
    }
}
