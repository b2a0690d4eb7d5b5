/*
 * Extends the payable line item with a currency conversion log item. The constructor allocates the
 * log item after the base defaults have run, so a newly built instance never exposes it as null.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class AccountPayableLineItemWithCurrencyConversionInformation: AccountPayableLineItemInformation
	{
		public AccountPayableLineItemWithCurrencyConversionInformation()
		{
			CurrencyConversionInformation = new TicketHeadCurrencyConversionLogItemInformation();
		}

		[DataMember(IsRequired = true)]
		public TicketHeadCurrencyConversionLogItemInformation CurrencyConversionInformation { get; set; }
	}
}
