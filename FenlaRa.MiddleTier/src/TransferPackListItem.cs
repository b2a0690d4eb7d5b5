/*
 * Links a pack list head to a sent transfer item and a pack, and all three keys are required.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class TransferPackListItem
    {
        public System.Guid Id { get; set; }
        public System.Guid TransferPackListHeadId { get; set; }
        public System.Guid TransferSentItemId { get; set; }
        public System.Guid PackId { get; set; }
    
        public virtual Pack Pack { get; set; }
        public virtual TransferPackListHead TransferPackListHead { get; set; }
        /// <summary>
        /// Both references point at other items of the same type, so walking them can loop back and
        /// code should track the Ids it has already visited.
        /// </summary>
        public virtual TransferPackListItem TransferPackListItem1 { get; set; }
        public virtual TransferPackListItem TransferPackListItem2 { get; set; }
        public virtual TransferSentItem TransferSentItem { get; set; }
    }
}
