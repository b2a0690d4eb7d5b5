/*
 * Asks for the tickets of several customers between two dates, narrowed by a list of integer
 * ticket status codes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTicketsByCustomersRequest : BaseRequest
    {
        public GetTicketsByCustomersRequest()
        {
            // Both lists start empty, so ids and codes can be added without a null check.
            CustomerIds = new List<Guid>();
            TicketStatusList = new List<int>();
        }

        [DataMember(IsRequired = true)]
        public List<Guid> CustomerIds { get; set; }

        /// <summary>
        /// Left at DateTime.MinValue unless assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

        [DataMember(IsRequired = true)]
        public List<int> TicketStatusList { get; set; }
    }
}
