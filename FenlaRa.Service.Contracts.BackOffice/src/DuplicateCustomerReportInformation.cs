/*
 * Carries two customer records side by side so a report can show them as a possible duplicate
 * pair. Every field of the first record has the suffix A, and a matching field with the suffix B
 * holds the second record. Both halves hold the same eighteen members in the same order, so
 * anything added to one side needs its twin on the other. All members are required data members,
 * and the constructor only supplies starting values for objects built in code.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    #region references
    using System;
    using System.Runtime.Serialization;
    #endregion
    
    [DataContract]
    public class DuplicateCustomerReportInformation
    {
        /// <summary>
        /// Gives every member a non-null starting value: Guid.Empty for ids, empty strings for text
        /// and false for flags. DataContractSerializer does not run this constructor when it
        /// deserializes, so a received instance carries only what was sent.
        /// </summary>
        public DuplicateCustomerReportInformation()
        {
            CustomerIdA = Guid.Empty;
            CustomerNumberA = string.Empty;
            PayToIdA = Guid.Empty;
            PayToCustomerNumberA = string.Empty;
            CompanyA = string.Empty;
            CustomerNameA = string.Empty;
            Address1A = string.Empty;
            Address2A = string.Empty;
            CityA = string.Empty;
            StateA = string.Empty;
            ZipCodeA = string.Empty;
            PhoneA = string.Empty;
            BuyFromA = false;
            SellToA = false;
            PayToA = false;
            CarrierA = false;
            IsDisabledA = false;
            AccountTypeA = string.Empty;

            // The B block mirrors the A block line for line, so CityA can be compared with CityB,
            // and so on, without special cases.
            CustomerIdB = Guid.Empty;
            CustomerNumberB = string.Empty;
            PayToIdB = Guid.Empty;
            PayToCustomerNumberB = string.Empty;
            CompanyB = string.Empty;
            CustomerNameB = string.Empty;
            Address1B = string.Empty;
            Address2B = string.Empty;
            CityB = string.Empty;
            StateB = string.Empty;
            ZipCodeB = string.Empty;
            PhoneB = string.Empty;
            BuyFromB = false;
            SellToB = false;
            PayToB = false;
            CarrierB = false;
            IsDisabledB = false;
            AccountTypeB = string.Empty;
        }

        /// <summary>
        /// With IsRequired set, DataContractSerializer rejects incoming data that lacks this
        /// element with a SerializationException. The same holds for every member below, so a
        /// sender must supply all thirty-six.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CustomerIdA { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerNumberA { get; set; }

        /// <summary>
        /// PayToIdA is a plain Guid, not nullable, so an absent value can only be expressed as
        /// Guid.Empty, which is the constructor default.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid PayToIdA { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToCustomerNumberA { get; set; }

        [DataMember(IsRequired = true)]
        public string CompanyA { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerNameA { get; set; }

        [DataMember(IsRequired = true)]
        public string Address1A { get; set; }

        [DataMember(IsRequired = true)]
        public string Address2A { get; set; }

        [DataMember(IsRequired = true)]
        public string CityA { get; set; }

        [DataMember(IsRequired = true)]
        public string StateA { get; set; }

        [DataMember(IsRequired = true)]
        public string ZipCodeA { get; set; }

        [DataMember(IsRequired = true)]
        public string PhoneA { get; set; }

        /// <summary>
        /// The four role flags and IsDisabledA start false, so a record built in code claims no
        /// role until one is set.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool BuyFromA { get; set; }

        [DataMember(IsRequired = true)]
        public bool SellToA { get; set; }

        [DataMember(IsRequired = true)]
        public bool PayToA { get; set; }

        [DataMember(IsRequired = true)]
        public bool CarrierA { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDisabledA { get; set; }

        [DataMember(IsRequired = true)]
        public string AccountTypeA { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerIdB { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerNumberB { get; set; }

        [DataMember(IsRequired = true)]
        public Guid PayToIdB { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToCustomerNumberB { get; set; }

        [DataMember(IsRequired = true)]
        public string CompanyB { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerNameB { get; set; }

        [DataMember(IsRequired = true)]
        public string Address1B { get; set; }

        [DataMember(IsRequired = true)]
        public string Address2B { get; set; }

        [DataMember(IsRequired = true)]
        public string CityB { get; set; }

        [DataMember(IsRequired = true)]
        public string StateB { get; set; }

        [DataMember(IsRequired = true)]
        public string ZipCodeB { get; set; }

        [DataMember(IsRequired = true)]
        public string PhoneB { get; set; }

        [DataMember(IsRequired = true)]
        public bool BuyFromB { get; set; }

        [DataMember(IsRequired = true)]
        public bool SellToB { get; set; }

        [DataMember(IsRequired = true)]
        public bool PayToB { get; set; }

        [DataMember(IsRequired = true)]
        public bool CarrierB { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDisabledB { get; set; }

        [DataMember(IsRequired = true)]
        public string AccountTypeB { get; set; }
    }
}
