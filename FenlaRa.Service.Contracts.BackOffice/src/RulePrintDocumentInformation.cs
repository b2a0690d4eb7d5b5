/*
 * Carries a print-document rule's result as a WCF data contract: the evaluation status and
 * message, the id of the report to print and the RuleDisplayOn values listed in PrintOn.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class RulePrintDocumentInformation
    {
        /// <summary>
        /// A new instance starts at StopTransaction with Guid.Empty as ReportId and an empty
        /// PrintOn list.
        /// </summary>
        public RulePrintDocumentInformation()
        {
            RuleStatus = RuleEvaluationStatus.StopTransaction;
            RuleMessage = string.Empty;
            ReportId = Guid.Empty;
            PrintOn = new List<RuleDisplayOn>();
        }

        [DataMember(IsRequired = true)]
        public RuleEvaluationStatus RuleStatus { get; set; }
        [DataMember(IsRequired = true)]
        public string RuleMessage { get; set; }
        [DataMember(IsRequired = true)]
        public Guid ReportId { get; set; }
        [DataMember(IsRequired = true)]
        public List<RuleDisplayOn> PrintOn { get; set; }
    }
}
