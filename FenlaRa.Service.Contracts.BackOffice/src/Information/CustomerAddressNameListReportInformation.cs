/*
 * Carries one customer row for an address and name list report as a data contract: identity,
 * contact and address text, role flags with matching type labels, account and payment details, and
 * last activity. The constructor gives strings empty values, sets the flags false and leaves the
 * nullable number and date null, so an instance built in code can be filled field by field.
 */
using System;
using System.Runtime.Serialization;


namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class CustomerAddressNameListReportInformation
    {
        /// <summary>
        /// These defaults apply only to objects built in code. The DataContractSerializer creates
        /// instances without calling constructors, so deserialized values come solely from the
        /// payload, and IsRequired makes a member missing from the payload fail deserialization.
        /// </summary>
        public CustomerAddressNameListReportInformation()
        {
            CustomerNumber = 0;
            Company = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            Fax = string.Empty;
            Phone = string.Empty;
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            IdNumber = string.Empty;
            BuyFrom = false;
            SellTo = false;
            FreightCarrier = false;
            IsDispatch = false;
            Payto = false;
            AccountType = string.Empty;
            // Starts null rather than 0, so an unset pay-to number can be told apart from customer
            // 0.
            PayToCustomerNumber = null;
            IsDisabled = false;
            Status = string.Empty;
            BuyFromType = string.Empty;
            SellToType = string.Empty;
            FreightCarrierType = string.Empty;
            PayToType = string.Empty;
            PayMethod = string.Empty;
            BarCode = string.Empty;
            LastActive = null;
        }

        [DataMember(IsRequired = true)]
        public int CustomerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }

        [DataMember(IsRequired = true)]
        public string LastName { get; set; }

        [DataMember(IsRequired = true)]
        public string Fax { get; set; }

        [DataMember(IsRequired = true)]
        public string Phone { get; set; }

        [DataMember(IsRequired = true)]
        public string Address1 { get; set; }

        [DataMember(IsRequired = true)]
        public string Address2 { get; set; }

        [DataMember(IsRequired = true)]
        public string City { get; set; }

        [DataMember(IsRequired = true)]
        public string State { get; set; }

        [DataMember(IsRequired = true)]
        public string Zip { get; set; }

        [DataMember(IsRequired = true)]
        public string IdNumber { get; set; }

        /// <summary>
        /// The flag properties are declared in a different order than the constructor assigns them.
        /// With no Order set, DataContractSerializer sorts members alphabetically within the type,
        /// so declaration order does not change the wire layout.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool FreightCarrier { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDispatch { get; set; }

        [DataMember(IsRequired = true)]
        public bool Payto { get; set; }

        [DataMember(IsRequired = true)]
        public string AccountType { get; set; }

        [DataMember(IsRequired = true)]
        public int? PayToCustomerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public bool BuyFrom { get; set; }

        [DataMember(IsRequired = true)]
        public bool SellTo { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        [DataMember(IsRequired = true)]
        public string Status { get; set; }

        /// <summary>
        /// CustomerType is not assigned in the constructor, so unlike the other strings it is null
        /// on a fresh instance; check for null before using it.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CustomerType { get; set; }

        [DataMember(IsRequired = true)]
        public string BuyFromType { get; set; }

        [DataMember(IsRequired = true)]
        public string SellToType { get; set; }

        [DataMember(IsRequired = true)]
        public string FreightCarrierType { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToType { get; set; }

        [DataMember(IsRequired = true)]
        public string PayMethod { get; set; }

        [DataMember(IsRequired = true)]
        public string BarCode { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? LastActive { get; set; }

    }
}
