/*
 * Reuses GetApLineItemsByTicketNumberResponse unchanged as the response for a lookup by ticket id.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetApLineItemsByTicketIdResponse : GetApLineItemsByTicketNumberResponse
    {
        public GetApLineItemsByTicketIdResponse()
        {
        }
    }
}
