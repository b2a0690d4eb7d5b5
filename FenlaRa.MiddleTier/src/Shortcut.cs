/*
 * A named launcher entry holding an application path or URL, an icon as raw bytes and a disabled
 * flag, assigned to positions through ShortcutAndPositionXLinks, which starts empty.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public class Shortcut
    {
        public Shortcut()
        {
            this.ShortcutAndPositionXLinks = new HashSet<ShortcutAndPositionXLink>();
        }
    
        public System.Guid Id { get; set; }
        public string Name { get; set; }
        public string AppPathOrUrl { get; set; }
        public byte[] IconImage { get; set; }
        public bool IsDisabled { get; set; }
    
        public virtual ICollection<ShortcutAndPositionXLink> ShortcutAndPositionXLinks { get; set; }
    }
}
