using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Represents information for the Default Customer System Settings
    /// </summary>
    [DataContract]
    public class DefaultCustomerInformation
    {
        /// <summary>
        /// Default Constructor for default Customer Information
        /// </summary>
        public DefaultCustomerInformation()
        {
            // All keys start at Guid.Empty, which means no default customer, pay-to, bill-to or
            // carrier has been configured.
            CustomerId = Guid.Empty;
            CustomerNumber = string.Empty;
            CarrierId = Guid.Empty;
            Company = string.Empty;
            // The pay-to, bill-to and carrier entries each pair an Id with a company name and a
            // number. All three fields must be set together, or the displayed name will not match
            // the Id.
            BillToId = Guid.Empty;
            PayToId = Guid.Empty;
            PayToCompany = string.Empty;
            PayToNumber = string.Empty;
            BillToCompany = string.Empty;
            BillToNumber = string.Empty;
            // BillToCompany is assigned a second time here. Both assignments must stay in step if
            // the default changes.
            BillToCompany = string.Empty;
            // The carrier company and number default to empty strings, matching CarrierId at
            // Guid.Empty.
            CarrierCompany = string.Empty;
            CarrierNumber = string.Empty;
        }
        /// <summary>
        /// Refers to the Customer Id held in the customer grid
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid CustomerId { get; set; }
        /// <summary>
        /// Refers to the Company that is attached to the customer Id.
        /// </summary>
        [DataMember(IsRequired=true)]
        public string Company { get; set; }
        /// <summary>
        /// Refers to the PayTo Customer Id used for the customer settings
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid PayToId { get; set; }
        /// <summary>
        /// Refers to the BillTo Customer Id used for the customer settings
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid BillToId { get; set; }
        /// <summary>
        /// Refers to the PayTo Company name attached to the Id
        /// </summary>
        [DataMember(IsRequired=true)]
        public string PayToCompany { get; set; }
        /// <summary>
        /// Refers to the BillTo Company Name attached to the Id
        /// </summary>
        [DataMember(IsRequired=true)]
        public string BillToCompany { get; set; }
        /// <summary>
        /// Refers to the Customer Number attachged to the Customer Id
        /// </summary>
        [DataMember(IsRequired=true)]
        public string CustomerNumber { get; set; }
        /// <summary>
        /// Refers to the PayTo Number attached to the PayTo Id
        /// </summary>
        [DataMember(IsRequired=true)]
        public string PayToNumber { get; set; }
        /// <summary>
        /// Refers to the BillTo Number attached to the BillTo Id
        /// </summary>
        [DataMember(IsRequired=true)]
        public string BillToNumber { get; set; }
        /// <summary>
        /// Refers to the Company Name attached to theCarrier Id
        /// </summary>
        [DataMember(IsRequired=true)]
        public string CarrierCompany { get; set; }
        /// <summary>
        /// Refers to the Carrier Numer attached to the Carrier Id
        /// </summary>
        [DataMember(IsRequired=true)]
        public string CarrierNumber { get; set; }
        /// <summary>
        /// Refers to the Carrier Id for the carrier customer
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid CarrierId { get; set; }
    }
}
