/*
 * Carries a payment rule's result as a WCF data contract: the evaluation status and message, a
 * payment method, a payment amount limit and the commodity or commodity group id it applies to.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class RulePaymentInformation
    {
        /// <summary>
        /// A new instance defaults to StopTransaction, PaymentMethod.None, a zero limit and
        /// Guid.Empty.
        /// </summary>
        public RulePaymentInformation()
        {
            RuleStatus = RuleEvaluationStatus.StopTransaction;
            RuleMessage = string.Empty;
            PaymentMethod = PaymentMethod.None;
            PaymentAmountLimit = 0;
            CommodityOrCommodityGroupId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public RuleEvaluationStatus RuleStatus { get; set; }
        [DataMember(IsRequired = true)]
        public string RuleMessage { get; set; }
        [DataMember(IsRequired = true)]
        public PaymentMethod PaymentMethod { get; set; }
        [DataMember(IsRequired = true)]
        public decimal PaymentAmountLimit { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CommodityOrCommodityGroupId { get; set; }
    }
}
