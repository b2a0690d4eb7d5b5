/*
 * Joins a ticket view list setting to a field used for sorting. SortOrder and Sequence are both
 * plain ints with no range or uniqueness check.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class TicketViewListSortingAndFieldXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid SettingsTicketViewListId { get; set; }
        public System.Guid TicketViewListFieldId { get; set; }
        public int SortOrder { get; set; }
        public int Sequence { get; set; }
    
        public virtual SettingsTicketViewList SettingsTicketViewList { get; set; }
        public virtual TicketViewListField TicketViewListField { get; set; }
    }
}
