/*
 * Holds the result of evaluating a rule for a purchase item: a status, a message and the
 * certificates that are needed.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class RulePurchaseItemInformation
    {
        public RulePurchaseItemInformation()
        {
            // A new instance reports StopTransaction until a caller sets another status.
            RuleStatus = RuleEvaluationStatus.StopTransaction;
            RuleMessage = string.Empty;
        }

        /// <summary>
        /// Gets or sets the RuleStatus.
        /// </summary>
        /// <value>
        /// The RuleStatus.
        /// </value>
        [DataMember(IsRequired = true)]
        public RuleEvaluationStatus RuleStatus { get; set; }

        [DataMember(IsRequired = true)]
        public string RuleMessage { get; set; }

        /// <summary>
        /// The constructor does not set this list, so it is null until filled.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<CertificateNeededInformation> NeededCertificateTypes { get; set; }
    }
}
