/*
 * Adds paging fields to the ticket status report request.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class TicketStatusExtendedRequest : TicketStatusReportRequest
    {
        public TicketStatusExtendedRequest()
        {
            // Parameters is already an empty list from the base constructor; the paging fields
            // then start at 0 and false.
            CurrentPage = 0;
            Take = 0;
            GetRecordCount = false;
        }

        [DataMember(IsRequired = true)]
        public int CurrentPage { get; set; }

        [DataMember(IsRequired = true)]
        public int Take { get; set; }

        [DataMember(IsRequired = true)]
        public bool GetRecordCount { get; set; }
    }
}
