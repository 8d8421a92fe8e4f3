/*
 * Shapes for safety briefing data: a section holds activities, and each activity holds a risk
 * level, a hazard, safety measures (flat or grouped under headings) and footer text with a link.
 */
using System.Text.Json.Serialization;

namespace JalvoDor.Models
{
	public class JSBModel
	{
		
		public string Activity { get; set; }
        public string RiskLevel { get; set; }
        public string PotentialHazard { get; set; }
        public List<SafetyMeasure> SafetyMeasures { get; set; }
		/// <summary>
		/// Footer text and link default to empty strings and the grouped list to an empty list, so
		/// they are not null unless set so.
		/// </summary>
		public string FooterSection { get; set; } = "";
		public string FooterSectionURL { get; set; } = "";
		public List<SafetyMeasuresList> SafetyMeasureListsWithHeadings { get; set; } = new List<SafetyMeasuresList> ();
    }
    public class SafetyMeasuresList 
	{
		public string Heading { get; set; }
		public List<SafetyMeasure> SafetyMeasures { get; set; }
	}
    public class SafetyMeasure
    {
        public string SafetyMeasureDescription { get; set; }
    }
	public class JSBSectionModel
	{
		public string Description { get; set; }
		public string URLID { get; set; }
		public List<JSBModel> Activities { get; set; }
	}
}
