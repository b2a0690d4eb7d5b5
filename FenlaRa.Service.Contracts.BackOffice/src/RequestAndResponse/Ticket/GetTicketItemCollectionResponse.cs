namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket
{
    using FenlaRa.Service.Contracts.BackOffice.Information;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

    /// <summary>
    /// Gets or sets the get ticket item collection response.
    /// </summary>
    public class GetTicketItemCollectionResponse : GetCollectionResponse<TicketItemInformation>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetTicketItemCollectionResponse"/> class.
        /// </summary>
        public GetTicketItemCollectionResponse()
            : base()
        {
        }
    }
}
