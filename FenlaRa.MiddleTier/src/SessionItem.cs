/*
 * One entry in a Session that points at an item by ItemId, with SessionItemType as an integer
 * code; SessionId and Session tie it back to its owner.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenlaRa.MiddleTier
{
    public class SessionItem
    {
        public System.Guid Id { get; set; }
        public System.Guid SessionId { get; set; }
        public int SessionItemType { get; set; }
        public System.Guid ItemId { get; set; }
    
        public virtual Session Session { get; set; }
    }
}
