namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Gets or sets the Get basic ticket head with ticket items request model.
    /// </summary>
    public class GetBasicTicketHeadWithTicketItemsRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetBasicTicketHeadWithTicketItemsRequest"/> class.
        /// </summary>
        public GetBasicTicketHeadWithTicketItemsRequest()
            : base()
        {
            // Guid.Empty marks an unset ticket head; assign the id before sending.
            this.TicketHeadId = Guid.Empty;
        }

        #region public members/properties

        /// <summary>
        /// Gets or sets the ticket head id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        #endregion public members/properties
    }
}
