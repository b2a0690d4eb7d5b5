/*
 * Request filtering by a StartDate to EndDate range, a list of integer ticket status codes and a
 * list of customer account group Guids; both lists start empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetCustomersByTicketsRequest : BaseRequest
    {
        public GetCustomersByTicketsRequest()
        {
            TicketStatusList = new List<int>();
            CustomerAccountGroupFilter = new List<Guid>();
        }

        /// <summary>
        /// The dates get no constructor default, so unset ones stay at DateTime.MinValue.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

        [DataMember(IsRequired = true)]
        public List<int> TicketStatusList { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> CustomerAccountGroupFilter { get; set; }
    }
}
