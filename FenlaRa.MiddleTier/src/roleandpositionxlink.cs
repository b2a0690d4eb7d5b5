/*
 * Links one role to one position, so that positions gain roles many-to-many.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public class RoleAndPositionXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid PositionId { get; set; }
        public System.Guid RoleId { get; set; }
    
        public virtual Position Position { get; set; }
        public virtual Role Role { get; set; }
    }
}
