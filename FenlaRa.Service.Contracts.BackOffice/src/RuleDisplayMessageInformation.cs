/*
 * Pairs a rule evaluation status with a message text as a WCF data contract. A new instance
 * defaults to StopTransaction with an empty message.
 */
using System.Runtime.Serialization;


namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class RuleDisplayMessageInformation
    {
        public RuleDisplayMessageInformation()
        {
            RuleStatus = RuleEvaluationStatus.StopTransaction;
            RuleMessage = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public RuleEvaluationStatus RuleStatus { get; set; }
        [DataMember(IsRequired = true)]
        public string RuleMessage { get; set; }
    }
}
