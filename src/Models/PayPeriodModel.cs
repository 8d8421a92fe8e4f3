/*
 * Start and end dates bounding one pay period.
 */
using System;
namespace JalvoDor.Models
{
	public class PayPeriodModel
	{
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
	}
}
