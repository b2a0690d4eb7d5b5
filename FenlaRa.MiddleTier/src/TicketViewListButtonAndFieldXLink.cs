/*
 * Joins a ticket view list setting to a field at a Sequence position. The key is named
 * TicketListFieldId while its object is TicketViewListField.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class TicketViewListButtonAndFieldXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid SettingsTicketViewListId { get; set; }
        public System.Guid TicketListFieldId { get; set; }
        /// <summary>
        /// Plain int, so duplicate positions within one list are not rejected here.
        /// </summary>
        public int Sequence { get; set; }
    
        public virtual SettingsTicketViewList SettingsTicketViewList { get; set; }
        public virtual TicketViewListField TicketViewListField { get; set; }
    }
}
