/*
 * Header of a pack list for a transfer: its number, seal, status, creator and creation time, with
 * its lines in TransferPackListItems. The constructor starts both collections empty.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class TransferPackListHead
    {
        public TransferPackListHead()
        {
            this.TransferSentHeads = new HashSet<TransferSentHead>();
            this.TransferPackListItems = new HashSet<TransferPackListItem>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid TransferSentHeadId { get; set; }
        public System.Guid CreatedByUserId { get; set; }
        public long PackListNumber { get; set; }
        public System.DateTime DateCreated { get; set; }
        public string SealNumber { get; set; }
        public int PackListStatus { get; set; }
    
        /// <summary>
        /// The class has both a TransferSentHeads set and a single TransferSentHead reference, and
        /// it does not keep them consistent with each other or with TransferSentHeadId.
        /// </summary>
        public virtual ICollection<TransferSentHead> TransferSentHeads { get; set; }
        public virtual TransferSentHead TransferSentHead { get; set; }
        public virtual User User { get; set; }
        public virtual ICollection<TransferPackListItem> TransferPackListItems { get; set; }
    }
}
