/*
 * Request for tickets by approval user within a date range. Both bounds are required, and the
 * constructor sets each one with its own DateHelper.Now() call.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTicketsByApprovalUserRequest : RequestAndResponse.BaseRequest
    {
        public GetTicketsByApprovalUserRequest()
        {
            this.StartDate = DateHelper.Now();
            this.EndDate = DateHelper.Now();
        }

        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }
    }
}
