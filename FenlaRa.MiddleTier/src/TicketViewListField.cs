/*
 * Describes a field that ticket view lists can use, with flags for showing it as a button or a
 * sort key in shipping and buying lists. It also holds the button and sorting links that refer to
 * it, and both sets start empty.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class TicketViewListField
    {
        public TicketViewListField()
        {
            this.TicketViewListButtonAndFieldXLinks = new HashSet<TicketViewListButtonAndFieldXLink>();
            this.TicketViewListSortingAndFieldXLinks = new HashSet<TicketViewListSortingAndFieldXLink>();
        }
    
        public System.Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The four flags are independent, so any mix, including all false, is accepted.
        /// </summary>
        public bool IsShippingButton { get; set; }
        public bool IsShippingSort { get; set; }
        public bool IsBuyingButton { get; set; }
        public bool IsBuyingSort { get; set; }
    
        public virtual ICollection<TicketViewListButtonAndFieldXLink> TicketViewListButtonAndFieldXLinks { get; set; }
        public virtual ICollection<TicketViewListSortingAndFieldXLink> TicketViewListSortingAndFieldXLinks { get; set; }
    }
}
