using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Defines a response object returned by <see cref="IPurchaseOrderStatusReportRequestHandler"/> 
    /// to a "PurchaseOrderStatusReportRequest" request.
    /// </summary>
    public class PurchaseOrderStatusReportResponse : BaseResponse
    {
        public PurchaseOrderStatusReportResponse()
        {
            // Created up front so the required result is present even when no purchase orders
            // match.
            ReportData = new ReportInformation<PurchaseOrderStatusReportInformation>();
        }

        /// <summary>
        /// Report results
        /// </summary>
        [DataMember(IsRequired = true)]
        public ReportInformation<PurchaseOrderStatusReportInformation> ReportData { get; set; }
    }
}
