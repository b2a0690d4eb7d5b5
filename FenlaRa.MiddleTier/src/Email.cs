/*
 * Holds one email address, Email1, with a name, description, active flag, an int Type and a RefId,
 * and gathers the send type rows and list links that use it.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class Email
    {
        /// <summary>
        /// Both collections start empty for a new email.
        /// </summary>
        public Email()
        {
            this.DispatchEmailSendTypes = new HashSet<DispatchEmailSendType>();
            this.EmailXLinks = new HashSet<EmailXLink>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid RefId { get; set; }
        public int Type { get; set; }
        public string Name { get; set; }
        public string Email1 { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public System.DateTime DateCreated { get; set; }
        /// <summary>
        /// DateModified stays null until it is set.
        /// </summary>
        public Nullable<System.DateTime> DateModified { get; set; }
    
        public virtual ICollection<DispatchEmailSendType> DispatchEmailSendTypes { get; set; }
        public virtual ICollection<EmailXLink> EmailXLinks { get; set; }
    }
}
