/*
 * Asks for ticket item logs between StartDate and EndDate; with no constructor, unset dates stay
 * DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTicketItemLogsByDateRangeRequest : BaseRequest
    {
        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }
    }
}
