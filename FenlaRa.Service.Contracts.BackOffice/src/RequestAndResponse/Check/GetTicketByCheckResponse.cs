namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Check
{
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice;

    /// <summary>
    /// Defines the <see cref="GetTicketByCheckResponse" />.
    /// This response used to get ticket information of a check.
    /// </summary>
    public class GetTicketByCheckResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetTicketByCheckResponse" /> class.</summary>
        public GetTicketByCheckResponse()
            : base()
        {
            // A blank ticket is set up front, so Ticket is not null when no ticket is found;
            // callers cannot tell absence by a null check.
            this.Ticket = new TicketInformation();
        }

        #region public members/properties

        /// <summary>
        /// Gets or sets the Ticket.
        /// Used to get the ticket that is associated with a given check.
        /// </summary>
        [DataMember(IsRequired = true)]
        public TicketInformation Ticket { get; set; }

        #endregion public members/properties
    }
}
