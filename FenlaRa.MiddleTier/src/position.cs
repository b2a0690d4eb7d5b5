/*
 * Defines a position that users hold. Roles, shortcuts, user menu items, users and user-per-yard
 * assignments attach to it through link objects. The position's own data is a name, a description
 * and two flags.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public class Position
    {
        /// <summary>
        /// Creates all five link collections empty, so code can add links to a new position without
        /// null checks.
        /// </summary>
        public Position()
        {
            this.RoleAndPositionXLinks = new HashSet<RoleAndPositionXLink>();
            this.ShortcutAndPositionXLinks = new HashSet<ShortcutAndPositionXLink>();
            this.UserAndPositionXLinks = new HashSet<UserAndPositionXLink>();
            this.UserMenuItemAndPositionXLinks = new HashSet<UserMenuItemAndPositionXLink>();
            this.UserPositionYardXLinks = new HashSet<UserPositionYardXLink>();
        }
        public System.Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// IsDisabled and IsExternalUser are independent flags. Nothing here stops both from being
        /// set.
        /// </summary>
        public bool IsDisabled { get; set; }
        public bool IsExternalUser { get; set; }
    
        public virtual ICollection<RoleAndPositionXLink> RoleAndPositionXLinks { get; set; }
        public virtual ICollection<ShortcutAndPositionXLink> ShortcutAndPositionXLinks { get; set; }
        public virtual ICollection<UserAndPositionXLink> UserAndPositionXLinks { get; set; }
        public virtual ICollection<UserMenuItemAndPositionXLink> UserMenuItemAndPositionXLinks { get; set; }
        public virtual ICollection<UserPositionYardXLink> UserPositionYardXLinks { get; set; }
    }
}
