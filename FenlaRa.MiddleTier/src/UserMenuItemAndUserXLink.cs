/*
 * Joins one UserMenuItem to one User and records that user's use of it: the last access time, an
 * access count and a position in the list.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class UserMenuItemAndUserXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid UserMenuItemId { get; set; }
        public System.Guid UserId { get; set; }
        /// <summary>
        /// LastAccess is nullable, so it stays null until a time is set, while AccessCount and
        /// PositionInList start at zero.
        /// </summary>
        public Nullable<System.DateTime> LastAccess { get; set; }
        public int AccessCount { get; set; }
        public int PositionInList { get; set; }
    
        public virtual User User { get; set; }
        public virtual UserMenuItem UserMenuItem { get; set; }
    }
}
