namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket
{
    using System;
    using System.Collections.Generic;    
    using System.Runtime.Serialization;

    /// <summary>
    /// Gets or sets the GetTicketItemTaxCollectionRequest get ticket item tax collection request.
    /// </summary>
    public class GetTicketItemTaxCollectionRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetTicketItemTaxCollectionRequest"/> class.
        /// </summary>
        public GetTicketItemTaxCollectionRequest()
            : base()
        {
            // The list starts empty rather than null; an empty list names no tickets.
            this.TicketHeadIds = new List<Guid>();
        }

        #region public members/properties

        /// <summary>
        /// Gets or sets the TicketHeadIds.
        /// </summary>
        [DataMember]
        public List<Guid> TicketHeadIds { get; set; }

        #endregion public members/properties
    }
}
