/*
 * Links one email list to another record by RefId with an int Type, holding the list reference
 * separately from ListId.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class EmailListXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid ListId { get; set; }
        public System.Guid RefId { get; set; }
        public int Type { get; set; }
    
        public virtual EmailList EmailList { get; set; }
    }
}
