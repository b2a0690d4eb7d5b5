/*
 * Describes one menu entry: a name, a caption, controller and view names, an icon as raw bytes or
 * as a brush resource key, and two flags. It also holds the link records that join the entry to
 * positions and to users.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class UserMenuItem
    {
        /// <summary>
        /// Starts both link collections as empty HashSets so links can be added at once. IconImage
        /// and the strings stay null until set.
        /// </summary>
        public UserMenuItem()
        {
            this.UserMenuItemAndPositionXLinks = new HashSet<UserMenuItemAndPositionXLink>();
            this.UserMenuItemAndUserXLinks = new HashSet<UserMenuItemAndUserXLink>();
        }
    
        public System.Guid Id { get; set; }
        public string Name { get; set; }
        public string Caption { get; set; }
        public string ControllerName { get; set; }
        public string ViewName { get; set; }
        public byte[] IconImage { get; set; }
        public string IconBrushResource { get; set; }
        public bool IsDisabled { get; set; }
        public bool UserModified { get; set; }
    
        public virtual ICollection<UserMenuItemAndPositionXLink> UserMenuItemAndPositionXLinks { get; set; }
        public virtual ICollection<UserMenuItemAndUserXLink> UserMenuItemAndUserXLinks { get; set; }
    }
}
