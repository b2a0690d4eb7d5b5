namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket
{
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information.TicketHead;

    /// <summary>
    /// Gets or sets the Get basic ticket head with ticket items response.
    /// </summary>
    public class GetBasicTicketHeadWithTicketItemsResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetBasicTicketHeadWithTicketItemsResponse"/> class.
        /// </summary>
        public GetBasicTicketHeadWithTicketItemsResponse()
            : base()
        {
            // A blank ticket head is set up front, so TicketHead is not null when the service does
            // not fill it.
            this.TicketHead = new BasicTicketHeadInformation();
        }

        #region public members/properties

        /// <summary>
        /// Gets or sets the basic ticket head information.
        /// </summary>
        [DataMember(IsRequired = true)]
        public BasicTicketHeadInformation TicketHead { get; set; }

        #endregion public members/properties
    }
}
