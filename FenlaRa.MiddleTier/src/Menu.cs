/*
 * Defines a menu grid by name, row and column counts and two type fields, with a creation date, an
 * optional modification date and an optional yard. It links to settings, tickets and buttons
 * through collections that the constructor starts as empty HashSets.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class Menu
    {
        public Menu()
        {
            this.LocalComputerSettings = new HashSet<LocalComputerSetting>();
            this.LocalComputerSettings1 = new HashSet<LocalComputerSetting>();
            this.TicketHeads = new HashSet<TicketHead>();
            this.MenuButtons = new HashSet<MenuButton>();
            this.MenuButtons1 = new HashSet<MenuButton>();
        }
    
        public System.Guid Id { get; set; }
        public string Name { get; set; }
        public int Rows { get; set; }
        public int Columns { get; set; }
        /// <summary>
        /// Type is a string and MenuType an int; both are stored independently and nothing here
        /// keeps them consistent.
        /// </summary>
        public string Type { get; set; }
        public int MenuType { get; set; }
        public System.DateTime DateCreated { get; set; }
        public Nullable<System.DateTime> DateModified { get; set; }
        public Nullable<System.Guid> YardId { get; set; }
    
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings { get; set; }
        public virtual ICollection<LocalComputerSetting> LocalComputerSettings1 { get; set; }
        public virtual ICollection<TicketHead> TicketHeads { get; set; }
        public virtual ICollection<MenuButton> MenuButtons { get; set; }
        public virtual ICollection<MenuButton> MenuButtons1 { get; set; }
    }
}
