/*
 * Response carrying delivery ticket print data as a plain list of items, unlike the report
 * responses that use a ReportInformation wrapper.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetDeliveryTicketReportResponse : BaseResponse
    {
        public GetDeliveryTicketReportResponse() : base()
        {
            // Starts empty so ReportItems is never null on a new response.
            ReportItems = new List<DeliveryTicketPrintReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<DeliveryTicketPrintReportInformation> ReportItems { get; set; }
    }
}
