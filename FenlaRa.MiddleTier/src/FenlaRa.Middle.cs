/*
 * Plain data holders for payables, checks, ACH transfers, cash drawers, approvals, certificates,
 * bookings, cameras and client machines; each is a partial class of auto-properties with no logic
 * beyond constructors. Records point at one another in two ways: a Guid or nullable Guid property
 * holds the raw key, and a virtual property of the related type holds the linked object. Nothing
 * here keeps a key and its object in step, so setting one leaves the other as it was. Classes that
 * own one-to-many links start each such collection as an empty HashSet, so a new instance can be
 * added to at once; single references start out null.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class AccountingParameter
    {
        /// <summary>
        /// A single text Value scoped by three ids, with no navigation references, so only raw keys
        /// link it to yards, users or the referenced record.
        /// </summary>
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        public System.Guid UserId { get; set; }
        public System.Guid ReferenceId { get; set; }
        /// <summary>
        /// Stored as free text with no parsing here, so any typed meaning is applied by whoever
        /// reads it; it stays null until set.
        /// </summary>
        public string Value { get; set; }
    }
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class AccountPayableLineItem
    {
        public AccountPayableLineItem()
        {
            // Seeding the set means callers can Add without a null check, but the public setter
            // can still replace it, null included.
            this.SettlementHeadAccountPayableLineItemXLinks = new HashSet<SettlementHeadAccountPayableLineItemXLink>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid TicketHeadId { get; set; }
        /// <summary>
        /// Nullable unlike TicketHeadId and PayToId, so a line item can exist with no cashier
        /// record; a non-nullable Guid can never express "none" and holds its type default when
        /// unset.
        /// </summary>
        public Nullable<System.Guid> CashierId { get; set; }
        public System.Guid PayToId { get; set; }
        public string PayToName { get; set; }
        public string PayToCompany { get; set; }
        public string PayToAddr1 { get; set; }
        public string PayToAddr2 { get; set; }
        public string PayToCity { get; set; }
        public string PayToState { get; set; }
        public string PayToZip { get; set; }
        public Nullable<System.DateTime> PaidDate { get; set; }
        /// <summary>
        /// Each money value is kept twice, plain and in the assigned currency; nothing here derives
        /// one from the other or from CurrencyId, so both must be written together.
        /// </summary>
        public decimal AmountDue { get; set; }
        public decimal AmountDueInAssignedCurrency { get; set; }
        public decimal PaidAmount { get; set; }
        public decimal PaidAmountInAssignedCurrency { get; set; }
        /// <summary>
        /// PaymentMethod, PaymentStatus and RequiredPayMethod are bare ints with no enum here, so
        /// any int, negative included, is accepted.
        /// </summary>
        public int PaymentMethod { get; set; }
        public Nullable<System.Guid> PaidByUserId { get; set; }
        public Nullable<System.Guid> YardId { get; set; }
        public int PaymentStatus { get; set; }
        public Nullable<System.DateTime> DueDate { get; set; }
        public Nullable<System.DateTime> VoidDate { get; set; }
        public Nullable<System.Guid> VoidedByUserId { get; set; }
        public Nullable<System.DateTime> PayAfterDate { get; set; }
        /// <summary>
        /// Non-nullable, so an instance that never sets it carries DateTime.MinValue rather than
        /// null.
        /// </summary>
        public System.DateTime CreatedDate { get; set; }
        public int RequiredPayMethod { get; set; }
        public System.Guid UserId { get; set; }
        public Nullable<System.Guid> VoidCashierId { get; set; }
        /// <summary>
        /// Required here, while AccountsPayableCashier and CheckAccount hold a nullable CurrencyId.
        /// </summary>
        public System.Guid CurrencyId { get; set; }
        public bool MailRequired { get; set; }
    
        /// <summary>
        /// Two references share this type and differ only by the suffix; nothing here ties either
        /// one to CashierId or to VoidCashierId.
        /// </summary>
        public virtual AccountsPayableCashier AccountsPayableCashier { get; set; }
        public virtual AccountsPayableCashier AccountsPayableCashier1 { get; set; }
        public virtual Currency Currency { get; set; }
        /// <summary>
        /// Likewise User and User1 sit beside three user keys (UserId, PaidByUserId,
        /// VoidedByUserId); the pairing is not expressed in this class.
        /// </summary>
        public virtual User User { get; set; }
        public virtual User User1 { get; set; }
        public virtual Customer Customer { get; set; }
        public virtual TicketHead TicketHead { get; set; }
        /// <summary>
        /// Link objects, not settlement heads, are held here, so reaching a settlement goes through
        /// each link's own reference.
        /// </summary>
        public virtual ICollection<SettlementHeadAccountPayableLineItemXLink> SettlementHeadAccountPayableLineItemXLinks { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class AccountsPayableCashier
    {
        public AccountsPayableCashier()
        {
            // Both line-item collections get separate empty sets, so adding to one never shows up
            // in the other.
            this.AccountPayableLineItems = new HashSet<AccountPayableLineItem>();
            this.AccountPayableLineItems1 = new HashSet<AccountPayableLineItem>();
            this.AccountsPayableChecks = new HashSet<AccountsPayableCheck>();
            this.AccountsPayableCreditCards = new HashSet<AccountsPayableCreditCard>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid PayToId { get; set; }
        public string PayToCompany { get; set; }
        public string PayToCustomerName { get; set; }
        public string PayToFirstName { get; set; }
        public string PayToLastName { get; set; }
        /// <summary>
        /// Non-nullable here, whereas the line item's PaidDate is nullable.
        /// </summary>
        public System.DateTime PaidDate { get; set; }
        public decimal AmountPaid { get; set; }
        public int PaymentMethod { get; set; }
        public System.Guid UserId { get; set; }
        public Nullable<System.Guid> CashDrawerId { get; set; }
        public Nullable<System.Guid> YardId { get; set; }
        /// <summary>
        /// A string here, while AddRemoveCash keeps its ReceiptNumber as a long, so comparing the
        /// two needs a conversion.
        /// </summary>
        public string ReceiptNumber { get; set; }
        /// <summary>
        /// The flag and its date are independent, so true with a null date, or false with a date,
        /// can both be stored.
        /// </summary>
        public bool TransferredToAccounting { get; set; }
        public Nullable<System.DateTime> DateTransferredToAccounting { get; set; }
        public decimal RoundAmount { get; set; }
        /// <summary>
        /// An int code with no enum here; RoundAmount beside it is a separate decimal.
        /// </summary>
        public int RoundAction { get; set; }
        public Nullable<System.Guid> GeneralLedgerTransferLogId { get; set; }
        public decimal CashRemainderPaid { get; set; }
        public Nullable<System.Guid> CurrencyId { get; set; }
        /// <summary>
        /// Defaults to 0 when unset, so any product with it is 0 (100 × 0 = 0) and any decimal
        /// division by it throws DivideByZeroException.
        /// </summary>
        public decimal CurrencyConversionFactor { get; set; }
        public Nullable<System.Guid> InvoiceHeadId { get; set; }
        public decimal PaymentMethodDeduction { get; set; }
    
        /// <summary>
        /// Two collections of the same element type, told apart only by the suffix, matching the
        /// two cashier references on AccountPayableLineItem.
        /// </summary>
        public virtual ICollection<AccountPayableLineItem> AccountPayableLineItems { get; set; }
        public virtual ICollection<AccountPayableLineItem> AccountPayableLineItems1 { get; set; }
        public virtual CashDrawer CashDrawer { get; set; }
        public virtual Currency Currency { get; set; }
        public virtual GeneralLedgerTransferLog GeneralLedgerTransferLog { get; set; }
        public virtual InvoiceHead InvoiceHead { get; set; }
        public virtual Customer Customer { get; set; }
        public virtual User User { get; set; }
        public virtual Yard Yard { get; set; }
        /// <summary>
        /// One payment may own several checks and several card entries, each pointing back through
        /// AccountsPayableCashierId.
        /// </summary>
        public virtual ICollection<AccountsPayableCheck> AccountsPayableChecks { get; set; }
        public virtual ICollection<AccountsPayableCreditCard> AccountsPayableCreditCards { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class AccountsPayableCheck
    {
        /// <summary>
        /// One check belonging to a single cashier payment through AccountsPayableCashierId and
        /// drawn on one CheckAccount.
        /// </summary>
        public System.Guid Id { get; set; }
        public System.Guid AccountsPayableCashierId { get; set; }
        public System.Guid CheckAccountId { get; set; }
        /// <summary>
        /// An int, whereas AchTransferLog ranges use long; an int converts to long implicitly, so
        /// comparing against StartCheckNumber needs no cast, but storing a long here does, and the
        /// largest value is 2,147,483,647.
        /// </summary>
        public int CheckNumber { get; set; }
        public decimal Amount { get; set; }
        public string PayToTheOrderOf { get; set; }
        public string Memo { get; set; }
        public string Company { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public System.DateTime CheckDate { get; set; }
        public int CheckStatus { get; set; }
        public System.Guid CurrencyId { get; set; }
        public decimal CurrencyConversionFactor { get; set; }
        /// <summary>
        /// Each transfer flag has its own nullable date, and nothing links them, so a true flag
        /// with a null date can be stored.
        /// </summary>
        public bool IsAchTransfer { get; set; }
        public Nullable<System.DateTime> AchTransferDate { get; set; }
        public bool PosiPayTransferred { get; set; }
        public Nullable<System.DateTime> PosiPayTransferredDate { get; set; }
        /// <summary>
        /// A plain flag with no date of its own, unlike the ACH and PosiPay flags above.
        /// </summary>
        public bool Cleared { get; set; }
    
        public virtual AccountsPayableCashier AccountsPayableCashier { get; set; }
        public virtual CheckAccount CheckAccount { get; set; }
        public virtual Currency Currency { get; set; }
    }
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class AccountsPayableCreditCard
    {
        /// <summary>
        /// Holds only an authorization string, memo and int status; there is no amount field on
        /// this class.
        /// </summary>
        public System.Guid Id { get; set; }
        public System.Guid AccountsPayableCashierId { get; set; }
        public string AuthorizationNumber { get; set; }
        public string Memo { get; set; }
        public int Status { get; set; }
    
        public virtual AccountsPayableCashier AccountsPayableCashier { get; set; }
    }
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class AchTransferLog
    {
        /// <summary>
        /// Has no navigation properties, so the account and user are reached only through their raw
        /// keys.
        /// </summary>
        public System.Guid Id { get; set; }
        public System.Guid CheckAccountId { get; set; }
        public string FileName { get; set; }
        public System.DateTime TransferDate { get; set; }
        /// <summary>
        /// Nothing orders the dates, so an EndDate earlier than StartDate is accepted as it stands.
        /// </summary>
        public System.DateTime StartDate { get; set; }
        public System.DateTime EndDate { get; set; }
        /// <summary>
        /// Check number bounds are long, wider than AccountsPayableCheck.CheckNumber, so every int
        /// check number fits inside a range.
        /// </summary>
        public long StartCheckNumber { get; set; }
        public long EndCheckNumber { get; set; }
        public int AchTransferFilter { get; set; }
        public System.Guid UserId { get; set; }
        /// <summary>
        /// An int counter stored with the log; nothing here increments it.
        /// </summary>
        public int FilesCreatedOnDay { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class AchTransferSetting
    {
        /// <summary>
        /// Delivery settings for one CheckAccount, held as plain strings and numbers with no
        /// validation.
        /// </summary>
        public System.Guid Id { get; set; }
        public System.Guid CheckAccountId { get; set; }
        public string FileFolderLocation { get; set; }
        public string FileName { get; set; }
        public System.DateTime LastUpdate { get; set; }
        /// <summary>
        /// A bare flag; how it changes FileName is not decided by this class.
        /// </summary>
        public bool DatePrefix { get; set; }
        public string FtpHost { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Any int is accepted, though TCP ports run 0 to 65535; 70000 would be stored as is.
        /// </summary>
        public int Port { get; set; }
        public bool IsSecureFtp { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class AddRemoveCash
    {
        /// <summary>
        /// A cash movement in or out of one CashDrawer, with the direction carried by IsAdded.
        /// </summary>
        public System.Guid Id { get; set; }
        public System.Guid CashDrawerId { get; set; }
        public System.DateTime Date { get; set; }
        public int TransactionType { get; set; }
        public string Payee { get; set; }
        /// <summary>
        /// Decimal can be negative, so a negative Amount with IsAdded true is representable;
        /// nothing here checks the sign against the flag.
        /// </summary>
        public decimal Amount { get; set; }
        /// <summary>
        /// Required, so every movement names some transaction id even when none exists.
        /// </summary>
        public System.Guid TransactionId { get; set; }
        public bool IsAdded { get; set; }
        /// <summary>
        /// A long, unlike the string ReceiptNumber on AccountsPayableCashier.
        /// </summary>
        public long ReceiptNumber { get; set; }
        public System.Guid UserId { get; set; }
        /// <summary>
        /// Optional reason key; UserDefinedListValue below is the linked object and stays null when
        /// no reason is set.
        /// </summary>
        public Nullable<System.Guid> AddRemoveReasonUdlvId { get; set; }
    
        public virtual CashDrawer CashDrawer { get; set; }
        public virtual User User { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class ApplicationImage
    {
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        public int ImageType { get; set; }
        /// <summary>
        /// The whole image is kept in memory as one array and may be null; ImageType is an int code
        /// with no check.
        /// </summary>
        public byte[] Image { get; set; }
        public bool Enabled { get; set; }
    
        public virtual Yard Yard { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class ApplicationTextBinding
    {
        public ApplicationTextBinding()
        {
            // Seeds the translation links so a new binding can take languages at once.
            this.ApplicationTextBindingLanguageXLinks = new HashSet<ApplicationTextBindingLanguageXLink>();
        }
    
        public System.Guid Id { get; set; }
        /// <summary>
        /// Two separate strings; nothing here keeps BindingCodeEnum and BindingCode consistent.
        /// </summary>
        public string BindingCodeEnum { get; set; }
        public string BindingCode { get; set; }
    
        public virtual ICollection<ApplicationTextBindingLanguageXLink> ApplicationTextBindingLanguageXLinks { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class ApplicationTextBindingLanguageXLink
    {
        /// <summary>
        /// One translation of a binding into one language; nothing here stops two links for the
        /// same binding and language pair.
        /// </summary>
        public System.Guid Id { get; set; }
        public System.Guid ApplicationTextBindingId { get; set; }
        public System.Guid LanguageId { get; set; }
        public string Translation { get; set; }
        /// <summary>
        /// Both texts are kept side by side with the UserModified flag; this class does not choose
        /// which one is shown.
        /// </summary>
        public string UserTranslation { get; set; }
        public bool UserModified { get; set; }
    
        public virtual ApplicationTextBinding ApplicationTextBinding { get; set; }
        public virtual Language Language { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class ApprovalList
    {
        public ApprovalList()
        {
            // All three link sets start empty, so customers, tickets and users can be attached to
            // a new list at once.
            this.ApprovalListCustomerXLinks = new HashSet<ApprovalListCustomerXLink>();
            this.ApprovalListTicketHeadXLinks = new HashSet<ApprovalListTicketHeadXLink>();
            this.ApprovalListUserXLinks = new HashSet<ApprovalListUserXLink>();
        }
    
        public System.Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public System.DateTime DateCreated { get; set; }
        /// <summary>
        /// A flag rather than a deletion, so disabled lists and their links stay in place.
        /// </summary>
        public bool IsDisabled { get; set; }
    
        public virtual ICollection<ApprovalListCustomerXLink> ApprovalListCustomerXLinks { get; set; }
        public virtual ICollection<ApprovalListTicketHeadXLink> ApprovalListTicketHeadXLinks { get; set; }
        public virtual ICollection<ApprovalListUserXLink> ApprovalListUserXLinks { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class ApprovalListCustomerXLink
    {
        /// <summary>
        /// Joins one list to one customer; nothing here blocks the same pair twice.
        /// </summary>
        public System.Guid Id { get; set; }
        public System.Guid ListId { get; set; }
        public System.Guid CustomerId { get; set; }
    
        public virtual ApprovalList ApprovalList { get; set; }
        public virtual Customer Customer { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class ApprovalListTicketHeadXLink
    {
        /// <summary>
        /// Ties a ticket to a list along with its approval state.
        /// </summary>
        public System.Guid Id { get; set; }
        public System.Guid ListId { get; set; }
        public System.Guid TicketHeadId { get; set; }
        /// <summary>
        /// DateApproved and Status are independent, so a status and a missing date can disagree.
        /// </summary>
        public Nullable<System.DateTime> DateApproved { get; set; }
        public System.DateTime EntryDate { get; set; }
        /// <summary>
        /// Required, so every entry names an approver; the User reference below is that approver's
        /// object.
        /// </summary>
        public System.Guid ApproverId { get; set; }
        public bool ApproverNotified { get; set; }
        public int Status { get; set; }
    
        public virtual ApprovalList ApprovalList { get; set; }
        public virtual TicketHead TicketHead { get; set; }
        public virtual User User { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class ApprovalListUserXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid ListId { get; set; }
        public System.Guid UserId { get; set; }
        /// <summary>
        /// Per-user flag stored beside the link; nothing here sends anything.
        /// </summary>
        public bool SendUserEmail { get; set; }
    
        public virtual ApprovalList ApprovalList { get; set; }
        public virtual User User { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class AsciiCharacter
    {
        /// <summary>
        /// Character is a string rather than a char, so it can hold several characters or none, and
        /// nothing checks that CharacterValue matches it.
        /// </summary>
        public System.Guid Id { get; set; }
        public string Character { get; set; }
        public string Description { get; set; }
        public int CharacterValue { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class BatchReportEmail
    {
        public BatchReportEmail()
        {
            // Seeds the template links so reports can be attached to a new email at once.
            this.BatchReportEmailReportTemplateXLinks = new HashSet<BatchReportEmailReportTemplateXLink>();
        }
    
        public System.Guid Id { get; set; }
        public string Name { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        /// <summary>
        /// An int code with no enum here; any value is accepted.
        /// </summary>
        public int QuickDateType { get; set; }
        public System.DateTime DateCreated { get; set; }
        public Nullable<System.DateTime> DateModified { get; set; }
    
        public virtual ICollection<BatchReportEmailReportTemplateXLink> BatchReportEmailReportTemplateXLinks { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class BatchReportEmailReportTemplateXLink
    {
        public System.Guid Id { get; set; }
        /// <summary>
        /// Joins one email to one report template, many-to-many through this row.
        /// </summary>
        public System.Guid BatchReportEmailId { get; set; }
        public System.Guid ReportTemplateId { get; set; }
    
        public virtual BatchReportEmail BatchReportEmail { get; set; }
        public virtual ReportTemplate ReportTemplate { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class blob
    {
        /// <summary>
        /// Keyed by an int, unlike the Guid keys elsewhere, and every other member is nullable or
        /// an array that can be null.
        /// </summary>
        public int blob_id { get; set; }
        public Nullable<System.DateTime> sys_date_time { get; set; }
        public Nullable<int> retain { get; set; }
        public Nullable<int> tierbitmap { get; set; }
        public Nullable<int> purgebitmap { get; set; }
        /// <summary>
        /// Two separate arrays; nothing here derives preview from jpeg_image.
        /// </summary>
        public byte[] preview { get; set; }
        public byte[] jpeg_image { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class Booking
    {
        public Booking()
        {
            // Seeds the shipment set so shipments can be attached to a new booking at once.
            this.ShipmentHeads = new HashSet<ShipmentHead>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid ShipToId { get; set; }
        public System.Guid CreatedByUserId { get; set; }
        public System.Guid YardId { get; set; }
        public string BookingNumber { get; set; }
        public System.DateTime DateCreated { get; set; }
        public Nullable<System.DateTime> DueDate { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// Nothing compares this number with the count of ShipmentHeads, so more or fewer shipments
        /// than expected can be stored.
        /// </summary>
        public int ExpectedShipments { get; set; }
        public Nullable<System.DateTime> VoidDate { get; set; }
        public Nullable<System.Guid> VoidedByUserId { get; set; }
        public Nullable<System.DateTime> PickUpDate { get; set; }
        public Nullable<System.DateTime> EarlyReturnDate { get; set; }
        public Nullable<System.DateTime> PortCutoffDate { get; set; }
        public Nullable<System.DateTime> DocCutoffDate { get; set; }
        /// <summary>
        /// LockedOn, LockedByUserId and LockedWorkstation form a lock record, but nothing here sets
        /// or clears them together, so a partial lock can be stored.
        /// </summary>
        public Nullable<System.DateTime> LockedOn { get; set; }
        public Nullable<System.Guid> LockedByUserId { get; set; }
        public string LockedWorkstation { get; set; }
    
        /// <summary>
        /// Linked object for ShipToId; User and User1 go with CreatedByUserId and VoidedByUserId, a
        /// pairing this class does not state.
        /// </summary>
        public virtual Customer Customer { get; set; }
        public virtual User User { get; set; }
        public virtual User User1 { get; set; }
        public virtual Yard Yard { get; set; }
        public virtual ICollection<ShipmentHead> ShipmentHeads { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class BuyBackgroundImage
    {
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        /// <summary>
        /// One image per record, with no image-type code, unlike ApplicationImage.
        /// </summary>
        public byte[] Image { get; set; }
        public bool Enabled { get; set; }
    
        public virtual Yard Yard { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class camera
    {
        /// <summary>
        /// Member names are lowercase with underscores, and the Guid Id comes last; most settings
        /// are nullable ints.
        /// </summary>
        public string camera_name { get; set; }
        public string device_name { get; set; }
        public Nullable<int> videum_cam_nbr { get; set; }
        public Nullable<int> flip_flags { get; set; }
        /// <summary>
        /// As a nullable int, use_global has three states: null, zero, and any other value.
        /// </summary>
        public Nullable<int> use_global { get; set; }
        public string image_size { get; set; }
        public Nullable<int> jpeg_quality { get; set; }
        public Nullable<int> slow_scan { get; set; }
        public Nullable<int> camera_type { get; set; }
        public string ip_address { get; set; }
        /// <summary>
        /// Nullable and unchecked, so null or out-of-range ports are accepted.
        /// </summary>
        public Nullable<int> port_nbr { get; set; }
        public string username { get; set; }
        public string pwd { get; set; }
        public string leadsonline { get; set; }
        public Nullable<int> lol_store_id { get; set; }
        public Nullable<int> update_flag { get; set; }
        public System.Guid Id { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class camera_types
    {
        /// <summary>
        /// Keyed by an int, not a Guid; each nullable byte holds 0 to 255 or null.
        /// </summary>
        public int ID { get; set; }
        public string Description { get; set; }
        public string URL { get; set; }
        public Nullable<byte> IsNetCam { get; set; }
        public Nullable<byte> MultiSource { get; set; }
        public Nullable<byte> AuthType { get; set; }
        public Nullable<byte> isMJPEG { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class camgroup
    {
        /// <summary>
        /// Joins a group name to a camera name by text, not by key, so renaming a camera leaves its
        /// group rows pointing at the old name.
        /// </summary>
        public string cam_group { get; set; }
        public string cam_name { get; set; }
        public System.Guid Id { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class CashDrawer
    {
        public CashDrawer()
        {
            // Seeds payments, cash movements and counts so a newly opened drawer can take them at
            // once.
            this.AccountsPayableCashiers = new HashSet<AccountsPayableCashier>();
            this.AddRemoveCashes = new HashSet<AddRemoveCash>();
            this.CashDrawerCounts = new HashSet<CashDrawerCount>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid DrawerId { get; set; }
        /// <summary>
        /// Each balance figure is stored on its own; setting CashAdded from 0 to 50 leaves
        /// EndingBalance and CashOverorShort as they were, since nothing here recalculates them.
        /// </summary>
        public decimal BeginingBalance { get; set; }
        public decimal EndingBalance { get; set; }
        public decimal CashAdded { get; set; }
        public decimal CashRemoved { get; set; }
        public decimal CashPayements { get; set; }
        public decimal CashinDrawer { get; set; }
        public decimal CashOverorShort { get; set; }
        /// <summary>
        /// Both dates are nullable, so a drawer can be unopened, open with a null DateClosed, or
        /// closed; nothing checks their order.
        /// </summary>
        public Nullable<System.DateTime> DateClosed { get; set; }
        /// <summary>
        /// UserId and CloseOutUserId go with User and User1, a pairing not shown by this class.
        /// </summary>
        public Nullable<System.Guid> UserId { get; set; }
        public Nullable<System.DateTime> DateOpen { get; set; }
        public Nullable<System.Guid> CloseOutUserId { get; set; }
    
        public virtual ICollection<AccountsPayableCashier> AccountsPayableCashiers { get; set; }
        public virtual ICollection<AddRemoveCash> AddRemoveCashes { get; set; }
        public virtual Drawer Drawer { get; set; }
        public virtual User User { get; set; }
        public virtual User User1 { get; set; }
        public virtual ICollection<CashDrawerCount> CashDrawerCounts { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class CashDrawerCount
    {
        public System.Guid Id { get; set; }
        public System.Guid CashDrawerId { get; set; }
        public System.Guid DenominationId { get; set; }
        /// <summary>
        /// Counts per denomination are ints with no lower bound, so negative counts are accepted.
        /// </summary>
        public int BeginningCount { get; set; }
        public int EndingCount { get; set; }
    
        public virtual CashDrawer CashDrawer { get; set; }
        public virtual Denomination Denomination { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class CategoryFormType
    {
        public CategoryFormType()
        {
            this.FormParameters = new HashSet<FormParameter>();
        }
    
        public System.Guid Id { get; set; }
        /// <summary>
        /// The category and form type are both int codes; the property is named Catergory and must
        /// be referenced by that name.
        /// </summary>
        public int Catergory { get; set; }
        public int FormType { get; set; }
    
        public virtual ICollection<FormParameter> FormParameters { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class CertificateImage
    {
        public System.Guid Id { get; set; }
        public System.Guid CertificateId { get; set; }
        /// <summary>
        /// C# forbids a member sharing its enclosing type's name, hence the suffix on this array
        /// property.
        /// </summary>
        public byte[] CertificateImage1 { get; set; }
        public System.DateTime DateCreated { get; set; }
    
        public virtual CustomerCertificate CustomerCertificate { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class CertificateType
    {
        public CertificateType()
        {
            // Seeds commodity links and issued certificates so a new type can take both at once.
            this.CertificateTypeCommodityXLinks = new HashSet<CertificateTypeCommodityXLink>();
            this.CustomerCertificates = new HashSet<CustomerCertificate>();
        }
    
        public System.Guid Id { get; set; }
        public Nullable<System.Guid> ReportId { get; set; }
        public System.Guid OriginationYardId { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public bool IsProvidedByCustomer { get; set; }
        /// <summary>
        /// All four are nullable ints with no enum here; TimeToExpiration carries no unit of its
        /// own.
        /// </summary>
        public Nullable<int> ApplicationType { get; set; }
        public Nullable<int> DefaultNumberType { get; set; }
        public Nullable<int> TimeToExpiration { get; set; }
        public Nullable<int> ExpirationDateType { get; set; }
        public bool IsOneTimeUse { get; set; }
        /// <summary>
        /// Nothing here reconciles this flag with CertificateTypeCommodityXLinks, so both can be
        /// set at once.
        /// </summary>
        public bool ApplyAllCommodities { get; set; }
        public bool SaveToCustCerts { get; set; }
        public bool SaveToImagesOnTktClose { get; set; }
        /// <summary>
        /// Kept as one string with no parsing here.
        /// </summary>
        public string RequiredParameters { get; set; }
        public bool AutoGenerateCertificate { get; set; }
        public bool IsDisabled { get; set; }
    
        public virtual Report Report { get; set; }
        public virtual Yard Yard { get; set; }
        public virtual ICollection<CertificateTypeCommodityXLink> CertificateTypeCommodityXLinks { get; set; }
        public virtual ICollection<CustomerCertificate> CustomerCertificates { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class CertificateTypeCommodityXLink
    {
        public System.Guid Id { get; set; }
        /// <summary>
        /// Joins one certificate type to one commodity, many-to-many through this row.
        /// </summary>
        public System.Guid CertificateTypeId { get; set; }
        public System.Guid CommodityId { get; set; }
    
        public virtual CertificateType CertificateType { get; set; }
        public virtual Commodity Commodity { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class CheckAccount
    {
        public CheckAccount()
        {
            // Seeds checks and settings links so a new account can take both at once.
            this.AccountsPayableChecks = new HashSet<AccountsPayableCheck>();
            this.SettingsCheckAccountXLinks = new HashSet<SettingsCheckAccountXLink>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        public Nullable<System.Guid> GlAccountUdlvId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// An int, so incrementing past 2,147,483,647 wraps to -2,147,483,648 in an unchecked
        /// context or throws OverflowException in a checked one.
        /// </summary>
        public int NextNo { get; set; }
        public bool CheckNoChanges { get; set; }
        public string RouteNo { get; set; }
        public string AcctNo { get; set; }
        public bool PosiPay { get; set; }
        public System.DateTime LastUpdate { get; set; }
        public bool IsDisabled { get; set; }
        public int CheckingAccountPriority { get; set; }
        /// <summary>
        /// Optional key for the check report; Report below is the linked object.
        /// </summary>
        public Nullable<System.Guid> CheckReportFormId { get; set; }
        /// <summary>
        /// Any int is accepted, including 0 or negative copy counts.
        /// </summary>
        public int ReportPrintCopies { get; set; }
        public int CheckReportListSequence { get; set; }
        public bool CheckReportPrintIsPdf { get; set; }
        public Nullable<System.Guid> CurrencyId { get; set; }
        public bool AllowAchTransfer { get; set; }
        public string BankName { get; set; }
    
        public virtual ICollection<AccountsPayableCheck> AccountsPayableChecks { get; set; }
        public virtual Yard Yard { get; set; }
        public virtual Currency Currency { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
        public virtual Report Report { get; set; }
        public virtual ICollection<SettingsCheckAccountXLink> SettingsCheckAccountXLinks { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class ClientMacAddress
    {
        public System.Guid Id { get; set; }
        public System.Guid ClientRegistryId { get; set; }
        /// <summary>
        /// Stored as text with no format check.
        /// </summary>
        public string Address { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        public System.DateTime DateCreated { get; set; }
        public Nullable<System.DateTime> DateModified { get; set; }
    
        public virtual ClientRegistry ClientRegistry { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class ClientPrinter
    {
        public System.Guid Id { get; set; }
        public System.Guid ClientRegistryId { get; set; }
        public string Name { get; set; }
        public string Server { get; set; }
        /// <summary>
        /// An int code with no enum here.
        /// </summary>
        public int State { get; set; }
        public System.DateTime DateCreated { get; set; }
        public Nullable<System.DateTime> DateModified { get; set; }
    
        public virtual ClientRegistry ClientRegistry { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class ClientRegistry
    {
        public ClientRegistry()
        {
            // Seeds MAC addresses and printers so a newly registered client can take them at once.
            this.ClientMacAddresses = new HashSet<ClientMacAddress>();
            this.ClientPrinters = new HashSet<ClientPrinter>();
        }
    
        public System.Guid Id { get; set; }
        public Nullable<System.Guid> ServerRegistryId { get; set; }
        public System.Guid VersionId { get; set; }
        public Nullable<System.Guid> SettingsId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string IpAddress { get; set; }
        public string CLRVersion { get; set; }
        public string OSVersion { get; set; }
        public bool Is64BitOS { get; set; }
        /// <summary>
        /// An int holds at most 2,147,483,647; a millisecond count reaches that after about 24.9
        /// days, so a count kept in milliseconds could turn negative.
        /// </summary>
        public int TickCount { get; set; }
        public System.DateTime LastLogin { get; set; }
        public Nullable<System.DateTime> LastLogout { get; set; }
        public System.DateTime DateCreated { get; set; }
        public Nullable<System.DateTime> DateModified { get; set; }
    
        public virtual ICollection<ClientMacAddress> ClientMacAddresses { get; set; }
        public virtual ICollection<ClientPrinter> ClientPrinters { get; set; }
        public virtual Setting Setting { get; set; }
        /// <summary>
        /// If FenlaRa.MiddleTier holds a Version type it wins over System.Version from the using
        /// directive; otherwise this resolves to System.Version.
        /// </summary>
        public virtual Version Version { get; set; }
    }
    
}

namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class ColorConversion
    {
        public System.Guid Id { get; set; }
        /// <summary>
        /// Nothing checks that Hex agrees with R, G and B.
        /// </summary>
        public string ColorName { get; set; }
        public string Hex { get; set; }
        public int MSAccess { get; set; }
        /// <summary>
        /// Plain ints with no range check, so R set to 300 is accepted though a byte channel tops
        /// out at 255.
        /// </summary>
        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }
    }
    
}
