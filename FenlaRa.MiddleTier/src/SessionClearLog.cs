/*
 * Records one clearing of a session item, naming the session, the item, the acting user, the
 * session's user and the workstation at EntryDate.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public class SessionClearLog
    {
        public System.Guid Id { get; set; }
        public System.Guid SessionId { get; set; }
        public System.Guid SessionItemId { get; set; }
        public System.Guid UserId { get; set; }
        public System.Guid SessionUserId { get; set; }
        public string Workstation { get; set; }
        public System.DateTime EntryDate { get; set; }
    
        /// <summary>
        /// There are two User navigations beside UserId and SessionUserId, and nothing in this
        /// class says which navigation follows which id.
        /// </summary>
        public virtual User User { get; set; }
        public virtual User User1 { get; set; }
    }
}
