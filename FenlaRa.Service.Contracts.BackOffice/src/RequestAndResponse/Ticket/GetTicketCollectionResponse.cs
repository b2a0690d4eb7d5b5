namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket
{
    using FenlaRa.Service.Contracts.BackOffice.Information.TicketHead;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;  

    /// <summary>
    /// Defines the <see cref="GetTicketCollectionResponse" />.
    /// This response is the response for the ticket collection request.
    /// </summary>
    public class GetTicketCollectionResponse : PaginatedResponse<TicketHeadExtendedInformation>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetTicketCollectionResponse" /> class.</summary>
        public GetTicketCollectionResponse()
            : base()
        {
        }
    }
}
