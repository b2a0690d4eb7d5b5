/*
 * Reuses the general ledger payments reply with nothing added, so it carries the same members
 * under a separate type.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetCreditCardPaymentsResponse
		: GetGeneralLedgerPaymentsResponse
    {
		public GetCreditCardPaymentsResponse()
			: base()
        { }
    }
}
