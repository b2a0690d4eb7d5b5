/*
 * Adds a RecordCount, starting at 0, to the closed-date ticket report response it inherits from.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTicketsByClosedDateExtendedResponse : GetTicketsByClosedDateReportResponse
    {
        public GetTicketsByClosedDateExtendedResponse()
        {
            RecordCount = 0;
        }

        [DataMember(IsRequired = true)]
        public int RecordCount { get; set; }
    }
}
