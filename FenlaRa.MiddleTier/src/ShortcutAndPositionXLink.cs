/*
 * Joins one Shortcut to one Position, so a shortcut can be offered to several positions, each link
 * holding both keys.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenlaRa.MiddleTier
{
    public class ShortcutAndPositionXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid ShortcutId { get; set; }
        public System.Guid PositionId { get; set; }
    
        public virtual Position Position { get; set; }
        public virtual Shortcut Shortcut { get; set; }
    }
}
