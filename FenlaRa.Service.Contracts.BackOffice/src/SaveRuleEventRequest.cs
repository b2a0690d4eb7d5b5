/*
 * Request/response pair that sends one rule event type and the rules associated with it for
 * saving.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SaveRuleEventRequest : BaseRequest
    {
        public SaveRuleEventRequest()
            : base()
        {
            // Only the list is created here. RuleEventType is left at the enum's default zero
            // value until the caller sets it.
            RulesToSave = new List<RuleEventAssociatedRuleInformation>();
        }

        [DataMember(IsRequired = true)]
        public RuleEventType RuleEventType { get; set; }

        [DataMember(IsRequired = true)]
        public List<RuleEventAssociatedRuleInformation> RulesToSave { get; set; }
    }

    [DataContract]
    public class SaveRuleEventResponse : BaseResponse
    {
        public SaveRuleEventResponse()
            : base()
        {
        }
    }
}
