namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket
{
    using FenlaRa.Service.Contracts.BackOffice.Information.TicketItem;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

    /// <summary>
    /// Gets or sets the Get ticket item deduction collection response.
    /// </summary>
    public class GetTicketItemDeductionCollectionResponse : GetCollectionResponse<TicketItemDeductionInformation>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetTicketItemDeductionCollectionResponse"/> class.
        /// </summary>
        public GetTicketItemDeductionCollectionResponse()
            : base()
        {
        }
    }
}
