/*
 * Carries one customer record for a name-and-address list: identity and number, two address lines
 * with city, state and zip, phone and fax, payment settings, four role flags, four type strings, a
 * role and a first name, last name and position. Every member is marked IsRequired, so the
 * data-contract serializer rejects an incoming message that leaves any of them out.
 * GetCustomerNameAddressListReportResponse delivers rows of this type through its
 * ReportInformation member.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class CustomerNameAddressListInformation
    {
        /// <summary>
        /// Gives every string an empty value, CustomerId Guid.Empty and each flag false. The
        /// data-contract serializer does not run this constructor when it rebuilds an instance from
        /// a message, so these defaults apply only to objects created in code.
        /// </summary>
        public CustomerNameAddressListInformation()
        {
            CustomerId = Guid.Empty;
            Address = string.Empty;
            Address1=string.Empty;
            City = string.Empty;            
            Company = string.Empty;
            CustomerName = string.Empty;
            CustomerNumber = string.Empty;            
            PayToCustomerNumber = string.Empty;
            AccountType = string.Empty;
            CustPhone = string.Empty;
            Fax = string.Empty;
            DriverId=string.Empty;
            IdNumber = string.Empty;
            PayMentMethod=string.Empty;
            Zip = string.Empty;
            Name=string.Empty;
            State = string.Empty;
            // All three dates start at the local clock time of construction; LastActive and
            // BirthDate are nullable but begin non-null, so a null reaches the wire only if a
            // caller sets one.
            CreatedDate = DateTime.Now;
            LastActive = DateTime.Now;
            BirthDate = DateTime.Now;
            // The four role flags are independent booleans; nothing here stops a customer from
            // having several of them set, or none.
            BuyFrom = false;
            SellTo = false;
            PayTo = false;
            FreightCarrier = false;
            CustomerType1 = string.Empty;
            CustomerType2 = string.Empty;
            CustomerType3 = string.Empty;
            CustomerType4 = string.Empty;
            Role = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            Position = string.Empty;
        }
        /// <summary>
        /// No DataMember sets Order, so the serializer writes members alphabetically by name rather
        /// than in the order declared here.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public string Address { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public string Address1 { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToCustomerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string AccountType { get; set; }
     
        [DataMember(IsRequired = true)]
        public string DriverId { get; set; }
     
        [DataMember(IsRequired = true)]
        public string PayMentMethod { get; set; }

        [DataMember(IsRequired = true)]
        public string City { get; set; }

        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        [DataMember(IsRequired = true)]
        public string CustPhone { get; set; }

        [DataMember(IsRequired = true)]
        public string Fax { get; set; }

        [DataMember(IsRequired = true)]
        public string IdNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string Zip { get; set; }

        [DataMember(IsRequired = true)]
        public string State { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// Nullable yet required: the element must still appear in an incoming message, though it
        /// may carry a nil value.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? LastActive { get; set;}

        [DataMember(IsRequired = true)]
        public DateTime? BirthDate { get; set; }

        [DataMember(IsRequired = true)]
        public bool BuyFrom { get; set; }

        [DataMember(IsRequired = true)]
        public bool SellTo { get; set; }

        [DataMember(IsRequired = true)]
        public bool PayTo { get; set; }

        [DataMember(IsRequired = true)]
        public bool FreightCarrier { get; set; }
        
        /// <summary>
        /// Four parallel type slots kept as plain strings; the class neither validates nor relates
        /// their contents.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CustomerType1 { get; set; }
        
        [DataMember(IsRequired = true)]
        public string CustomerType2 { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerType3 { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerType4 { get; set; }

        [DataMember(IsRequired = true)]
        public string Role { get; set; }

        [DataMember(IsRequired = true)]
        public string FirstName{ get; set; }

        [DataMember(IsRequired = true)]
        public string LastName { get; set; }
        
        [DataMember(IsRequired = true)]
        public string Position { get; set; }            
    }
}
