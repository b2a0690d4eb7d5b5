/*
 * Reply for the invalid required field log report. It returns two lists: DateRange, holding
 * ReportExtendedDateInfo entries, and TicketHeadCollection, holding
 * GovernmentReportInvalidRequiredFieldLogReportInformation entries. The constructor creates both
 * empty, so an unfilled reply comes back with two empty lists rather than nulls.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportInvalidRequiredFieldLog
{
    public class GetGovernmentReportInvalidRequiredFieldLogReportResponse : BaseResponse
    {
        public GetGovernmentReportInvalidRequiredFieldLogReportResponse()
        {
            DateRange = new List<ReportExtendedDateInfo>();
            TicketHeadCollection = new List<GovernmentReportInvalidRequiredFieldLogReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportExtendedDateInfo> DateRange { get; set; }

        [DataMember(IsRequired = true)]
        public List<GovernmentReportInvalidRequiredFieldLogReportInformation> TicketHeadCollection { get; set; }
    }
}
