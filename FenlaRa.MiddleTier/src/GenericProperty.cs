/*
 * Stores an XML string for a yard, a user and a reference id, with a navigation reference back to
 * the yard only.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public partial class GenericProperty
    {
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        public System.Guid UserId { get; set; }
        public string Xml { get; set; }
        public System.Guid ReferenceId { get; set; }
    
        public virtual Yard Yard { get; set; }
    }
}
