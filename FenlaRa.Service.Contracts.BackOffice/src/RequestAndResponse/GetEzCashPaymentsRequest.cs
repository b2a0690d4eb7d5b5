/*
 * Adds no members and reuses the general ledger payments request shape.
 */
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetEzCashPaymentsRequest : GetGeneralLedgerPaymentsRequest
    {
    }
}
