/*
 * Reply to the state by county or zip report request, holding StateByCountyOrZipReportInformation
 * rows in a ReportInformation wrapper that the constructor creates, so ReportData is non-null for
 * this class and StateByCountyOrZipExtendedResponse alike.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class StateByCountyOrZipReportResponse : BaseResponse
    {
        public StateByCountyOrZipReportResponse()
        {
            ReportData = new ReportInformation<StateByCountyOrZipReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<StateByCountyOrZipReportInformation> ReportData { get; set; }
    }
}
