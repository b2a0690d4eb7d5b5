/*
 * Request/response pair that sends one rule id and the events associated with it for saving.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SaveRuleRequest : BaseRequest
    {
        public SaveRuleRequest()
            : base()
        {
            // RuleId starts as Guid.Empty and the event list starts empty, so the caller fills
            // both. The response carries no data of its own.
            RuleId = Guid.Empty;
            EventsToSave = new List<RuleAssociatedEventInformation>();
        }

        [DataMember(IsRequired = true)]
        public Guid RuleId { get; set; }

        [DataMember(IsRequired = true)]
        public List<RuleAssociatedEventInformation> EventsToSave { get; set; }
    }

    [DataContract]
    public class SaveRuleResponse : BaseResponse
    {
        public SaveRuleResponse()
            : base()
        {
        }
    }
}
