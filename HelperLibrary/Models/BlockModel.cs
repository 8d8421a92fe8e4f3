/*
 * One block for a client, with BlockHa, BlockPrice and RemainingHa as decimals, an active year,
 * and status flags.
 */
using System.ComponentModel.DataAnnotations;

namespace HelperLibrary.Models
{
	public class BlockModel
	{
		public int Id { get; set; }
		public int BlockTypeId { get; set; }
		public int ClientId { get; set; }
		/// <summary>
		/// Under data-annotation validation, BlockName fails when null, empty or whitespace; the
		/// numeric and flag fields have no checks.
		/// </summary>
		[Required]
		public string BlockName { get; set; }
		public decimal BlockHa { get; set; }
		public decimal BlockPrice { get; set; }
		public decimal RemainingHa { get; set; }
		public bool Complete { get; set; }
		public bool Map { get; set; }
		public bool Invoiced { get; set; }
		public bool Archived { get; set; }
		public DateTime ActiveYear { get; set; }
	}
}
