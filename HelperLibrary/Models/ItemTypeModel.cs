/*
 * An item type with its name, label and unit strings.
 */
namespace HelperLibrary.Models
{
	public class ItemTypeModel
	{
		public int Id { get; set; }
		public string TypeName { get; set; }
		public string TypeLabel { get; set; }
		public string TypeUnit { get; set; }
	}
}
