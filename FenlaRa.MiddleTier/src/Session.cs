/*
 * Represents a session opened by a user from a workstation, with an expiry and a last-activity
 * time, and owns the SessionItems that point at other records by type and id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenlaRa.MiddleTier
{
    public class Session
    {
        public Session()
        {
            // SessionItems starts as an empty set, so a new session can take items without a null
            // check.
            this.SessionItems = new HashSet<SessionItem>();
        }

        public System.Guid Id { get; set; }
        public int SessionType { get; set; }
        public System.DateTime ExpirationDate { get; set; }
        public System.Guid CreatedByUserId { get; set; }
        public string CreatedByWorkstation { get; set; }
        public System.DateTime DateLastActive { get; set; }
        public System.DateTime DateCreated { get; set; }
    
        public virtual ICollection<SessionItem> SessionItems { get; set; }
        public virtual User User { get; set; }
    }
}
