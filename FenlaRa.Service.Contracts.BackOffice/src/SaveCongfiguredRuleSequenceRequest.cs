/*
 * Request/response pair that sends a list of rules in quick form, for saving their sequence.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SaveCongfiguredRuleSequenceRequest : BaseRequest
    {
        public SaveCongfiguredRuleSequenceRequest()
            : base()
        {
            // The list starts empty, so callers can append rules directly. The response carries no
            // data of its own.
            Rules = new List<RuleQuickInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<RuleQuickInformation> Rules { get; set; }
    }

    [DataContract]
    public class SaveCongfiguredRuleSequenceResponse : BaseResponse
    {
        public SaveCongfiguredRuleSequenceResponse()
            : base()
        {
        }
    }
}
