/*
 * Holds the report as one required member of type ReportInformation of
 * SalesScaleWeightOverridesReportInformation, added to what BaseResponse carries.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Response to get the sales scale weight overrides report.
    /// </summary>
    public class GetSalesScaleWeightOverridesReportResponse : BaseResponse
    {
        public GetSalesScaleWeightOverridesReportResponse()
        {
            // A new empty report object is created here, so ReportItems is not null on a fresh
            // response and readers need no null check before the service fills it.
            ReportItems = new ReportInformation<SalesScaleWeightOverridesReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<SalesScaleWeightOverridesReportInformation> ReportItems { get; set; }
    }
}
