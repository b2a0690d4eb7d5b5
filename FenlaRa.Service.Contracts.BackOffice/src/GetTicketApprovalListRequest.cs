/*
 * Request for one approval list by Id, which starts as Guid.Empty and is not marked required.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTicketApprovalListRequest : RequestAndResponse.BaseRequest
    {
        public GetTicketApprovalListRequest()
        {
            this.Id = System.Guid.Empty;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid Id { get; set; }
    }
}
