/*
 * Reply holding one ReportQuickInformation record, created empty by the constructor so ReportInfo
 * is non-null on a fresh response.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetReportInfoResponse : BaseResponse
    {
        public GetReportInfoResponse()
        {
            ReportInfo = new ReportQuickInformation();
        }

        [DataMember(IsRequired = true)]
        public ReportQuickInformation ReportInfo { get; set; }
    }
}
