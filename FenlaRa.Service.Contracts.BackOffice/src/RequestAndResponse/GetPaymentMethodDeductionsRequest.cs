
/*
 * Reuses the general ledger payments request unchanged as a separate type.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetPaymentMethodDeductionsRequest
		: GetGeneralLedgerPaymentsRequest
    {
		public GetPaymentMethodDeductionsRequest()
			: base()
        { }
    }
}
