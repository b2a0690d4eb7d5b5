/*
 * Places one ticket list field into a ticket view list: SettingsTicketViewListId and
 * TicketListFieldId name the two sides, and Sequence orders the entry. A new instance gets a fresh
 * Id, empty links and sequence 0.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContractAttribute]
    public class LocalComputerSettingsButtonViewInformation
    {
        public LocalComputerSettingsButtonViewInformation()
        {
            Id = Guid.NewGuid();
            SettingsTicketViewListId = Guid.Empty;
            TicketListFieldId = Guid.Empty;
            Sequence = 0;
        }

        [DataMember(IsRequired = true)] 
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)] 
        public Guid SettingsTicketViewListId { get; set; }
        [DataMember(IsRequired = true)] 
        public Guid TicketListFieldId { get; set; }
        [DataMember(IsRequired = true)] 
        public int Sequence { get; set; }
    }
}
