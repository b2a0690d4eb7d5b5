/*
 * Defines the serializable forms in which customer records travel. The full record has identity,
 * address, tax, pricing, payee and check-mailing fields. A short form holds only Id and company,
 * and an update form holds the personal and address fields. A merge form adds ticket counts, a bar
 * code and last activity, and a last type links a customer to a price list. Constructors fill
 * strings with empty text and set Guids either to Guid.Empty or to a new Guid, while
 * DataContractSerializer skips those constructors and fills each required member from the message.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Full customer record. No member sets an Order, so DataContractSerializer writes elements in
    /// alphabetical order rather than declaration order. Because all members are required, an
    /// incoming element that is missing or out of that sequence makes deserialization fail.
    /// </summary>
    [DataContract]
    public class CustomerListInformation
    {
        /// <summary>
        /// Sets most members to empty text, Guid.Empty, zero or false. AccountUdlv, BirthDate,
        /// CurrencyId, GenderUdlvId, IdTypeUdlvId and FaceImage are not assigned and stay null.
        /// BuyFrom, FreightCarrier, IsRelated, PayTo and SellTo are not assigned either and stay
        /// false.
        /// </summary>
        public CustomerListInformation()
        {
            Id = Guid.Empty;
            CustomerNumber=string.Empty;
            Company=string.Empty;
            FirstName=string.Empty;
            MiddleName=string.Empty;
            LastName=string.Empty;
            Address1=string.Empty;
            Address2=string.Empty;
            City=string.Empty;
            State=string.Empty;
            Zip=string.Empty;
            Phone=string.Empty;
            IdNumber=string.Empty;
            IdState=  string.Empty;
            Extension= string.Empty;
            AwardBalance=  decimal.Zero;
            AwardLevel=  0;
            IsDisabled= false;
            // PayToId and BillToId are non-nullable Guids, so they cannot hold null; a new
            // instance holds Guid.Empty in both.
            PayToId= Guid.Empty;
            BillToId= Guid.Empty;
            PayToCompany=  string.Empty;
            PayToFirstName=  string.Empty;
            PayToLastName=  string.Empty;
            Country=  string.Empty;
            BuyTaxCode= string.Empty;
            SellTaxCode= string.Empty;
            // HomeYardId, CreatedInYardId and PaymentTermsId are nullable yet start as Guid.Empty,
            // so HasValue is true for them on a new instance. CurrencyId, by contrast, stays null.
            HomeYardId=  Guid.Empty;
            CreatedInYardId= Guid.Empty;
            PaymentTermsId= Guid.Empty;
            ShowPriceOnTicket=  false;
            CheckPayTo=  string.Empty;
            CheckName=  string.Empty;
            CheckAddress1=  string.Empty;
            CheckAddress2=  string.Empty;
            CheckCity=  string.Empty;
            CheckState=  string.Empty;
            CheckZip=  string.Empty;
            IsBlockedFromSelling=  false;
            RestrictItemsToPriceList=  false;
            AcctCustomerNumber = string.Empty;
            PayToOnly = false;
            IsDispatch=  false;
            ExemptCity=  false;
            ExemptState=  false;

        }

        /// <summary>
        /// For nullable members such as this one, IsRequired only demands that the element be
        /// present, so a null value is still accepted when sent as a nil element.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? AccountUdlv { get; set; }
        [DataMember(IsRequired = true)]
        public string Address1 { get; set; }
        [DataMember(IsRequired = true)]
        public string Address2 { get; set; }
        [DataMember(IsRequired = true)]
        public decimal AwardBalance { get; set; }
        [DataMember(IsRequired = true)]
        public int AwardLevel { get; set; }
        [DataMember(IsRequired = true)]
        public Guid BillToId { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? BirthDate { get; set; }
        [DataMember(IsRequired = true)]
        public bool BuyFrom { get; set; }
        [DataMember(IsRequired = true)]
        public string BuyTaxCode { get; set; }
        [DataMember(IsRequired = true)]
        public string City { get; set; }
        [DataMember(IsRequired = true)]
        public string Company { get; set; }
        [DataMember(IsRequired = true)]
        public string Country { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? CreatedInYardId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string Extension { get; set; }
        /// <summary>
        /// The serializer writes the image bytes inline as base64 text, so large images enlarge
        /// every message that carries this record. The constructor leaves this member null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte[] FaceImage { get; set; }
        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }
        [DataMember(IsRequired = true)]
        public bool FreightCarrier { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? GenderUdlvId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? HomeYardId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public string IdNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string IdState { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? IdTypeUdlvId { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsDispatch { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsRelated { get; set; }
        [DataMember(IsRequired = true)]
        public string LastName { get; set; }
        [DataMember(IsRequired = true)]
        public string MiddleName { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? PaymentTermsId { get; set; }
        [DataMember(IsRequired = true)]
        public bool PayTo { get; set; }
        [DataMember(IsRequired = true)]
        public string PayToCompany { get; set; }
        [DataMember(IsRequired = true)]
        public string PayToFirstName { get; set; }
        [DataMember(IsRequired = true)]
        public Guid PayToId { get; set; }
        [DataMember(IsRequired = true)]
        public string PayToLastName { get; set; }
        [DataMember(IsRequired = true)]
        public string Phone { get; set; }
        [DataMember(IsRequired = true)]
        public string SellTaxCode { get; set; }
        [DataMember(IsRequired = true)]
        public bool SellTo { get; set; }
        [DataMember(IsRequired = true)]
        public bool ShowPriceOnTicket { get; set; }
        [DataMember(IsRequired = true)]
        public string State { get; set; }
        [DataMember(IsRequired = true)]
        public string Zip { get; set; }
        [DataMember(IsRequired = true)]
        public string CheckPayTo { get; set; }
        [DataMember(IsRequired = true)]
        public string CheckName { get; set; }
        [DataMember(IsRequired = true)]
        public string CheckAddress1 { get; set; }
        [DataMember(IsRequired = true)]
        public string CheckAddress2 { get; set; }
        [DataMember(IsRequired = true)]
        public string CheckCity { get; set; }
        [DataMember(IsRequired = true)]
        public string CheckState { get; set; }
        [DataMember(IsRequired = true)]
        public string CheckZip { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsBlockedFromSelling { get; set; }
        [DataMember(IsRequired = true)]
        public bool RestrictItemsToPriceList { get; set; }
        [DataMember(IsRequired=true)]
        public string AcctCustomerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public bool PayToOnly { get; set; }
        [DataMember(IsRequired = true)]
        public bool ExemptState { get; set; }
        [DataMember(IsRequired = true)]
        public bool ExemptCity { get; set; }
    }
    /// <summary>
    /// Minimal customer form. Id starts as Guid.Empty and Company as empty text.
    /// </summary>
    [DataContract]
    public class CustomerShortListInformation
    {
        public CustomerShortListInformation()
        {
            Id = Guid.Empty;
            Company = string.Empty; 
        }

      

        [DataMember(IsRequired = true)]
        public string Company { get; set; }
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
    /// <summary>
    /// Holds a subset of CustomerListInformation's personal, identification and address members,
    /// with matching names and types.
    /// </summary>
    public class CustomerUpdateListInformation
    {
        /// <summary>
        /// Unlike CustomerListInformation's constructor, this one leaves IdNumber and IdState null
        /// rather than empty. BirthDate, GenderUdlvId and IdTypeUdlvId also stay null.
        /// </summary>
        public CustomerUpdateListInformation()
        {
            Id= Guid.Empty;
            CustomerNumber= string.Empty; 
            Company= string.Empty; 
            FirstName= string.Empty; 
            MiddleName= string.Empty; 
            LastName= string.Empty; 
            Address1= string.Empty; 
            Address2= string.Empty; 
            City= string.Empty; 
            State= string.Empty; 
            Zip= string.Empty; 
            Phone= string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string Address1 { get; set; }
        [DataMember(IsRequired = true)]
        public string Address2 { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? BirthDate { get; set; }
        [DataMember(IsRequired = true)]
        public string City { get; set; }
        [DataMember(IsRequired = true)]
        public string Company { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? GenderUdlvId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public string IdNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string IdState { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? IdTypeUdlvId { get; set; }
        [DataMember(IsRequired = true)]
        public string LastName { get; set; }
        [DataMember(IsRequired = true)]
        public string MiddleName { get; set; }
        [DataMember(IsRequired = true)]
        public string Phone { get; set; }
        [DataMember(IsRequired = true)]
        public string State { get; set; }
        [DataMember(IsRequired = true)]
        public string Zip { get; set; }
    }

    /// <summary>
    /// Customer summary with ticket activity, bar code and last activity date.
    /// </summary>
    [DataContract]
    public class CustomerMergeInformation
    {
        public CustomerMergeInformation()
        {
            // Unlike the list, short-list and update forms, each instance built in code gets its
            // own new Id rather than Guid.Empty.
            Id = Guid.NewGuid();
            Company = string.Empty;
            CustomerNumber= string.Empty;
            FirstName= string.Empty;
            MiddleName= string.Empty;
            LastName= string.Empty;
            Address1= string.Empty;
            Address2= string.Empty; 
            City= string.Empty;
            State= string.Empty;
            Zip= string.Empty;
            Phone= string.Empty;
            // TotalTickets and TicketCount are separate counters, both starting at zero, and
            // nothing in this type keeps them in step.
            TotalTickets= 0;
            IdNumber= string.Empty;
            BarCode= string.Empty;
            // LastActive is nullable and starts null, so a new instance carries no activity date.
            LastActive = null;
            TicketCount = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public string Company { get;set;}
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }
        [DataMember(IsRequired = true)]
        public string MiddleName { get; set; }
        [DataMember(IsRequired = true)]
        public string LastName { get; set; }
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
        public string Phone { get; set; }
        [DataMember(IsRequired = true)]
        public int TotalTickets { get; set; }
        [DataMember(IsRequired = true)]
        public string IdNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string BarCode { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? LastActive { get; set; }
        [DataMember(IsRequired = true)]
        public int TicketCount { get; set; }
    }
    /// <summary>
    /// Links a customer to a price list through CustomerId and PriceListId. Ranking and
    /// SpecialPriceTypeId are plain ints, unlike the Guid keys beside them.
    /// </summary>
    [DataContract]
    public class CustomerSpecialPriceListInformation
    {
        public CustomerSpecialPriceListInformation()
        {
            // Id is new for each instance. CustomerId and PriceListId remain Guid.Empty until they
            // are assigned, and both ints start at zero.
            Id= Guid.NewGuid();
            CustomerId= Guid.Empty;
            PriceListId= Guid.Empty;
            Ranking= 0;
            SpecialPriceTypeId = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid PriceListId { get; set; }
        [DataMember(IsRequired = true)]
        public int Ranking { get; set; }
        [DataMember(IsRequired = true)]
        public int SpecialPriceTypeId { get; set; }
    }
}
