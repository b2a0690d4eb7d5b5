/*
 * Returns the report rows as a list of ReportPrintedReceiptInformation, as one required member
 * added to BaseResponse.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetReceiptReportWithCustomerDetailsResponse : BaseResponse
    {
        public GetReceiptReportWithCustomerDetailsResponse()
	    {
            // Starts empty, so a report with no rows is an empty list.
            Data = new List<ReportPrintedReceiptInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportPrintedReceiptInformation> Data { get; set; }
    }
}
