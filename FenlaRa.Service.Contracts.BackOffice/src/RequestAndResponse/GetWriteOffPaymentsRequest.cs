/*
 * Adds no members and reuses the general ledger payments request shape.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetWriteOffPaymentsRequest : GetGeneralLedgerPaymentsRequest
    {
    }
}
