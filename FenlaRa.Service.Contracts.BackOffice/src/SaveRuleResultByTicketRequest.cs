/*
 * Request/response pair that sends one rule result for a ticket to be saved. The response adds
 * nothing.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SaveRuleResultByTicketRequest : BaseRequest
    {
        public SaveRuleResultByTicketRequest()
            : base()
        {
            // The request starts with an empty RuleResultByTicketInformation instead of null.
            RuleResultByTicketInfo = new RuleResultByTicketInformation();
        }

        [DataMember(IsRequired = true)]
        public RuleResultByTicketInformation RuleResultByTicketInfo { get; set; }
    }

    [DataContract]
    public class SaveRuleResultByTicketResponse : BaseResponse
    {
        public SaveRuleResultByTicketResponse()
            : base()
        { }
    }
}
