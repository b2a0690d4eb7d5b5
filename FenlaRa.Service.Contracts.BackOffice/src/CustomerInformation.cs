/*
 * Holds one customer record as a WCF data contract: identity Guids, optional lookup references,
 * name and address text, identification, tax and check details, employer data, ticket counters and
 * audit stamps. The constructor gives each member a starting value for objects built in code:
 * identity Guids empty, optional references and dates null, strings empty, numbers zero, and most
 * flags false. DataContractSerializer does not run this constructor when it reads a message, so
 * the defaults never fill gaps in incoming data; because each member is marked IsRequired, a
 * message missing any element fails to deserialize instead.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Represents a Data Contract for Customer information 
    /// </summary>
    [DataContract]
    public class CustomerInformation
    {
        /// <summary>
        /// Default Constructor for Customer Information
        /// </summary>
        public CustomerInformation()
        {
            // Id is set before BillToId and PayToId because both copy it; since Id is already
            // Guid.Empty at that point, both of them also start as Guid.Empty.
            Id = Guid.Empty;
            // Optional references start as null rather than Guid.Empty, so a caller can tell "no
            // value chosen" apart from an empty Guid; IsRequired still demands the element on the
            // wire, but a nil element carrying null satisfies it.
            GenderUdlvId = default(Guid?);
            RaceUdlvId = default(Guid?);
            HairColorUdlvId = default(Guid?);
            EyeColorUdlvId = default(Guid?);
            ApUdlvId = default(Guid?);
            ArUdlvId = default(Guid?);
            BillingTermsId = default(Guid?);
            // BillToId takes a copy of the Guid that Id holds right now, not a link to it: giving
            // Id a new Guid after construction leaves BillToId at Guid.Empty, so BillToId has to
            // be assigned separately to match.
            BillToId = this.Id;
            BrokerUdlvId = default(Guid?);
            IdTypeUdlvId = default(Guid?);
            CurrencyUdlvId = default(Guid?);
            AccountUdlvId = default(Guid?);
            AccountManagerUdlvId = default(Guid?);
            PayTermsId = default(Guid?);
            // Same one-time copy as BillToId: PayToId starts as Guid.Empty and does not follow
            // later changes to Id.
            PayToId = this.Id;
            // Zero is only the starting int; nothing in this class checks which payment method
            // numbers are valid.
            PaymentMethodId = 0;
            CustomerNumber = string.Empty;
            NumberOfUsages = 0;
            PayToDisplay = string.Empty;
            BillToDisplay = string.Empty;
            Company = string.Empty;
            Attention = string.Empty;
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            County = string.Empty;
            Country = string.Empty;
            BarCode = string.Empty;
            FirstName = string.Empty;
            MiddleName = string.Empty;
            LastName = string.Empty;
            Suffix = string.Empty;
            Phone = string.Empty;
            Extension = string.Empty;
            Fax = string.Empty;
            IdNumber = string.Empty;
            IdState = string.Empty;
            // Nullable dates such as IdExpires, BirthDate and CertificateExpiration start null, so
            // an unknown date is sent as nil rather than as DateTime.MinValue.
            IdExpires = default(DateTime?);
            IdMarks = string.Empty;
            IdImage = string.Empty;
            // BuyFrom starts true while SellTo, FreightCarrier, IsDispatch and PayTo start false,
            // so a customer built in code carries only the buy-from role until the other flags are
            // set.
            BuyFrom = true;
            SellTo = false;
            FreightCarrier = false;
            IsDispatch = false;
            PayTo = false;
            Height = string.Empty;
            Weight = string.Empty;
            BirthDate = default(DateTime?);
            IsRelated = false;
            CertificateNumber = string.Empty;
            CertificateExpiration = default(DateTime?);
            AcctCustomerNumber = string.Empty;
            // Each sales tax flag has a separate amount member that starts at zero; nothing here
            // ties them together, so setting SellSalesTaxGst to true leaves SellSalesTaxGstAmount
            // at 0 unless it is assigned too.
            SellSalesTaxGst = false;
            SellSalesTaxPst = false;
            FederalIdNumber = string.Empty;
            SellSalesTaxGstAmount = 0;
            SellSalesTaxPstAmount = 0;
            CheckPayTo = string.Empty;
            CheckName = string.Empty;
            CheckAddress1 = string.Empty;
            CheckAddress2 = string.Empty;
            CheckCity = string.Empty;
            CheckState = string.Empty;
            CheckZip = string.Empty;
            CheckAccountNumber = string.Empty;
            CheckRoutingNumber = string.Empty;
            PayToCompany = string.Empty;
            PayToFirstName = string.Empty;
            PayToLastName = string.Empty;
            EmployerName = string.Empty;
            EmployerAddress1 = string.Empty;
            EmployerAddress2 = string.Empty;
            EmployerCity = string.Empty;
            EmployerState = string.Empty;
            EmployerZip = string.Empty;
            EmployerPhone = string.Empty;
            ExemptCity = false;
            ExemptPayLimit = false;
            ExemptState = false;
            // Ticket counters and AwardLevel are ints starting at zero, whereas AwardBalance is a
            // decimal, so balances with cents are carried exactly.
            ExtraTicketPriced = 0;
            ExtraTicketUnpriced = 0;
            AwardLevel = 0;
            AwardBalance = 0;
            BuySalesTaxGst = false;
            BuySalesTaxPst = false;
            // ShowPriceOnTicket and BuyFrom are the only flags that start true; every other bool
            // starts false.
            ShowPriceOnTicket = true;
            Note = string.Empty;
            // CreatedDate and LastModifiedDate are non-nullable, so each is stamped by its own
            // DateHelper.Now() call at construction, while LastActive is nullable and starts null;
            // an object read from a message instead gets whatever dates the message carries.
            CreatedDate = DateHelper.Now();
            LastActive = default(DateTime?);
            LastModifiedDate = DateHelper.Now();
            IsDisabled = false;
            // Yard references start null, yet CreatedByUserId is a plain Guid set to Guid.Empty,
            // so the creating user is always sent with a value and cannot be nil.
            HomeYardId = default(Guid?);
            CreatedInYardId = default(Guid?);
            CreatedYardName = string.Empty;
            CreatedByUserName = string.Empty;
            CreatedByUserId = Guid.Empty;
            BuyTaxCodeUdlvId = default(Guid?);
            SellTaxCodeUdlvId = default(Guid?);
            CurrencyId = default(Guid?);
            IsDispatch = false;
            HomeYardName = String.Empty;
            IsBlockedFromSelling = false;
            SpecialPricingBased = string.Empty;
            RestrictItemsToPriceList = false;
            AccountingTransferCustomer = false;
            // IsDeleted and IsDisabled are separate flags, both false at construction, so either
            // can be set without changing the other.
            IsDeleted = false;
            IndustryUdlvId = default(Guid?);
        }

        /// <summary>
        /// No DataMember sets Order or Name, so DataContractSerializer writes these members in
        /// alphabetical order under their property names rather than in declaration order, and
        /// renaming a property changes the wire contract. Id is one of four non-nullable Guids,
        /// together with BillToId, PayToId and CreatedByUserId.
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired=true)]
        public Guid? GenderUdlvId { get; set; }

        [DataMember(IsRequired=true)]
        public Guid? RaceUdlvId { get; set; }

        [DataMember(IsRequired=true)]
        public Guid? HairColorUdlvId { get; set; }

        [DataMember(IsRequired=true)]
        public Guid? EyeColorUdlvId { get; set; }

        [DataMember(IsRequired=true)]
        public Guid? ApUdlvId { get; set; }

        [DataMember(IsRequired=true)]
        public Guid? ArUdlvId { get; set; }

        [DataMember(IsRequired=true)]
        public Guid? BillingTermsId { get; set; }

        /// <summary>
        /// Unlike the nullable BillingTermsId above it, BillToId cannot be null, so a bill-to
        /// reference is always serialized, as Guid.Empty when none is assigned.
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid BillToId { get; set; }

        [DataMember(IsRequired=true)]
        public Guid? BrokerUdlvId { get; set; }

        [DataMember(IsRequired=true)]
        public Guid? IdTypeUdlvId { get; set; }

        [DataMember(IsRequired=true)]
        public Guid? CurrencyUdlvId { get; set; }

        [DataMember(IsRequired=true)]
        public Guid? AccountUdlvId { get; set; }

        [DataMember(IsRequired=true)]
        public Guid? AccountManagerUdlvId { get; set; }

        [DataMember(IsRequired=true)]
        public Guid? PayTermsId { get; set; }

        /// <summary>
        /// PayToId pairs with the nullable PayTermsId the same way: this Guid is always present,
        /// and it is Guid.Empty when unset.
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid PayToId { get; set; }
        
        /// <summary>
        /// Payment method used
        /// </summary>
        [DataMember(IsRequired = true)]
        public int PaymentMethodId { get; set; }

        [DataMember(IsRequired=true)]
        public string CustomerNumber { get; set; }

        [DataMember(IsRequired=true)]
        public int NumberOfUsages { get; set; }

        /// <summary>
        /// PayToDisplay and BillToDisplay are plain text with no link to PayToId or BillToId inside
        /// this class; changing an Id leaves its display string as it was.
        /// </summary>
        [DataMember(IsRequired=true)]
        public string PayToDisplay { get; set; }

        [DataMember(IsRequired=true)]
        public string BillToDisplay { get; set; }

        [DataMember(IsRequired=true)]
        public string Company { get; set; }

        [DataMember(IsRequired=true)]
        public string Attention { get; set; }

        [DataMember(IsRequired=true)]
        public string Address1 { get; set; }

        [DataMember(IsRequired=true)]
        public string Address2 { get; set; }

        [DataMember(IsRequired=true)]
        public string City { get; set; }

        [DataMember(IsRequired=true)]
        public string State { get; set; }

        [DataMember(IsRequired=true)]
        public string Zip { get; set; }

        [DataMember(IsRequired=true)]
        public string County { get; set; }

        [DataMember(IsRequired=true)]
        public string Country { get; set; }

        [DataMember(IsRequired=true)]
        public string BarCode { get; set; }

        [DataMember(IsRequired=true)]
        public string FirstName { get; set; }

        [DataMember(IsRequired=true)]
        public string MiddleName { get; set; }

        [DataMember(IsRequired=true)]
        public string LastName { get; set; }

        [DataMember(IsRequired=true)]
        public string Suffix { get; set; }

        [DataMember(IsRequired=true)]
        public string Phone { get; set; }

        [DataMember(IsRequired=true)]
        public string Extension { get; set; }

        [DataMember(IsRequired=true)]
        public string Fax { get; set; }

        [DataMember(IsRequired=true)]
        public string IdNumber { get; set; }

        [DataMember(IsRequired=true)]
        public string IdState { get; set; }

        [DataMember(IsRequired=true)]
        public DateTime? IdExpires { get; set; }

        [DataMember(IsRequired=true)]
        public string IdMarks { get; set; }

        [DataMember(IsRequired=true)]
        public string IdImage { get; set; }

        [DataMember(IsRequired=true)]
        public bool BuyFrom { get; set; }

        [DataMember(IsRequired=true)]
        public bool SellTo { get; set; }

        [DataMember(IsRequired=true)]
        public bool FreightCarrier { get; set; }

        [DataMember(IsRequired=true)]
        public bool IsDispatch { get; set; }

        [DataMember(IsRequired=true)]
        public bool PayTo { get; set; }

        [DataMember(IsRequired=true)]
        public string Height { get; set; }

        [DataMember(IsRequired=true)]
        public string Weight { get; set; }

        [DataMember(IsRequired=true)]
        public DateTime? BirthDate { get; set; }

        [DataMember(IsRequired=true)]
        public bool IsRelated { get; set; }

        [DataMember(IsRequired=true)]
        public string CertificateNumber { get; set; }

        [DataMember(IsRequired=true)]
        public DateTime? CertificateExpiration { get; set; }

        [DataMember(IsRequired=true)]
        public string AcctCustomerNumber { get; set; }

        [DataMember(IsRequired=true)]
        public bool SellSalesTaxGst { get; set; }

        [DataMember(IsRequired=true)]
        public bool SellSalesTaxPst { get; set; }

        [DataMember(IsRequired=true)]
        public string FederalIdNumber { get; set; }

        /// <summary>
        /// Tax amounts use decimal, so a value like 0.05 keeps its exact digits through
        /// serialization instead of becoming a binary approximation.
        /// </summary>
        [DataMember(IsRequired=true)]
        public decimal SellSalesTaxGstAmount { get; set; }

        [DataMember(IsRequired=true)]
        public decimal SellSalesTaxPstAmount { get; set; }

        [DataMember(IsRequired=true)]
        public string CheckPayTo { get; set; }

        [DataMember(IsRequired=true)]
        public string CheckName { get; set; }

        [DataMember(IsRequired=true)]
        public string CheckAddress1 { get; set; }

        [DataMember(IsRequired=true)]
        public string CheckAddress2 { get; set; }

        [DataMember(IsRequired=true)]
        public string CheckCity { get; set; }

        [DataMember(IsRequired=true)]
        public string CheckState { get; set; }

        [DataMember(IsRequired=true)]
        public string CheckZip { get; set; }

        /// <summary>
        /// Account and routing numbers are strings, so leading zeros survive: 012345 stays 012345
        /// rather than becoming 12345 as an int would.
        /// </summary>
        [DataMember(IsRequired=true)]
        public string CheckAccountNumber { get; set; }

        [DataMember(IsRequired=true)]
        public string CheckRoutingNumber { get; set; }

        [DataMember(IsRequired=true)]
        public string PayToCompany { get; set; }

        [DataMember(IsRequired=true)]
        public string PayToFirstName { get; set; }

        [DataMember(IsRequired=true)]
        public string PayToLastName { get; set; }

        [DataMember(IsRequired=true)]
        public string EmployerName { get; set; }

        [DataMember(IsRequired=true)]
        public string EmployerAddress1 { get; set; }

        [DataMember(IsRequired=true)]
        public string EmployerAddress2 { get; set; }

        [DataMember(IsRequired=true)]
        public string EmployerCity { get; set; }

        [DataMember(IsRequired=true)]
        public string EmployerState { get; set; }

        [DataMember(IsRequired=true)]
        public string EmployerZip { get; set; }

        [DataMember(IsRequired=true)]
        public string EmployerPhone { get; set; }

        [DataMember(IsRequired=true)]
        public bool ExemptCity { get; set; }

        [DataMember(IsRequired=true)]
        public bool ExemptPayLimit { get; set; }

        [DataMember(IsRequired=true)]
        public bool ExemptState { get; set; }

        [DataMember(IsRequired=true)]
        public int ExtraTicketPriced { get; set; }

        [DataMember(IsRequired=true)]
        public int ExtraTicketUnpriced { get; set; }
        
        [DataMember(IsRequired = true)]
        public int AwardLevel { get; set; }

        [DataMember(IsRequired=true)]
        public decimal AwardBalance { get; set; }

        [DataMember(IsRequired=true)]
        public bool BuySalesTaxGst { get; set; }

        [DataMember(IsRequired=true)]
        public bool BuySalesTaxPst { get; set; }

        [DataMember(IsRequired=true)]
        public bool ShowPriceOnTicket { get; set; }

        [DataMember(IsRequired=true)]
        public string SpecialPricingBased { get; set; }

        [DataMember(IsRequired=true)]
        public string Note { get; set; }

        /// <summary>
        /// Because CreatedDate is non-nullable, an object without a real creation time still sends
        /// its construction stamp.
        /// </summary>
        [DataMember(IsRequired=true)]
        public DateTime CreatedDate { get; set; }

        [DataMember(IsRequired=true)]
        public DateTime? LastActive { get; set; }

        [DataMember(IsRequired=true)]
        public DateTime LastModifiedDate { get; set; }

        [DataMember(IsRequired=true)]
        public bool IsDisabled { get; set; }

        [DataMember(IsRequired=true)]
        public Guid? HomeYardId { get; set; }

        [DataMember(IsRequired=true)]
        public string CreatedYardName { get; set; }

        /// <summary>
        /// CreatedByUserId is required and non-nullable; Guid.Empty is what gets sent when no user
        /// is assigned.
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid CreatedByUserId { get; set; }
        /// <summary>
        /// The person name that created this account
        /// </summary>
        [DataMember(IsRequired=true)]
        public string CreatedByUserName { get; set; }
        /// <summary>
        /// Refers to the Tax Code Id used when buying items from this customer
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid? BuyTaxCodeUdlvId { get; set; }
        /// <summary>
        /// Refers to the Tax Code Id used when selling items to the customer
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid? SellTaxCodeUdlvId { get; set; }
        /// <summary>
        /// Refers to default Currency useed for this customer
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid? CurrencyId { get; set; }
        /// <summary>
        /// Refers to the Id of the yard the customer was created in
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid? CreatedInYardId { get; set; }
        /// <summary>
        /// Refers to the Name of the default HomeYard
        /// </summary>
        [DataMember(IsRequired=true)]
        public string HomeYardName { get; set; }
        /// <summary>
        /// Refers to if the customer current in a restricted pay period
        /// </summary>
        [DataMember(IsRequired=true)]
        public bool IsBlockedFromSelling { get; set; }
        /// <summary>
        /// Refers to whether this account will adhear to pricing structures.
        /// </summary>
        [DataMember(IsRequired=true)]
        public bool RestrictItemsToPriceList { get; set; }

        [DataMember(IsRequired=true)]
        public bool AccountingTransferCustomer { get; set; }
        /// <summary>
        /// Refers to whether this customer is deleted.
        /// </summary>
        [DataMember(IsRequired=true)]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Refers to the Id of the industry the account is pertaining to.
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid? IndustryUdlvId { get; set; }
    }
}
