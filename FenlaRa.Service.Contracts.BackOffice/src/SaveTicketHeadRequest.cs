/*
 * Save request wrapping one ticket on top of SessionUpdateRequest; the constructor creates the
 * ticket empty for callers to fill.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveTicketHeadRequest : SessionUpdateRequest
    {
        public SaveTicketHeadRequest()
        {
            Ticket = new TicketInformation();
        }

        [DataMember(IsRequired = true)]
        public TicketInformation Ticket { get; set; }
    }
}
