/*
 * Result of a rules evaluation: an overall status, counts of rules found and failed, the AP line
 * items returned, and separate lists of payment, print document, display message and purchase item
 * rules. A new response has status Ok, zero counts and empty lists, so a response that nothing
 * fills reads as a successful evaluation with nothing to act on.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class EvaluateRulesResponse : BaseResponse
    {
        public EvaluateRulesResponse()
        {
            // StatusLevel starts at Ok rather than a failure value, so code filling this response
            // has to set it explicitly when an evaluation goes wrong.
            StatusLevel = RuleEvaluationStatus.Ok;
            ApLineItems = new List<AccountPayableLineItemInformation>();
            PaymentRules = new List<RulePaymentInformation>();
            PrintDocumentRules = new List<RulePrintDocumentInformation>();
            DisplayMessageRules = new List<RuleDisplayMessageInformation>();
            PurchaseItemRules = new List<Information.RulePurchaseItemInformation>();
            // RulesFound and RulesFailed are plain ints with no link to the list sizes, and
            // nothing in this class keeps them in step with the rule lists.
            RulesFound = 0;
            RulesFailed = 0;
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public FenlaRa.Service.Contracts.BackOffice.RuleEvaluationStatus StatusLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<AccountPayableLineItemInformation> ApLineItems { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<RulePaymentInformation> PaymentRules { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<RulePrintDocumentInformation> PrintDocumentRules { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<RuleDisplayMessageInformation> DisplayMessageRules { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public int RulesFound { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public int RulesFailed { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<FenlaRa.Service.Contracts.BackOffice.Information.RulePurchaseItemInformation> PurchaseItemRules { get; set; }
    }
}
