/*
 * Reply to the ticket status report request, holding TicketStatusReportInformation rows in a
 * ReportInformation wrapper named TicketStatus, created by the constructor so it is non-null on a
 * fresh response.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class TicketStatusReportResponse : BaseResponse
    {
        public TicketStatusReportResponse()
        {
            TicketStatus = new ReportInformation<TicketStatusReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<TicketStatusReportInformation> TicketStatus { get; set; }
    }
}
