/*
 * Holds one ticket line for a reward viewer: ticket number, customer number, creation date, print
 * description, net weight, extended amount and points awarded.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class TicketLineRewardViewerInformation
	{
		
		public TicketLineRewardViewerInformation()
		{
			TicketNumber = 0;
			CustomerNumber = string.Empty;
			DateCreated = DateHelper.Now();
			PrintDescription = string.Empty;
			NetWeight = 0;
			ExtendedAmount = 0;
		}


		[DataMember(IsRequired = true)]
		public long TicketNumber { get; set; }

		[DataMember(IsRequired = true)]
		public string CustomerNumber { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime DateCreated { get; set; }

		[DataMember(IsRequired = true)]
		public string PrintDescription { get; set; }

		[DataMember(IsRequired = true)]
		public decimal NetWeight { get; set; }

		[DataMember(IsRequired = true)]
		public decimal ExtendedAmount { get; set; }

		/// <summary>
		/// PointsAwarded is the only property the constructor does not assign, but as a decimal it
		/// still starts at 0.
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal PointsAwarded { get; set; }

        
    } //eo class
}
