using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.TicketHead;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket
{
    /// <summary>
    /// Defines the <see cref="GetCustomerTicketsResponse" />.
    /// This response is used to get customer tickets.
    /// </summary>
    public class GetCustomerTicketsResponse : PaginatedResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetCustomerTicketsResponse"/> class.
        /// </summary>
        public GetCustomerTicketsResponse() : base()
        {
            // An empty list rather than null, so callers can enumerate results when nothing
            // matches.
            this.TicketHeadCollection = new List<BasicTicketHeadInformation>();
        }

        /// <summary>
        /// Gets or sets TicketHeadCollection.
        /// This is list of <see cref="BasicTicketHeadInformation"/> returned from Customer Tickets request.
        /// </summary>
        [DataMember(IsRequired=true)]
        public ICollection<BasicTicketHeadInformation> TicketHeadCollection { get; set; }
    }
}
