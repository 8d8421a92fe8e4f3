/*
 * One rental or reimbursement line. It holds Units, UnitAmount and Amount as decimals plus string
 * forms, two update flags, a crew member list, a receipt as raw bytes with type, name and modified
 * time, and links to a task, timesheet detail and user.
 */
namespace HelperLibrary.Models
{
	public class RentalReimbursementModel
	{
		public int Id { get; set; }
		public int WorkItemId { get; set; }
		public int ItemId { get; set; }
		public decimal Units { get; set; }
		public decimal UnitAmount { get; set; }
		public decimal Amount { get; set; }
		public string UnitsString { get; set; }
		public string UnitAmountString { get; set; }
		public bool priceUpdated { get; set; }
		public bool crewUpdated { get; set; }
		public List<CrewMemberModel> CrewMembers { get; set; } = new();
		public string Category { get; set; }
		public string Description { get; set; }
		public byte[] Receipt { get; set; }
		public string ReceiptType { get; set; }
		public string ReceiptName { get; set; }
		public DateTime ReceiptModified { get; set; }
		public int TaskId { get; set; }
		public int TimesheetDetailId { get; set; }
		public string UserId { get; set; }
	}
}
