/*
 * Joins one UserMenuItem to one Position. It stores both Guid keys beside references to the two
 * records, and setting a key does not update its reference.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class UserMenuItemAndPositionXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid UserMenuItemId { get; set; }
        public System.Guid PositionId { get; set; }
    
        public virtual Position Position { get; set; }
        public virtual UserMenuItem UserMenuItem { get; set; }
    }
}
