namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket
{
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

    /// <summary>
    /// Gets or sets the GetTicketItemTaxCollectionResponse get ticket item tax collection response.
    /// </summary>
    public class GetTicketItemTaxCollectionResponse : GetCollectionResponse<TicketItemTaxInformation>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetTicketItemTaxCollectionResponse"/> class.
        /// </summary>
        public GetTicketItemTaxCollectionResponse()
            : base()
        {
        }
    }
}
