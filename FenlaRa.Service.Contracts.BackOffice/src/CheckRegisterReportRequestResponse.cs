/*
 * Pairs a check register report request with its response. The request carries a list of report
 * parameters. The response returns the report rows in the generic ReportInformation container,
 * typed to CheckRegisterReportInformation. Both constructors give their member an empty starting
 * value, so a newly built request or response has no null member.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
#region references
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
#endregion

    public class CheckRegisterReportRequest : BaseRequest
    {
        public CheckRegisterReportRequest() { Parameters = new List<ReportParameterInformation>(); }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }

    public class CheckRegisterReportResponse : BaseResponse
    {
        public CheckRegisterReportResponse() { ReportItems = new ReportInformation<CheckRegisterReportInformation>(); }

        [DataMember(IsRequired = true)]
        public ReportInformation<CheckRegisterReportInformation> ReportItems { get; set; }
    }


}
