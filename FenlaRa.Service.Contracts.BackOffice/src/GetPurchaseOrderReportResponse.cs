/*
 * Response carrying the rows of a purchase order print report, in a required list that the
 * constructor creates empty.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPurchaseOrderReportResponse : RequestAndResponse.BaseResponse
    {
        public GetPurchaseOrderReportResponse()
        {
            this.ReportItems = new List<PurchaseOrderPrintReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<PurchaseOrderPrintReportInformation> ReportItems { get; set; }
    }
}
