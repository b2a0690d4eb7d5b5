/*
 * Ticket status report reply plus a RecordCount starting at 0; base TicketStatus is created first.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class TicketStatusExtendedResponse : TicketStatusReportResponse
    {
        public TicketStatusExtendedResponse()
        {
            RecordCount = 0;
        }

        [DataMember(IsRequired = true)]
        public int RecordCount { get; set; }
    }
}
