
/*
 * Reuses the general ledger payments request unchanged under its own type name.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetCreditCardPaymentsRequest
		: GetGeneralLedgerPaymentsRequest
    {
		public GetCreditCardPaymentsRequest()
			: base()
        { }
    }
}
