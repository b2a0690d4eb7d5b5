/*
 * Reply to the receipt report request, carrying one ReportPrintedReceiptInformation per report
 * item in a list the constructor starts empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetReceiptReportResponse : BaseResponse
    {
        public GetReceiptReportResponse()
        {
            ReportItems = new List<ReportPrintedReceiptInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportPrintedReceiptInformation> ReportItems { get; set; }
    }
}
