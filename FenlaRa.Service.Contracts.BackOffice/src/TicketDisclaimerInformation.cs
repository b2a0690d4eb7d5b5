/*
 * Carries the ticket, customer and commodity details shown for a ticket disclaimer as a data
 * contract, with every member required on deserialisation.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class TicketDisclaimerInformation
	{
		public TicketDisclaimerInformation()
		{
			CommodityId = Guid.Empty;
			CustomerId = Guid.Empty;
			TicketNumber = 0;
			CustomerNumber = string.Empty;
			// TicketDate is a non-nullable DateTime and starts at DateHelper.Now(); the two ids
			// start as Guid.Empty and the net weight at 0 until a caller assigns the actual ticket
			// values.
			TicketDate = DateHelper.Now();
			CommodityCode = string.Empty;
			PrintDescription = string.Empty;
			NetWeight = 0;
			UnitOfMeasure = string.Empty;
		}

		[DataMember(IsRequired = true)]
		public long TicketNumber { get; set; }

		[DataMember(IsRequired = true)]
		public string CustomerNumber { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime TicketDate { get; set; }

		[DataMember(IsRequired = true)]
		public string CommodityCode { get; set; }

		[DataMember(IsRequired = true)]
		public string PrintDescription { get; set; }

		[DataMember(IsRequired = true)]
		public decimal NetWeight { get; set; }

		[DataMember(IsRequired = true)]
		public string UnitOfMeasure { get; set; }

		[DataMember(IsRequired = true)]
		public Guid CommodityId { get; set; }

		[DataMember(IsRequired = true)]
		public Guid CustomerId { get; set; }

	}
}
