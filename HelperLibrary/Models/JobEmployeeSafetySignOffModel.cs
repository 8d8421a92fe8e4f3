/*
 * Per-user safety sign-off form with one bool per job kind, from CampsiteHost to TruckWash, and
 * free text for other jobs. It also holds separate employee and supervisor signatures, each with
 * its own date. The dates are non-nullable, so a new unsigned form carries DateTime.MinValue until
 * set.
 */
namespace HelperLibrary.Models
{
	public class JobEmployeeSafetySignOffModel
	{
		public bool CampsiteHost { get; set; }
		public bool CampsiteMaintenance { get; set; }
		public bool ChemicalBrushing { get; set; }
		public bool FireResponse { get; set; }
		public bool FoliarTruck { get; set; }
		public bool GeneralFieldDuties { get; set; }
		public bool GeneralShedDuties { get; set; }
		public bool GrassSeeding { get; set; }
		public bool HazzardAbatement { get; set; }
		public bool ManualBrushing { get; set; }
		public bool PileBurning { get; set; }
		public bool SummerStudent { get; set; }
		public bool Technician { get; set; }
		public bool TreePlanting { get; set; }
		public bool TruckWash { get; set; }
		public int Id { get; set; }
		public string UserId { get; set; }
		public string OtherText { get; set; }
		public string EmployeeSignature { get; set; }
		public DateTime EmployeeSignatureDate { get; set; }
		public string SupervisorSignature { get; set; }
		public DateTime SupervisorSignatureDate { get; set; }
	}
}
