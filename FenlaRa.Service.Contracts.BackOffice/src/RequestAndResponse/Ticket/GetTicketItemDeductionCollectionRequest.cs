namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket
{
    using System;
    using System.Collections.Generic;    
    using System.Runtime.Serialization;

    /// <summary>
    /// Gets or sets the Get ticket item deduction collection request.
    /// </summary>
    public class GetTicketItemDeductionCollectionRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetTicketItemDeductionCollectionRequest"/> class.
        /// </summary>
        public GetTicketItemDeductionCollectionRequest()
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
