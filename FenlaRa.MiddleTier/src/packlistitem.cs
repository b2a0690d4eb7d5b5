/*
 * Holds one line of a pack list, a count of units of one pack against one contract item. Each Guid
 * key sits beside a reference property of the related type.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public class PackListItem
    {
        public System.Guid Id { get; set; }
        public System.Guid ContractItemId { get; set; }
        public System.Guid PackListHeadId { get; set; }
        public System.Guid PackId { get; set; }
        public int Units { get; set; }
    
        public virtual ContractItem ContractItem { get; set; }
        public virtual Pack Pack { get; set; }
        public virtual PackListHead PackListHead { get; set; }
    }
}
