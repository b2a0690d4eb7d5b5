namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket
{
    using System;
    using System.Collections.Generic;    
    using System.Runtime.Serialization;

    /// <summary>
    /// Gets or sets the GetTicketItemCollectionRequest get ticket collection request.
    /// </summary>
    public class GetTicketItemCollectionRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetTicketItemCollectionRequest"/> class.
        /// </summary>
        public GetTicketItemCollectionRequest()
            : base()
        {
            // The list starts empty rather than null; an empty list names no tickets.
            this.TicketHeadIds = new List<Guid>();
        }

        #region public members/properties

        /// <summary>
        /// Gets or sets the ticket collection ids.
        /// </summary>
        [DataMember]        
        public List<Guid> TicketHeadIds { get; set; }

        #endregion public members/properties
    }
}
