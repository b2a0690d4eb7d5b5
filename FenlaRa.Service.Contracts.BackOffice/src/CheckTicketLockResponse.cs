/*
 * Reports the lock state of a ticket, together with who holds the lock and on which workstation.
 * Both text fields start as empty strings rather than null.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CheckTicketLockResponse : BaseResponse
    {
        public CheckTicketLockResponse()
        {
            // Empty, not null, until the service fills in the lock holder.
            TicketLockedBy = string.Empty;
            TicketLockedWorkstation = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public ItemLockEnum ItemLockEnum { get; set; }

        [DataMember(IsRequired = true)]
        public string TicketLockedBy { get; set; }

        [DataMember(IsRequired = true)]
        public string TicketLockedWorkstation { get; set; }
    }
}
