/*
 * Asks for a currency conversion log entry for one ticket head, stamped with DateClosed.
 * DateClosed defaults to DateHelper.Now() at construction, and TicketHeadid defaults to
 * Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class AddTicketHeadCurrencyConversionLogEntryRequest : BaseRequest
	{
		public AddTicketHeadCurrencyConversionLogEntryRequest()
		{
			TicketHeadid = Guid.Empty;
			DateClosed = DateHelper.Now();
		}

		[DataMember(IsRequired = true)]
		public Guid TicketHeadid { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime DateClosed { get; set; }
	}
}
