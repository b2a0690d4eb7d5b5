/*
 * One text value for a contact, its kind given by ContactTypeUdlvId. CustomerId is stored too,
 * though only the Contact and list-value navigations are declared.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class ContactNumber
    {
        public System.Guid Id { get; set; }
        public System.Guid CustomerId { get; set; }
        public System.Guid ContactId { get; set; }
        public System.Guid ContactTypeUdlvId { get; set; }
        public string Value { get; set; }
    
        public virtual Contact Contact { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
    }
}
