/*
 * Request/response pair that fetches the rule result recorded for one ticket, identified by
 * TicketHeadId.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetRuleResultByTicketRequest : BaseRequest
    {
        public GetRuleResultByTicketRequest()
            : base()
        {
            // TicketHeadId starts as Guid.Empty, so the caller must set it.
            TicketHeadId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }
    }

    [DataContract]
    public class GetRuleResultByTicketResponse : BaseResponse
    {
        public GetRuleResultByTicketResponse()
            : base()
        {
            // The response starts with an empty RuleResultByTicketInformation instead of null. A
            // deserialized response holds what the message carried.
            RuleResultByTicketInfo = new RuleResultByTicketInformation();
        }

        [DataMember(IsRequired = true)]
        public RuleResultByTicketInformation RuleResultByTicketInfo { get; set; }
    }
}
