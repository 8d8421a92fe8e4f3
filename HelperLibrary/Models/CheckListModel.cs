/*
 * Wraps the checklist item list that GetVehicleCheckList returns; the list starts empty.
 */
namespace HelperLibrary.Models
{
	public class CheckListModel
	{
		public List<CheckListItemModel> Checklist { get; set; } = new();
	}
}
