/*
 * Request naming the rule configuration to delete by its id, which stays Guid.Empty until a caller
 * sets it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeleteRuleRequest : BaseRequest
    {
        public DeleteRuleRequest() : base()
        {
            RuleConfigurationId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid RuleConfigurationId{ get; set; }
    }
}
