/*
 * Request/response pair for saving one configured rule. It carries the rule id, the configuration
 * id, the sequence, the disabled flag, the category, the event type and a parameter list. The
 * response adds nothing.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SaveConfiguredRuleRequest : BaseRequest
    {
        public SaveConfiguredRuleRequest()
            :base()
        {
            // Defaults for a request built in code: RuleId is a fresh random Guid while
            // RuleConfigurationId is Guid.Empty. The category is System, the event type is All,
            // the sequence is 0 and the parameter list is an empty ParameterList.
            // DataContractSerializer does not run this constructor on deserialization.
            RuleId = Guid.NewGuid();
            RuleConfigurationId = Guid.Empty;
            Sequence = 0;
            IsDisabled = false;
            RuleCategory = RuleCategory.System;
            RuleEventType = RuleEventType.All;
            ParameterList = new ParameterList();
        }

        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        [DataMember(IsRequired = true)]
        public ParameterList ParameterList { get; set; }

        [DataMember(IsRequired = true)]
        public RuleCategory RuleCategory { get; set; }

        [DataMember(IsRequired = true)]
        public Guid RuleConfigurationId { get; set; }

        [DataMember(IsRequired = true)]
        public RuleEventType RuleEventType { get; set; }

        [DataMember(IsRequired = true)]
        public Guid RuleId { get; set; }

        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }
    }

    [DataContract]
    public class SaveConfiguredRuleResponse : BaseResponse
    {
        public SaveConfiguredRuleResponse()
            : base()
        {
        }
    }
}
