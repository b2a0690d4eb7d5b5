/*
 * Holds one ticket line for a ticket viewer as a data contract: ticket and customer numbers,
 * ticket date, commodity code, print description, net weight and unit of measure.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class TicketViewerInformation
	{


		/// <summary>
		/// The constructor seeds empty strings, zero numbers and a DateHelper.Now() ticket date;
		/// DataContractSerializer does not run it on deserialisation.
		/// </summary>
		public TicketViewerInformation()
		{
			TicketNumber = 0;
			CustomerNumber = string.Empty;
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


	} //eo class
}
