/*
 * One ops record: the user, client, block, product, adjuvant, method and purpose, each id kept
 * next to its name. It also holds quantities and rate as decimals, the TempAm, HumAm, WindSpeedAm
 * and WindDirAm readings with their Pm twins, and the selected pests. SelectedPests starts empty,
 * and both wind directions default to 0, which is not a named Directions value.
 */
namespace HelperLibrary.Models
{
	public class OpsRecordModel
	{
		public int Id { get; set; }
		public DateTime Date { get; set; }
		public string UserId { get; set; }
		public string UserName { get; set; }
		public int ClientId { get; set; }
		public string ClientName { get; set; }
		public int BlockTypeId { get; set; }
		public int BlockId { get; set; }
		public string BlockName { get; set; }
		public decimal AreaTreated { get; set; }
		public int ProductId { get; set; }
		public string ProductName { get; set; }
		public decimal ProductLitres { get; set; }
		public int AdjuvantId { get; set; }
		public string AdjuvantName { get; set; }
		public decimal AdjuvantLitres { get; set; }
		public int MethodId { get; set; }
		public string MethodName { get; set; }
		public int PurposeId { get; set; }
		public string PurposeName { get; set; }
		public decimal Rate { get; set; }
		public decimal TempAm { get; set; }
		public decimal HumAm { get; set; }
		public decimal WindSpeedAm { get; set; }
		public Directions WindDirAm { get; set; }
		public decimal TempPm { get; set; }
		public decimal HumPm { get; set; }
		public decimal WindSpeedPm { get; set; }
		public Directions WindDirPm { get; set; }
		public List<OpsPestModel> SelectedPests { get; set; } = new();
		public bool Archived { get; set; }
		public string Notes { get; set; }
	}
}
