namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;        

    /// <summary>
    /// Defines the <see cref="GetTicketCollectionRequest" />.
    /// This request used to get the tickets collection with additional information.
    /// </summary>
    public class GetTicketCollectionRequest : SearchRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetTicketCollectionRequest" /> class.</summary>
        public GetTicketCollectionRequest()
            : base()
        {
            // A random YardId matches no yard, so callers must set it unless ShowAllYards is used.
            this.YardId = Guid.NewGuid();
            // Both dates default to now, giving a near-empty range until the caller sets them.
            this.StartDate = DateHelper.Now();
            this.EndDate = DateHelper.Now();
            // Empty lists are set rather than null so the required members always serialize.
            this.CustomerIds = new List<Guid>();
            this.TicketStatuses = new List<TicketHeaderStatus>();
            // This YardId is separate from BaseRequest.YardId, as the remark below notes; keep the
            // two apart when changing either.
            this.ShowAllYards = false;
        }

        #region public members/properties

        /// <summary>
        /// Gets or sets the customer ids.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> CustomerIds { get; set; }

        /// <summary>
        /// Gets or sets the EndDate of the date range to find a ticket in.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether all yards is to be shown in the response.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool ShowAllYards { get; set; }

        /// <summary>
        /// Gets or sets the StartDate of the date range to find a ticket in.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Gets or sets the ticket statuses.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<TicketHeaderStatus> TicketStatuses { get; set; }

        /// <summary>
        /// Gets or sets the Yard Id this request is associated with as defined in the GUI Application.
        /// </summary>
        /// <remarks>
        /// There is a <see cref="BaseRequest.YardId"/>. However, it is being used for another purpose.
        /// </remarks>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        #endregion public members/properties
    }
}
