/*
 * Returns the inner closed drawer report inside ReportInformation of
 * CashierReport01SelectionInformation, as one required member added to BaseResponse.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetInnerClosedDrawerReportResponse : BaseResponse
    {
        public GetInnerClosedDrawerReportResponse()
        {
            // Created empty, so the property is not null on a fresh response.
            InnerReportClosedDrawer = new ReportInformation<CashierReport01SelectionInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<CashierReport01SelectionInformation> InnerReportClosedDrawer { get; set; }
    }
}
