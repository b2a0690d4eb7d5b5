namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Gets or sets the Update ticket head currency request model.
    /// </summary>
    public class UpdateTicketHeadCurrencyRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateTicketHeadCurrencyRequest"/> class.
        /// </summary>
        public UpdateTicketHeadCurrencyRequest()
            : base()
        {
            // Both ids start as Guid.Empty and must be assigned; the currency id is the one
            // applied to the ticket head.
            this.TicketHeadId = Guid.Empty;
            this.CurrencyId = Guid.Empty;
        }

        #region public members/properties

        /// <summary>
        /// Gets or sets the ticket head id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        /// <summary>
        /// Gets or sets the currency id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CurrencyId { get; set; }

        #endregion public members/properties
    }
}
