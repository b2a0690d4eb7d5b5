/*
 * Bundles the voided-item rows, wrapped in the generic ReportInformation container, with a list of
 * basic void reasons for the same report.
 */
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class VoidedItemsReportInformation
    {
        public VoidedItemsReportInformation()
        {
            // Both members are allocated up front, so a fresh report never has them null; callers
            // fill them in place.
            VoidedItemsInformationList = new ReportInformation<VoidedItemsInformation>();
            BasicVoidReasonInformationList = new List<BasicVoidReasonInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<VoidedItemsInformation> VoidedItemsInformationList { get; set; }

        [DataMember(IsRequired = true)]
        public List<BasicVoidReasonInformation> BasicVoidReasonInformationList { get; set; }
    }
}
