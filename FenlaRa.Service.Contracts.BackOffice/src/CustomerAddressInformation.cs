using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Represents a Data Contract for Customer Address
    /// </summary>
    [DataContract]
    public class CustomerAddressInformation
    {
        /// <summary>
        /// Default Constructor for Customer Address
        /// </summary>
        public CustomerAddressInformation()
        {
            // All identifiers start at Guid.Empty, which marks an address not yet stored or linked
            // to a customer.
            Id = Guid.Empty;
            CustomerId = Guid.Empty;
            CustomerName = string.Empty;
            CustomerNumber = string.Empty;
            // AddressType holds the display text of the type, while AddressTypeUdlvId holds its
            // key. Both are carried on the contract, and setting one does not update the other.
            AddressType = string.Empty;
            AddressTypeUdlvId = Guid.Empty;
            Company = string.Empty;
            // Address parts default to empty strings, so formatting code can concatenate them
            // without null checks on locally built instances.
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            Country = string.Empty;
            // Latitude and longitude default to 0 rather than null, because decimal is not
            // nullable. A zero pair cannot be told apart from a real point at 0,0.
            Latitude = 0;
            Longitude = 0;
        }
        /// <summary>
        /// Refers to the CustomerAddress Id as it is used in the database
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid Id { get; set; }
        /// <summary>
        /// Refers to the Customer Id as it is used in the database
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid CustomerId { get; set; }
        /// <summary>
        /// Refers to the the User Defined Value Lovup Id for the Customer Address Type.
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid AddressTypeUdlvId { get; set; }
        /// <summary>
        /// Refers to the Company name unique to this customer address
        /// </summary>
        [DataMember(IsRequired=true)]
        public string Company { get; set; }
        /// <summary>
        /// Refers to the Street address line 1 part 1
        /// </summary>
        [DataMember(IsRequired=true)]
        public string Address1 { get; set; }
        /// <summary>
        /// Refers to the Street address line 1 part 2
        /// </summary>
        [DataMember(IsRequired=true)]
        public string Address2 { get; set; }
        /// <summary>
        /// Refers to the City name unique to this address.
        /// </summary>
        [DataMember(IsRequired=true)]
        public string City { get; set; }
        /// <summary>
        /// Refers to the State name unique to this address.
        /// </summary>
        [DataMember(IsRequired=true)]
        public string State { get; set; }
        /// <summary>
        /// Refers to the zip or postal code for this address
        /// </summary>
        [DataMember(IsRequired=true)]
        public string Zip { get; set; }
        /// <summary>
        /// Refers to the country for this address.
        /// </summary>
        [DataMember(IsRequired=true)]
        public string Country { get; set; }
        /// <summary>
        /// Refers to the User Define Value for Customer Address Type
        /// </summary>
        [DataMember(IsRequired=true)]
        public string AddressType { get; set; }
        /// <summary>
        /// Refers to the Customer Number the Customer Address belongs.
        /// </summary>
        [DataMember(IsRequired=true)]
        public string CustomerNumber { get; set; }
        /// <summary>
        /// Refers to the Curent Map Latitude for this address
        /// </summary>
        [DataMember(IsRequired=true)]
        public decimal Latitude { get; set; }
        /// <summary>
        /// Refers to the Current Map Longitude for this address
        /// </summary>
        [DataMember(IsRequired=true)]
        public decimal Longitude { get; set; }
        /// <summary>
        /// The customer name of the customer address
        /// </summary>
        [DataMember(IsRequired=true)]
        public string CustomerName { get; set; }
    }
}
