/*
 * Describes one customer account: identity and ID-document details, addresses, check and employer
 * details, role and tax flags, balances, audit dates, and many text fields prefixed Old. Optional
 * links to list values, terms, yards, currency and other customers are held as nullable Guid keys
 * beside matching virtual navigation properties. The constructor gives each related-item
 * collection an empty set so callers can add to it at once. Because the class is partial, other
 * declarations of the same name can add members.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class Customer
    {
        /// <summary>
        /// Each collection gets its own new HashSet so code can call Add on a fresh Customer
        /// without a null check. The setters are public, so a caller that assigns null or another
        /// collection replaces this set. A HashSet silently ignores an item it already holds,
        /// judged by the element type's equality.
        /// </summary>
        public Customer()
        {
            this.AccountPayableLineItems = new HashSet<AccountPayableLineItem>();
            this.AccountsPayableCashiers = new HashSet<AccountsPayableCashier>();
            this.ApprovalListCustomerXLinks = new HashSet<ApprovalListCustomerXLink>();
            this.Bookings = new HashSet<Booking>();
            this.CommodityPriceLogs = new HashSet<CommodityPriceLog>();
            this.Contacts = new HashSet<Contact>();
            this.Containers = new HashSet<Container>();
            this.ContractHeads = new HashSet<ContractHead>();
            // ContractHeads, ContractHeads1 and ContractHeads2 need separate instances, because
            // sharing one set would make an item added to one appear in all three. The same holds
            // for the numbered PurchaseOrderHeads, ShipmentHeads and TicketHeads sets.
            this.ContractHeads1 = new HashSet<ContractHead>();
            this.ContractHeads2 = new HashSet<ContractHead>();
            // Customer1 and Customer11 hold other Customer objects, so this customer can be the
            // related side for other customers in two separate relationships.
            this.Customer1 = new HashSet<Customer>();
            this.Customer11 = new HashSet<Customer>();
            this.CustomerAddresses = new HashSet<CustomerAddress>();
            this.CustomerCertificates = new HashSet<CustomerCertificate>();
            this.CustomerPriceLists = new HashSet<CustomerPriceList>();
            this.CustomerSalesTaxes = new HashSet<CustomerSalesTax>();
            this.DispatchAgreements = new HashSet<DispatchAgreement>();
            this.DispatchContainerMovementLogs = new HashSet<DispatchContainerMovementLog>();
            this.Fingerprints = new HashSet<Fingerprint>();
            this.FreightRates = new HashSet<FreightRate>();
            this.FreightRateCustomerXLinks = new HashSet<FreightRateCustomerXLink>();
            this.IdentificationImages = new HashSet<IdentificationImage>();
            this.InvoiceHeads = new HashSet<InvoiceHead>();
            this.MessageAssignments = new HashSet<MessageAssignment>();
            this.Packs = new HashSet<Pack>();
            this.PurchaseOrderHeads = new HashSet<PurchaseOrderHead>();
            this.PurchaseOrderHeads1 = new HashSet<PurchaseOrderHead>();
            this.PurchaseOrderHeads2 = new HashSet<PurchaseOrderHead>();
            this.Quotes = new HashSet<Quote>();
            this.SettlementHeads = new HashSet<SettlementHead>();
            this.ShipmentHeads = new HashSet<ShipmentHead>();
            this.ShipmentHeads1 = new HashSet<ShipmentHead>();
            this.ShipmentHeads2 = new HashSet<ShipmentHead>();
            this.ShipmentHeads3 = new HashSet<ShipmentHead>();
            this.TicketHeads = new HashSet<TicketHead>();
            this.TicketHeads1 = new HashSet<TicketHead>();
            this.TicketHeads2 = new HashSet<TicketHead>();
            this.TransferSentHeads = new HashSet<TransferSentHead>();
            this.Vehicles = new HashSet<Vehicle>();
            this.DispatchWorkOrders = new HashSet<DispatchWorkOrder>();
        }
    
        /// <summary>
        /// Identity of the customer. Other classes point back here through Guid fields such as
        /// CustomerAddress.CustomerId and CustomerCertificate.CustomerId.
        /// </summary>
        public System.Guid Id { get; set; }
        /// <summary>
        /// The fields ending in UdlvId are nullable, so null means no list value was picked. They
        /// sit beside the numbered UserDefinedListValue properties, whose suffixes do not say which
        /// field each one follows.
        /// </summary>
        public Nullable<System.Guid> IdTypeUdlvId { get; set; }
        public Nullable<System.Guid> GenderUdlvId { get; set; }
        public Nullable<System.Guid> RaceUdlvId { get; set; }
        public Nullable<System.Guid> HairColorUdlvId { get; set; }
        public Nullable<System.Guid> EyeColorUdlvId { get; set; }
        public Nullable<System.Guid> ApUdlvId { get; set; }
        public Nullable<System.Guid> ArUdlvId { get; set; }
        public Nullable<System.Guid> BillingTermsId { get; set; }
        /// <summary>
        /// Unlike the nullable Id fields around it, BillToId can never be null, so every Customer
        /// carries some value here even when nothing was chosen. PayToId behaves the same way.
        /// </summary>
        public System.Guid BillToId { get; set; }
        public Nullable<System.Guid> BrokerUdlvId { get; set; }
        public Nullable<System.Guid> CurrencyUdlvId { get; set; }
        public Nullable<System.Guid> AccountUdlvId { get; set; }
        public Nullable<System.Guid> AccountManagerUdlvId { get; set; }
        public Nullable<System.Guid> PayTermsId { get; set; }
        public System.Guid PayToId { get; set; }
        /// <summary>
        /// This is an int rather than a Guid, so it does not match the key style of the other Id
        /// fields. The meaning of each number is not set in this class.
        /// </summary>
        public int PaymentMethodId { get; set; }
        /// <summary>
        /// Address, name and phone fields are plain strings with no length or format checks here,
        /// so both null and empty text are possible.
        /// </summary>
        public string Company { get; set; }
        public string Attention { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string County { get; set; }
        public string Country { get; set; }
        public string BarCode { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Suffix { get; set; }
        public string Phone { get; set; }
        public string Extension { get; set; }
        public string Fax { get; set; }
        /// <summary>
        /// IdNumber, IdState, IdExpires and IdMarks describe an identity document. IdExpires is
        /// nullable, so a document with no expiry stays null instead of taking a default date.
        /// </summary>
        public string IdNumber { get; set; }
        public string IdState { get; set; }
        public Nullable<System.DateTime> IdExpires { get; set; }
        public string IdMarks { get; set; }
        /// <summary>
        /// IdImage is a single string, separate from the IdentificationImages collection, and
        /// nothing in this class keeps the two in step.
        /// </summary>
        public string IdImage { get; set; }
        public string Height { get; set; }
        public string Weight { get; set; }
        public Nullable<System.DateTime> BirthDate { get; set; }
        /// <summary>
        /// The certificate number and expiration stored directly here are independent of the
        /// CustomerCertificates collection, so changing one does not change the other.
        /// </summary>
        public string CertificateNumber { get; set; }
        public Nullable<System.DateTime> CertificateExpiration { get; set; }
        public string AcctCustomerNumber { get; set; }
        public string FederalIdNumber { get; set; }
        /// <summary>
        /// These decimal amounts sit apart from the SellSalesTaxGst and SellSalesTaxPst flags
        /// below. Nothing here ties them together, so setting a flag to false leaves its amount
        /// unchanged.
        /// </summary>
        public decimal SellSalesTaxGstAmount { get; set; }
        public decimal SellSalesTaxPstAmount { get; set; }
        public string CheckPayTo { get; set; }
        public string CheckName { get; set; }
        public string CheckAddress1 { get; set; }
        public string CheckAddress2 { get; set; }
        public string CheckCity { get; set; }
        public string CheckState { get; set; }
        public string CheckZip { get; set; }
        public string EmployerName { get; set; }
        public string EmployerAddress1 { get; set; }
        public string EmployerAddress2 { get; set; }
        public string EmployerCity { get; set; }
        public string EmployerState { get; set; }
        public string EmployerZip { get; set; }
        public string EmployerPhone { get; set; }
        /// <summary>
        /// The role flags are independent booleans, all false on a new object, so one customer can
        /// be a buyer, seller, payee and carrier at once.
        /// </summary>
        public bool BuyFrom { get; set; }
        public bool SellTo { get; set; }
        public bool PayTo { get; set; }
        public bool FreightCarrier { get; set; }
        public bool IsRelated { get; set; }
        public bool SellSalesTaxGst { get; set; }
        public bool SellSalesTaxPst { get; set; }
        public bool ExemptCity { get; set; }
        public bool ExemptPayLimit { get; set; }
        public bool ExemptState { get; set; }
        /// <summary>
        /// ExtraTicketPriced and ExtraTicketUnpriced are plain ints that start at zero and accept
        /// any int value.
        /// </summary>
        public int ExtraTicketPriced { get; set; }
        public int ExtraTicketUnpriced { get; set; }
        /// <summary>
        /// AwardLevel is an int while AwardBalance is a decimal, so the balance keeps exact
        /// fractional amounts such as 12.50 without rounding.
        /// </summary>
        public int AwardLevel { get; set; }
        public decimal AwardBalance { get; set; }
        public bool BuySalesTaxGst { get; set; }
        public bool BuySalesTaxPst { get; set; }
        public bool ShowPriceOnTicket { get; set; }
        public string SpecialPricingBased { get; set; }
        public string Note { get; set; }
        /// <summary>
        /// CreatedDate and LastModifiedDate cannot be null, so an unset value reads as
        /// DateTime.MinValue. LastActive is nullable and stays null until a value is stored.
        /// </summary>
        public System.DateTime CreatedDate { get; set; }
        public System.Guid CreatedByUserId { get; set; }
        public Nullable<System.DateTime> LastActive { get; set; }
        public System.DateTime LastModifiedDate { get; set; }
        /// <summary>
        /// IsDisabled and IsDeleted are separate flags, both false by default, so a record can be
        /// disabled without being deleted and the reverse.
        /// </summary>
        public bool IsDisabled { get; set; }
        /// <summary>
        /// Both yard keys are optional. The Yard and Yard1 navigation properties hold the related
        /// Yard objects.
        /// </summary>
        public Nullable<System.Guid> CreatedInYardId { get; set; }
        public Nullable<System.Guid> HomeYardId { get; set; }
        /// <summary>
        /// Every field prefixed Old is a string, including ones whose names suggest amounts such as
        /// OldBALANCE, so their text must be parsed before any arithmetic or comparison.
        /// </summary>
        public string OldPOSITION { get; set; }
        public string OldTITLE { get; set; }
        public string OldTWO_TIX { get; set; }
        public string OldMATRIXNO { get; set; }
        public string OldGROUP1 { get; set; }
        public string OldGROUP2 { get; set; }
        public string OldGROUP3 { get; set; }
        public string OldPAYTO { get; set; }
        public string OldONACCOUNT { get; set; }
        public string OldPAYMETHOD { get; set; }
        public string OldLICENSE { get; set; }
        public string OldSITEID { get; set; }
        public string OldINVWGTCODE { get; set; }
        public string OldSIGONFILE { get; set; }
        public string OldTERMS { get; set; }
        public string OldACCT_TYPE { get; set; }
        public string OldBRTRADER { get; set; }
        public string OldIPDELTRK { get; set; }
        public string OldOPEN35760 { get; set; }
        public string OldBALANCE { get; set; }
        public string OldYTDPURCH { get; set; }
        public string OldLSTPURCH { get; set; }
        public string OldYTDPAYM { get; set; }
        public string OldLSTPAYM { get; set; }
        public string OldOPEN1 { get; set; }
        public string OldSPLC_CODE { get; set; }
        public string OldOPEN16 { get; set; }
        public string OldPDISC { get; set; }
        public string OldPDAYS { get; set; }
        public string OldPNET { get; set; }
        public string OldPDESC { get; set; }
        public string OldBILLTO { get; set; }
        public string OldACCTCODE { get; set; }
        public string OldACCTMGR { get; set; }
        public string OldFROMPHONE { get; set; }
        public string OldSGROUP1 { get; set; }
        public string OldSGROUP2 { get; set; }
        public string OldSGROUP3 { get; set; }
        public string OldRACE { get; set; }
        public string OldGENDER { get; set; }
        public string OldHAIRCOLOR { get; set; }
        public string OldEYECOLOR { get; set; }
        public string OldSTARTEDBY { get; set; }
        public string OldIDTYPE { get; set; }
        public string OldPRICENO { get; set; }
        public string OldCURRENCY { get; set; }
        public string OldAPACCT { get; set; }
        public string OldARACCT { get; set; }
        public string OldCERTONFILE { get; set; }
        /// <summary>
        /// IsDefault is a per-record flag, and nothing in this class limits how many customers have
        /// it set.
        /// </summary>
        public bool IsDefault { get; set; }
        /// <summary>
        /// CustomerNumber and AcctCustomerNumber are separate text fields, and neither is checked
        /// for uniqueness here.
        /// </summary>
        public string CustomerNumber { get; set; }
        public Nullable<System.Guid> BuyTaxCodeUdlvId { get; set; }
        public Nullable<System.Guid> SellTaxCodeUdlvId { get; set; }
        /// <summary>
        /// Currency is recorded three ways: CurrencyId, CurrencyUdlvId and OldCURRENCY. The
        /// Currency navigation property holds a related Currency object, and nothing here keeps the
        /// three fields in agreement.
        /// </summary>
        public Nullable<System.Guid> CurrencyId { get; set; }
        public bool IsDispatch { get; set; }
        public bool IsBlockedFromSelling { get; set; }
        public bool RestrictItemsToPriceList { get; set; }
        public bool AccountingTransferCustomer { get; set; }
        /// <summary>
        /// Account and routing numbers are kept as strings, which preserves any leading zeros that
        /// a numeric type would drop.
        /// </summary>
        public string CheckAccountNumber { get; set; }
        public string CheckRoutingNumber { get; set; }
        public bool IsDeleted { get; set; }
        public Nullable<System.Guid> IndustryUdlvId { get; set; }
    
        /// <summary>
        /// Navigation properties are virtual, so a derived class can override them. Collections are
        /// typed as ICollection, so any collection type can be assigned in place of the HashSets
        /// made by the constructor.
        /// </summary>
        public virtual ICollection<AccountPayableLineItem> AccountPayableLineItems { get; set; }
        public virtual ICollection<AccountsPayableCashier> AccountsPayableCashiers { get; set; }
        public virtual ICollection<ApprovalListCustomerXLink> ApprovalListCustomerXLinks { get; set; }
        public virtual ICollection<Booking> Bookings { get; set; }
        public virtual ICollection<CommodityPriceLog> CommodityPriceLogs { get; set; }
        public virtual ICollection<Contact> Contacts { get; set; }
        public virtual ICollection<Container> Containers { get; set; }
        public virtual ICollection<ContractHead> ContractHeads { get; set; }
        public virtual ICollection<ContractHead> ContractHeads1 { get; set; }
        public virtual ICollection<ContractHead> ContractHeads2 { get; set; }
        public virtual Currency Currency { get; set; }
        /// <summary>
        /// The numbered UserDefinedListValue properties all share one type, and their suffixes
        /// carry no meaning in this class, so confirm which key each one follows before using it.
        /// </summary>
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue1 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue2 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue3 { get; set; }
        /// <summary>
        /// PaymentTerm and PaymentTerm1 are separate references beside the BillingTermsId and
        /// PayTermsId keys.
        /// </summary>
        public virtual PaymentTerm PaymentTerm { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue4 { get; set; }
        public virtual User User { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue5 { get; set; }
        public virtual ICollection<Customer> Customer1 { get; set; }
        /// <summary>
        /// Customer2 and Customer3 are single Customer references, letting this customer point to
        /// other customers in two separate places.
        /// </summary>
        public virtual Customer Customer2 { get; set; }
        public virtual ICollection<Customer> Customer11 { get; set; }
        public virtual Customer Customer3 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue6 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue7 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue8 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue9 { get; set; }
        public virtual PaymentTerm PaymentTerm1 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue10 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue11 { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue12 { get; set; }
        public virtual Yard Yard { get; set; }
        public virtual Yard Yard1 { get; set; }
        public virtual ICollection<CustomerAddress> CustomerAddresses { get; set; }
        public virtual ICollection<CustomerCertificate> CustomerCertificates { get; set; }
        public virtual ICollection<CustomerPriceList> CustomerPriceLists { get; set; }
        public virtual ICollection<CustomerSalesTax> CustomerSalesTaxes { get; set; }
        public virtual ICollection<DispatchAgreement> DispatchAgreements { get; set; }
        public virtual ICollection<DispatchContainerMovementLog> DispatchContainerMovementLogs { get; set; }
        public virtual ICollection<Fingerprint> Fingerprints { get; set; }
        public virtual ICollection<FreightRate> FreightRates { get; set; }
        public virtual ICollection<FreightRateCustomerXLink> FreightRateCustomerXLinks { get; set; }
        public virtual ICollection<IdentificationImage> IdentificationImages { get; set; }
        public virtual ICollection<InvoiceHead> InvoiceHeads { get; set; }
        public virtual ICollection<MessageAssignment> MessageAssignments { get; set; }
        public virtual ICollection<Pack> Packs { get; set; }
        public virtual ICollection<PurchaseOrderHead> PurchaseOrderHeads { get; set; }
        public virtual ICollection<PurchaseOrderHead> PurchaseOrderHeads1 { get; set; }
        public virtual ICollection<PurchaseOrderHead> PurchaseOrderHeads2 { get; set; }
        public virtual ICollection<Quote> Quotes { get; set; }
        public virtual ICollection<SettlementHead> SettlementHeads { get; set; }
        public virtual ICollection<ShipmentHead> ShipmentHeads { get; set; }
        public virtual ICollection<ShipmentHead> ShipmentHeads1 { get; set; }
        public virtual ICollection<ShipmentHead> ShipmentHeads2 { get; set; }
        public virtual ICollection<ShipmentHead> ShipmentHeads3 { get; set; }
        public virtual ICollection<TicketHead> TicketHeads { get; set; }
        public virtual ICollection<TicketHead> TicketHeads1 { get; set; }
        public virtual ICollection<TicketHead> TicketHeads2 { get; set; }
        public virtual ICollection<TransferSentHead> TransferSentHeads { get; set; }
        public virtual ICollection<Vehicle> Vehicles { get; set; }
        public virtual ICollection<DispatchWorkOrder> DispatchWorkOrders { get; set; }
    }
}
