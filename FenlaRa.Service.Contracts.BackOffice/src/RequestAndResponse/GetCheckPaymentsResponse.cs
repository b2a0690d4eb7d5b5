/*
 * Adds no members and reuses the general ledger payments reply shape.
 */
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetCheckPaymentsResponse : GetGeneralLedgerPaymentsResponse
    {
        
    }
}
