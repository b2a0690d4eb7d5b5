/*
 * Reply to the sales order report request, with one SalesOrderPrintReportInformation per item in a
 * list the constructor starts empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetSalesOrderReportResponse : BaseResponse
    {
        public GetSalesOrderReportResponse()
        {
            ReportItems = new List<SalesOrderPrintReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<SalesOrderPrintReportInformation> ReportItems { get; set; }
    }
}
