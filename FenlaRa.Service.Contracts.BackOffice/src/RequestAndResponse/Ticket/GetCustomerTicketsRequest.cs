using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket
{
    /// <summary>
    /// Defines the <see cref="GetCustomerTicketsRequest" />.
    /// This request used to get customer tickets.
    /// </summary>
    public class GetCustomerTicketsRequest : PaginatedRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetCustomerTicketsRequest"/> class.
        /// </summary>
        public GetCustomerTicketsRequest() : base()
        {
            // Guid.Empty marks an unset customer; assign a real id before sending.
            this.CustomerId = Guid.Empty;
            // An empty collection rather than null, so the required member always serializes.
            this.YardIdCollection = new Collection<Guid>();
            this.IsShowAll = false;
            this.SearchTerm = string.Empty;
            // Both flags default off, and SearchTerm is empty so no text filter is applied.
            this.IsForShipmentAssociation = false;
        }

        /// <summary>
        /// Gets or sets CustomerId.
        /// Used to find the customer with the given CustomerId in customer tickets collection.
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Gets or sets IsShowAll.
        /// Used to find customer ticket collection in the yard collection.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsShowAll { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether all tickets which are not associated with a shipment should be retrieved.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsForShipmentAssociation { get; set; }

        /// <summary>
        /// Gets or sets SearchTerm.
        /// Used to filter the search.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string SearchTerm { get; set; }

        /// <summary>
        /// Gets or sets YardIdCollection.
        /// Used to find customer ticket collection in the yard collection.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ICollection<Guid> YardIdCollection { get; set; }
    }
}
