/*
 * Describes one drawer at a yard, with its type id, name, device id, a LastAtmSequence string,
 * status values, an optional currency and multi user and disabled flags, and gathers its
 * CashDrawers.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class Drawer
    {
        /// <summary>
        /// CashDrawers starts empty for a new drawer.
        /// </summary>
        public Drawer()
        {
            this.CashDrawers = new HashSet<CashDrawer>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid DrawerTypeId { get; set; }
        public string DrawerName { get; set; }
        public string DrawerDescription { get; set; }
        public string DeviceId { get; set; }
        public string LastAtmSequence { get; set; }
        /// <summary>
        /// Logable and CurrentDrawerStatus are ints with no range check here.
        /// </summary>
        public int Logable { get; set; }
        public int CurrentDrawerStatus { get; set; }
        public System.Guid YardId { get; set; }
        /// <summary>
        /// CurrencyId is optional; null means no currency is set on the drawer.
        /// </summary>
        public Nullable<System.Guid> CurrencyId { get; set; }
        public bool IsMultiUser { get; set; }
        public bool IsDisabled { get; set; }
    
        public virtual ICollection<CashDrawer> CashDrawers { get; set; }
        public virtual Currency Currency { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
