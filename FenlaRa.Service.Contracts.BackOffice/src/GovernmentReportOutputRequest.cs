/*
 * Request driving government report output: a date range, yard selection, a template id and type,
 * an output type, a base XPath, time zone data and many boolean filters. The constructor fills
 * most members with defaults, but IsIssued, IncludeTransferredTransactions, IncludeVoidedChecks
 * and IgnoreVoidedCheckTransferStatus are left at the language default false, PosiPayReportRange
 * stays null and Yards stays null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GovernmentReportOutputRequest : BaseRequest
    {
        public GovernmentReportOutputRequest()
        {
            // YardIds starts as an empty list, while the separate Yards list of
            // TemplateYardInformation is not created here.
            YardIds = new List<Guid>();
            StartDate = DateHelper.Now();
            EndDate = DateHelper.Now();
            ExcludeCustomersExemptFromCity = false;
            ExcludeCustomersExemptFromState = false;
            ExcludeExemptCommodities = false;
            IncludeAutomobilePurchasesOnly = false;
            UseThresholdValues = false;
            IncludeTicketHeaderDataOnly = false;
            SelectedTemplateId = Guid.Empty;
            // OutputType defaults to SelectionOutputType.Text, and TemplateType below defaults to
            // GovernmentReport.
            OutputType = SelectionOutputType.Text;
            ReportBaseXPath = string.Empty;
            // new TimeSpan(0) is zero ticks, the same value as TimeSpan.Zero, and is paired with
            // IsDaylightSavingsTime set to false.
            UtcOffset = new TimeSpan(0);
            IsDaylightSavingsTime = false;
            TemplateType = GovernmentReportTemplateType.GovernmentReport;
        }

        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

        [DataMember(IsRequired = true)]
        public bool ExcludeCustomersExemptFromCity { get; set; }

        [DataMember(IsRequired = true)]
        public bool ExcludeCustomersExemptFromState { get; set; }

        [DataMember(IsRequired = true)]
        public bool ExcludeExemptCommodities { get; set; }

        [DataMember(IsRequired = true)]
        public bool IncludeAutomobilePurchasesOnly { get; set; }

        [DataMember(IsRequired = true)]
        public bool IncludeTicketHeaderDataOnly { get; set; }

        [DataMember(IsRequired = true)]
        public SelectionOutputType OutputType { get; set; }

        [DataMember(IsRequired = true)]
        public string ReportBaseXPath { get; set; }

        [DataMember(IsRequired = true)]
        public Guid SelectedTemplateId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        [DataMember(IsRequired = true)]
        public bool UseThresholdValues { get; set; }
        
        [DataMember(IsRequired = true)]
        public List<Guid> YardIds { get; set; }

        [DataMember(IsRequired = true)]
        public TimeSpan UtcOffset { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDaylightSavingsTime { get; set; }

        [DataMember(IsRequired = true)]
        public GovernmentReportTemplateType TemplateType { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsIssued { get; set; }

        [DataMember(IsRequired = true)]
        public bool IncludeTransferredTransactions { get; set; }

        [DataMember(IsRequired = true)]
        public bool IncludeVoidedChecks { get; set; }

        [DataMember(IsRequired = true)]
        public bool IgnoreVoidedCheckTransferStatus { get; set; }

        /// <summary>
        /// Nullable, so null is a distinct state from every PosiPayReportRangeType value; the
        /// constructor leaves it null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public PosiPayReportRangeType? PosiPayReportRange { get; set; }

        /// <summary>
        /// Not initialized by the constructor, so code reading it must allow for null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<TemplateYardInformation> Yards { get; set; }
    }
}
