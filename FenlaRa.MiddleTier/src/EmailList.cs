/*
 * Names an email list for a yard with an active flag and dates, and gathers the list links and
 * email links that point to it.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class EmailList
    {
        /// <summary>
        /// Both collections start empty for a new list.
        /// </summary>
        public EmailList()
        {
            this.EmailListXLinks = new HashSet<EmailListXLink>();
            this.EmailXLinks = new HashSet<EmailXLink>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public System.DateTime DateCreated { get; set; }
        public Nullable<System.DateTime> DateModified { get; set; }
    
        /// <summary>
        /// EmailList1 and EmailList2 are references of this same type, and this class does not say
        /// which id either one follows.
        /// </summary>
        public virtual EmailList EmailList1 { get; set; }
        public virtual EmailList EmailList2 { get; set; }
        public virtual ICollection<EmailListXLink> EmailListXLinks { get; set; }
        public virtual ICollection<EmailXLink> EmailXLinks { get; set; }
    }
}
