/*
 * Stores how one ticket list view is shown under a Setting: TicketView and ViewStyle as integer
 * codes, three display filters, and two collections of button/field and sorting/field links that
 * shape the list.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public class SettingsTicketViewList
    {
        public SettingsTicketViewList()
        {
            // Both link collections start empty, so a new view list can gather buttons and sort
            // fields without a null check.
            this.TicketViewListButtonAndFieldXLinks = new HashSet<TicketViewListButtonAndFieldXLink>();
            this.TicketViewListSortingAndFieldXLinks = new HashSet<TicketViewListSortingAndFieldXLink>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid SettingsId { get; set; }
        public int TicketView { get; set; }
        public int ViewStyle { get; set; }
        public bool CurrentDateOnly { get; set; }
        public bool ThisScaleOnly { get; set; }
        public bool DisplayCustomerImage { get; set; }
    
        public virtual Setting Setting { get; set; }
        public virtual ICollection<TicketViewListButtonAndFieldXLink> TicketViewListButtonAndFieldXLinks { get; set; }
        public virtual ICollection<TicketViewListSortingAndFieldXLink> TicketViewListSortingAndFieldXLinks { get; set; }
    }
}
