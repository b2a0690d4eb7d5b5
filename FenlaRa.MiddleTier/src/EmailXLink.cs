/*
 * Links one email to one email list by their ids with an int Type, and holds the references to
 * both separately from those ids.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class EmailXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid EmailId { get; set; }
        public System.Guid ListId { get; set; }
        public int Type { get; set; }
    
        public virtual Email Email { get; set; }
        public virtual EmailList EmailList { get; set; }
    }
}
