/*
 * Flat export row for an ops record. It holds Date as text, name fields rather than ids for
 * client, block, product, adjuvant, method and purpose, the pests in one string, and the weather
 * readings. Wind directions stay as the Directions enum, so their text depends on how that enum is
 * written out.
 */
namespace HelperLibrary.Models
{
	public class OpsRecordExportModel
	{
		public string Date { get; set; }
		public string Applicator_Certificate { get; set; }
		public string Client_Name { get; set; }
		public string Block_Name { get; set; }
		public decimal Area_Treated { get; set; }
		public string Product_Name_PCP { get; set; }
		public decimal Product_Litres { get; set; }
		public string Adjuvant_Name_PCP { get; set; }
		public decimal Adjuvant_Litres { get; set; }
		public decimal Application_Rate { get; set; }
		public string Method_Name { get; set; }
		public string Purpose_Name { get; set; }
		public string Pests_Controlled { get; set; }
		public decimal Humidity_Am { get; set; }
		public decimal Wind_Speed_Am { get; set; }
		public Directions Wind_Direction_Am { get; set; }
		public decimal Temp_Pm { get; set; }
		public decimal Humidity_Pm { get; set; }
		public decimal Wind_Speed_Pm { get; set; }
		public Directions Wind_Direction_Pm { get; set; }
		public string Notes { get; set; }
	}
}
