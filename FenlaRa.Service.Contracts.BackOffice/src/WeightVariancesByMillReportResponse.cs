/*
 * Returns the weight variances by mill report rows in a
 * ReportInformation<WeightVariancesByMillReportInformation> wrapper. The constructor creates the
 * wrapper empty, so ReportData is not null straight after construction.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class WeightVariancesByMillReportResponse : BaseResponse
    {
        public WeightVariancesByMillReportResponse()
        {
            ReportData = new ReportInformation<WeightVariancesByMillReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<WeightVariancesByMillReportInformation> ReportData { get; set; }
    }
}
