/*
 * Links one yard to one general options record by their two ids, with an entry date and references
 * to both ends that are held apart from the ids.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class DefaultYardGeneralOptionsXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid DefaultYardId { get; set; }
        public System.Guid GeneralOptionsId { get; set; }
        public System.DateTime EntryDate { get; set; }
    
        public virtual GeneralOption GeneralOption { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
