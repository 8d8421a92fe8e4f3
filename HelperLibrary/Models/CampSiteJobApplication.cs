/*
 * One campsite job application: contact details, region and off-season answers as flags, the kind
 * of unit brought, equipment owned, availability dates, and stored paths for the resume, drivers
 * abstract and criminal check. The three offseason answers are separate bools, so the model itself
 * does not make them exclusive.
 */
namespace HelperLibrary.Models
{
	public class CampSiteJobApplication
	{
		public int Id { get; set; }
		public bool Archived { get; set; }
		public DateTime DateCreated { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public bool SouthIsland { get; set; }
		public bool CentralIsland { get; set; }
		public bool NorthIsland { get; set; }
		public bool OffseasonMaybe { get; set; }
		public bool OffseasonYes { get; set; }
		public bool OffseasonNo { get; set; }
		public bool Camper { get; set; }
		public bool FifthWheel { get; set; }
		public bool MotorHome { get; set; }
		public bool Trailer { get; set; }
		public string Other { get; set; }
		public string CoverLetter { get; set; }
		public string Questions { get; set; }
		public string PhoneNumber { get; set; }
		public string Email { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
		public bool Generator { get; set; }
		public bool WaterPump { get; set; }
		public bool CellPhone { get; set; }
		public bool Laptop { get; set; }
		public bool Printer { get; set; }
		public string ResumePath { get; set; }
		public string DriversAbstractPath { get; set; }
		public string CriminalCheckPath { get; set; }
	}
}
