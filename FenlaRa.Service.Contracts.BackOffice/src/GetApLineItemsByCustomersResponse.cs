/*
 * Reuses every member of the single-customer response unchanged; its constructor adds nothing.
 */
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetApLineItemsByCustomersResponse : GetApLineItemsByCustomerResponse
    {
        public GetApLineItemsByCustomersResponse()
        {
        }
    }
}
