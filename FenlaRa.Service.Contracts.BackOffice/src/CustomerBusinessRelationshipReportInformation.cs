/*
 * Flattens one customer's record for a business-relationship report. It holds name parts, contact
 * and address fields, identification number and state, account type, payment method, status, and
 * the customer's roles (buy from, sell to, freight carrier, pay to), each as a flag with a
 * matching type string. Every member is a required data member. The constructor sets strings to
 * empty, flags to false and PayMethod to 0. It leaves PayToCustomerNumber and LastActive null, so
 * a missing pay-to number or activity date stays distinct from a real value.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContractAttribute]
    public class CustomerBusinessRelationshipReportInformation
    {
        public CustomerBusinessRelationshipReportInformation()
        {
            // Address and CustomerName sit beside the separate name and address parts, and the
            // class does not build one from the other, so whoever fills the object sets each one.
            Address = string.Empty;
            CustomerName = string.Empty;
            PayMethodName = string.Empty;
            CustomerNumber = string.Empty;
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
            IdState = string.Empty;
            BuyFrom = false;
            SellTo = false;
            FreightCarrier = false;
            IsDispatch = false;
            Payto = false;
            AccountType = string.Empty;
            // AccountTypeId is nullable yet starts as Guid.Empty rather than null, so a null check
            // on a freshly built instance finds a value.
            AccountTypeId = Guid.Empty;
            PayToCustomerNumber = null;
            IsDisabled = false;
            Status = string.Empty;
            BuyFromType = string.Empty;
            SellToType = string.Empty;
            FreightCarrierType = string.Empty;
            PayToType = string.Empty;
            // PayMethod is a plain number kept apart from PayMethodName, and the class does
            // nothing to keep the two in step.
            PayMethod = 0;
            BarCode = string.Empty;
            LastActive = null;
        }

        [DataMember(IsRequired = true)]
        public string Address { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }
        [DataMember(IsRequired = true)]
        public string PayMethodName { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }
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
        [DataMember(IsRequired = true)]
        public string IdState { get; set; }
        [DataMember(IsRequired = true)]
        public bool FreightCarrier { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsDispatch { get; set; }
        [DataMember(IsRequired = true)]
        public bool Payto { get; set; }
        [DataMember(IsRequired = true)]
        public string AccountType { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? AccountTypeId { get; set; }
        /// <summary>
        /// Nullable int: null means no pay-to customer number is given, while 0 would still count
        /// as a number.
        /// </summary>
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
        public int PayMethod { get; set; }
        [DataMember(IsRequired = true)]
        public string BarCode { get; set; }
        [DataMember(IsRequired = true)] 
        public DateTime? LastActive { get; set; }
    }
}
