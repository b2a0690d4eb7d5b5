using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Defines a request object used by <see cref="IAddTicketHeadClosedLogRequestHandler"/> to process a
    /// "AddTicketHeadClosedLogRequest"
    /// </summary>
    public class AddTicketHeadClosedLogRequest : BaseRequest
    {
        public AddTicketHeadClosedLogRequest()
        {
            TicketHeadId = Guid.Empty;
            // DateClosed defaults to the local time the request object was built, not the time it
            // is handled.
            DateClosed = DateTime.Now;
        }

        /// <summary>
        /// TicketHeadId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        /// <summary>
        /// DateClosed
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime DateClosed { get; set; }
    }
}
