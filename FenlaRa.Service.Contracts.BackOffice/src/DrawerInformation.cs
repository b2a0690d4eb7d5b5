/*
 * Defines serializable forms for cash drawers and the cash that moves through them. They cover a
 * drawer's setup and status, a drawer's balances between opening and closing, a count for one
 * denomination and payment totals by method. They also cover a single addition or removal of cash,
 * plus that entry extended with yard name, address and phone. Constructors preset every string and
 * most other members. Some types take a new Guid.NewGuid() Id, others start at Guid.Empty, and
 * several stamp dates through DateHelper.Now(). Every member is required, so each must appear in
 * an incoming message.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class DrawerInformation
    {
        /// <summary>
        /// Id is new for each instance, while DrawerTypeId and YardId start as Guid.Empty and
        /// CurrencyId starts null. The drawer starts in the Close status with an empty CurrentUser.
        /// </summary>
        public DrawerInformation()
        {
            Id = Guid.NewGuid();
            DrawerName = string.Empty;
            DrawerDescription = string.Empty;
            Logable = 0;
            DeviceId = string.Empty;
            DrawerTypeId = Guid.Empty;
            BeginingBalance = decimal.Zero;

            LastTransaction = string.Empty;
            LastAtmSequence = string.Empty;
            // LastClosingDate and LastClosingTime each take their own DateHelper.Now() call rather
            // than sharing one value, so they are not guaranteed to be identical.
            LastClosingDate = DateHelper.Now();
            LastClosingTime = DateHelper.Now();
            CurrentDrawerStatus = DrawerStatusType.Close;
            CurrentUser = string.Empty;
            YardId = Guid.Empty;
            CurrencyId = null;
            IsMultiUser = false;
            IsDisabled = false;

        }

        [DataMember(IsRequired =true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid DrawerTypeId { get; set; }

        [DataMember(IsRequired = true)]
        public string DrawerName { get; set; }

        [DataMember(IsRequired = true)]
        public string DrawerDescription { get; set; }

        [DataMember(IsRequired = true)]
        public string DeviceId { get; set; }

        [DataMember(IsRequired = true)]
        public int Logable { get; set; }

        /// <summary>
        /// The property name, spelling included, becomes the contract element name, so renaming it
        /// breaks messages exchanged with peers that use the current name.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal BeginingBalance { get; set; }

        [DataMember(IsRequired = true)]
        public string LastTransaction { get; set; }

        [DataMember(IsRequired = true)]
        public string LastAtmSequence { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime LastClosingTime { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime LastClosingDate { get; set; }

        [DataMember(IsRequired = true)]
        public DrawerStatusType CurrentDrawerStatus { get; set; }

        [DataMember(IsRequired = true)]
        public string CurrentUser { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsMultiUser { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }
    }

    /// <summary>
    /// Holds one drawer's balances between its opening and closing. Unlike DrawerInformation, its
    /// Id starts as Guid.Empty.
    /// </summary>
    [DataContract]
    public class CashDrawerInformation
    {
        /// <summary>
        /// UserId starts null and every decimal is zero. CashRemoved is not assigned here but is
        /// still zero, because zero is the decimal default.
        /// </summary>
        public CashDrawerInformation()
        {
            Id = Guid.Empty;
            UserId= null;
            UserName= string.Empty;
            BeginingBalance= decimal.Zero;
            EndingBalance = decimal.Zero;
            CashAdded = decimal.Zero;
            CashPayments = decimal.Zero;
            CashinDrawer = decimal.Zero;
            CashOverorShort = decimal.Zero;
            // DateClosed is nullable and starts null while DateOpened is stamped, so a new
            // instance has an opening date and no closing date.
            DateClosed = null;
            DateOpened = DateHelper.Now();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? UserId { get; set; }
        [DataMember(IsRequired = true)]
        public string UserName { get; set; }
        [DataMember(IsRequired = true)]
        public decimal BeginingBalance { get; set; }
        [DataMember(IsRequired = true)]
        public decimal EndingBalance { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CashAdded { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CashRemoved { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CashPayments { get; set; }
        /// <summary>
        /// Nothing in this type derives CashinDrawer or CashOverorShort from the other amounts;
        /// both are stored exactly as set.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal CashinDrawer { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CashOverorShort { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateOpened { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }
    }


    /// <summary>
    /// A count for one denomination of a currency.
    /// </summary>
    [DataContract]
    public class DenominationInformation
    {
        public DenominationInformation()
        {
            // Id is new for each instance, while DenominationId and CurrencyId start as
            // Guid.Empty. Factor and Count start at zero, and nothing in this type combines them.
            Id= Guid.NewGuid();
            DenominationId= Guid.Empty;
            CurrencyId= Guid.Empty;
            Description= string.Empty;
            Factor= decimal.Zero;
            Count = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        
        [DataMember(IsRequired = true)]
        public Guid CurrencyId { get; set; }
        
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        
        [DataMember(IsRequired = true)]
        public decimal Factor { get; set; }
        
        [DataMember(IsRequired = true)]
        public int Count { get; set; }
        
        [DataMember(IsRequired = true)]
        public Guid DenominationId { get; set; }
    }
    /// <summary>
    /// Seven payment totals, all starting at zero, with no Id or drawer key of their own.
    /// </summary>
    [DataContract]
    public class CashDrawerPaymentInformation
    {
        public CashDrawerPaymentInformation()
        {
            CashPayments= decimal.Zero;
            InvoicePayments = decimal.Zero;
            EzCashPayments = decimal.Zero;
            CheckPayments = decimal.Zero;
            WriteOffs = decimal.Zero;
            CreditCardPayments = decimal.Zero;
            PaymentMethodDeductions= decimal.Zero;
        }

        [DataMember(IsRequired = true)]
        public decimal CashPayments { get; set; }
        [DataMember(IsRequired = true)]
        public decimal InvoicePayments { get; set; }
        [DataMember(IsRequired = true)]
        public decimal EzCashPayments { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CheckPayments { get; set; }
        [DataMember(IsRequired = true)]
        public decimal WriteOffs { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CreditCardPayments { get; set; }
        [DataMember(IsRequired = true)]
        public decimal PaymentMethodDeductions { get; set; }
    }
    
    /// <summary>
    /// A single cash addition or removal against a drawer.
    /// </summary>
    [DataContract]
    public class AddRemoveCashInformation
    {
        public AddRemoveCashInformation()
        {
            // Id is new for each instance. DrawerId, CashDrawerId, TransactionId and UserId are
            // non-nullable and start as Guid.Empty, while AddRemoveReasonUdlvId starts null next
            // to an empty AddRemoveReason.
            Id = Guid.NewGuid();
            DrawerId = Guid.Empty;
            CashDrawerId = Guid.Empty;
            Amount = decimal.Zero;
            DrawerName = string.Empty;
            ReceiptNumber = 0;
            // TransactionType starts at AddRemoveCashReason.None and is kept separately from the
            // IsAdded flag.
            TransactionType = AddRemoveCashReason.None;
            Date = DateHelper.Now();
            Payee = string.Empty;
            TransactionId = Guid.Empty;
            // IsAdded starts true, so an entry built in code counts as an addition until the flag
            // is set to false.
            IsAdded = true;
            CurrentUser = string.Empty;
            UserId = Guid.Empty;
            AddRemoveReasonUdlvId = null;
            AddRemoveReason = string.Empty;

        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        
        [DataMember(IsRequired = true)]
        public Guid TransactionId { get; set; }
        
        [DataMember(IsRequired = true)]
        public Guid CashDrawerId { get; set; }
        
        [DataMember(IsRequired = true)]
        public Guid DrawerId { get; set; }
        
        /// <summary>
        /// ReceiptNumber is a long that starts at 0.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long ReceiptNumber { get; set; }
        
        [DataMember(IsRequired = true)]
        public string DrawerName { get; set; }
        
        [DataMember(IsRequired = true)]
        public decimal Amount { get; set; }
        
        [DataMember(IsRequired = true)]
        public DateTime Date { get; set; }
        
        [DataMember(IsRequired = true)]
        public AddRemoveCashReason TransactionType { get; set; }
        
        [DataMember(IsRequired = true)]
        public string Payee { get; set; }
        
        [DataMember(IsRequired = true)]
        public bool IsAdded { get; set; }
        
        [DataMember(IsRequired = true)]
        public string CurrentUser { get; set; }
        
        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? AddRemoveReasonUdlvId { get; set; }

        [DataMember(IsRequired = true)]
        public string AddRemoveReason { get; set; }
    }
    /// <summary>
    /// Extends an add/remove entry with the yard's name, address and phone. The serializer writes
    /// the inherited members before these, and all of them remain required.
    /// </summary>
    [DataContract]
    public class AddRemoveCashReportInformation : AddRemoveCashInformation
    {
        /// <summary>
        /// C# runs the base constructor first, so an instance gets the base defaults before the
        /// yard strings are emptied. Those defaults include a new Id, a DateHelper.Now() date and
        /// IsAdded set to true.
        /// </summary>
        public AddRemoveCashReportInformation()
        {
            YardName = string.Empty; 
            YardAddress1= string.Empty; 
            YardAddress2= string.Empty;
            YardZip = string.Empty;
            YardCity= string.Empty; 
            YardState= string.Empty;
            YardPhone= string.Empty; 
        }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
        [DataMember(IsRequired = true)]
        public string YardAddress1 { get; set; }
        [DataMember(IsRequired = true)]
        public string YardAddress2 { get; set; }
        [DataMember(IsRequired = true)]
        public string YardZip { get; set; }
        [DataMember(IsRequired = true)]
        public string YardCity { get; set; }
        [DataMember(IsRequired = true)]
        public string YardState { get; set; }
        [DataMember(IsRequired = true)]
        public string YardPhone { get; set; }
    }
}
