/*
 * Holds who locked a ticket, from which workstation and when, together with the ticket's id,
 * number and yard name.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;    
    using System.Runtime.Serialization;

    public class TicketUnlockViewerInformation
    {
        public TicketUnlockViewerInformation()
        {           
            this.Id = Guid.Empty;
            this.TicketNumber = 0;
            // TicketLockedOn and TicketLockedWorkstation start as null while the user and yard
            // names start empty, so callers reading them must handle null for the first two.
            this.TicketLockedOn = null;
            this.TicketLockedWorkstation = null;            
            this.TicketLockedUser = string.Empty;
            this.YardName = string.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string TicketLockedUser { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? TicketLockedOn { get; set; }
        [DataMember(IsRequired = true)]
        public string TicketLockedWorkstation { get; set; }
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
    }
}
