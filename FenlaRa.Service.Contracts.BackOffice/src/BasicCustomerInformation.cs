using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Basic Customer Information
    /// </summary>
    public class BasicCustomerInformation
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public BasicCustomerInformation()
        {
            // Every string field starts as an empty string rather than null, so a freshly built
            // record carries a value for each member marked IsRequired. Guid.Empty on the Id marks
            // a customer that has not been saved yet.
            Id = Guid.Empty;
            CustomerNumber = string.Empty;
            Company = string.Empty;
            FirstName = string.Empty;
            MiddleName = string.Empty;
            LastName = string.Empty;
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            Phone = string.Empty;
            Extension = string.Empty;
            // Award balance and level both start at zero for a new customer, and a new customer is
            // active because IsDisabled starts false.
            AwardBalance = 0;
            AwardLevel = 0;
            IsDisabled = false;
            // Guid.Empty on PayToId and BillToId is the "not set" value, because these Guids are
            // not nullable.
            PayToId = Guid.Empty;
            BillToId = Guid.Empty;
            PayToCompany = string.Empty;
            PayToFirstName = string.Empty;
            PayToLastName = string.Empty;
            Country = string.Empty;
            BuyTaxCode = string.Empty;
            SellTaxCode = string.Empty;
            IdNumber = string.Empty;
            // BirthDate is the only nullable member here. Null means no birth date is known, not a
            // default date.
            BirthDate = null;
            IdState = string.Empty;
        }

        /// <summary>
        /// Customer Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// CustomerNumber
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }

        /// <summary>
        /// Company name
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        /// <summary>
        /// First Name
        /// </summary>
        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }

        /// <summary>
        /// Middle Name
        /// </summary>
        [DataMember(IsRequired = true)]
        public string MiddleName { get; set; }

        /// <summary>
        /// Last Name
        /// </summary>
        [DataMember(IsRequired = true)]
        public string LastName { get; set; }

        /// <summary>
        /// Address 1
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Address1 { get; set; }

        /// <summary>
        /// Address 2
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Address2 { get; set; }

        /// <summary>
        /// City
        /// </summary>
        [DataMember(IsRequired = true)]
        public string City { get; set; }

        /// <summary>
        /// State
        /// </summary>
        [DataMember(IsRequired = true)]
        public string State { get; set; }

        /// <summary>
        /// Zip
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Zip { get; set; }

        /// <summary>
        /// Phone
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Phone { get; set; }

        /// <summary>
        /// Phone Extension
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Extension { get; set; }

        /// <summary>
        /// Face image
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte[] FaceImage { get; set; }

        /// <summary>
        /// ID image
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte[] IdImage { get; set; }

        /// <summary>
        /// Award Balance
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal AwardBalance { get; set; }

        /// <summary>
        /// Award Level
        /// </summary>
        [DataMember(IsRequired = true)]
        public int AwardLevel { get; set; }

        /// <summary>        
        /// Customer is inactive
        /// </summary>
        [DataMember(IsRequired = true)] 
        public bool IsDisabled { get; set; }

        /// <summary>
        /// Pay To Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid PayToId { get; set; }

        /// <summary>
        /// Bill To Id
        /// </summary>
        [DataMember(IsRequired = true)] 
        public Guid BillToId { get; set; }
        
        /// <summary>
        /// Pay To Company
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PayToCompany { get; set; }

        /// <summary>
        /// Pay To First Name
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PayToFirstName { get; set; }

        /// <summary>
        /// Pay To Last Name
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PayToLastName { get; set; }

        /// <summary>
        /// Country
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Country { get; set; }

        /// <summary>
        /// Buy Tax Code
        /// </summary>
        [DataMember(IsRequired = true)]
        public string BuyTaxCode { get; set; }

        /// <summary>
        /// Sell Tax Code
        /// </summary>
        [DataMember(IsRequired = true)] 
        public string SellTaxCode { get; set; }

        /// <summary>
        /// Customer Id Number
        /// </summary> 
        /// <remarks>DLN</remarks>
        [DataMember(IsRequired = true)] public string IdNumber { get; set; }

        /// <summary>
        /// Birth Date
        /// </summary>
        [DataMember(IsRequired = true)] public DateTime? BirthDate { get; set; }

        /// <summary>
        /// Customer ID State
        /// </summary>
        [DataMember(IsRequired = true)] public string IdState { get; set; }
    }
}
