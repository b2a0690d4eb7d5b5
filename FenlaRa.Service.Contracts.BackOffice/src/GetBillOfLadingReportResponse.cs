/*
 * Response carrying a single bill of lading print item rather than a list.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetBillOfLadingReportResponse : BaseResponse
    {
        public GetBillOfLadingReportResponse() : base()
        {
            // Preset to an empty BillOfLadingPrintInformation so ReportItem is not null on a new
            // response.
            ReportItem = new BillOfLadingPrintInformation();
        }

        [DataMember(IsRequired = true)]
        public BillOfLadingPrintInformation ReportItem { get; set; }
    }
}
