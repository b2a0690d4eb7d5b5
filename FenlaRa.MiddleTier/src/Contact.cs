/*
 * A contact person of a customer, with a role chosen from a list value, a name and a position. The
 * constructor starts ContactNumbers as an empty HashSet, so numbers can be added at once.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class Contact
    {
        public Contact()
        {
            this.ContactNumbers = new HashSet<ContactNumber>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid CustomerId { get; set; }
        public System.Guid RoleUdlvId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Position { get; set; }
    
        public virtual ICollection<ContactNumber> ContactNumbers { get; set; }
        public virtual Customer Customer { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
    }
}
