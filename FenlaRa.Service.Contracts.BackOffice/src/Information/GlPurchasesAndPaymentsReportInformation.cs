/*
 * Flattens one row of general ledger purchase and payment report data into a single data contract,
 * with ticket, ticket item log, commodity and inventory GL codes, cash, check, write-off and
 * currency fields side by side. The constructor gives most members an empty, zero or null starting
 * value and leaves a few at CLR defaults. DataContractSerializer builds deserialized objects
 * without running the constructor, so these defaults hold only for instances created in code.
 * Every member marked IsRequired must appear in incoming data, or deserialization fails.
 * TicketCloseCurrencyConversions groups one ticket's conversions for the list property of the main
 * class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.GeneralLedger.Objects;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class GlPurchasesAndPaymentsReportInformation
    {
        #region Constructor
        /// <summary>
        /// Members not assigned here keep CLR defaults on a new instance. RoundAmount and
        /// TicketItemTax are 0. TicketItemLogTransferDate, TaxCodeId and the two third-party GL Ids
        /// are null. TicketItemScaleUnitOfMeasure and TicketCloseCurrencyConversionsList are also
        /// null, so readers must null-check those before use.
        /// </summary>
        public GlPurchasesAndPaymentsReportInformation()
        {
            Category = string.Empty;
            // GlType, TicketHeadTicketStatus and CheckStatus are plain ints, and this code gives
            // their zero starting value no named meaning.
            GlType = 0;
            PurchaseStatus = string.Empty;
            IsItemTaxed = false;
            TaxCode = string.Empty;
            TicketItemId = Guid.Empty;
            TicketHeadId = Guid.Empty;

            TicketHeadTicketStatus = 0;
            TicketHeadYardId = Guid.Empty;
            TicketHeadTicketNumber = 0;

            TicketItemLogId = Guid.Empty;

            TicketItemLogPrice = 0;
            TicketItemLogNetWeight = 0;
            TicketItemLogUnitOfMeasure = "";
            TicketItemLogExtendedAmount = 0;
            TicketItemTruncatedAmount = 0;
            TicketItemLogQuantity = 0;
            // Nullable dates start as null rather than a placeholder date, so an unset date stays
            // distinguishable from any real one.
            TicketItemLogActionDateTime = null;
            // Collections start empty rather than null, so code building a new instance can
            // enumerate or add to them at once; TicketCloseCurrencyConversionsList gets no such
            // list.
            TicketItemTaxCollection = new List<GeneralLedgerTicketItemTaxInformation>();
            // Unlike the other Ids, PayToId gets a fresh random Guid, so it is not Guid.Empty by
            // default and two new instances practically never share it unless a caller overwrites
            // it.
            PayToId = Guid.NewGuid();

            CommodityId = Guid.Empty;
            CommodityPercentage = 0;
            CostPercentage = 0;
            InventoryCode = string.Empty;
            InventoryPrintDesctiption = string.Empty;
            InventoryGeneralLedgerIdCode = string.Empty;
            InventoryGlPurchasesThirdPartyCodeValue = string.Empty;
            InventoryGlPurchasesThirdPartyReportDescription = string.Empty;
            InventoryGlCogsThirdPartyCodeValue = string.Empty;
            InventoryGlCogsThirdPartyReportDescription = string.Empty;
            InventoryGlSalesThirdPartyCodeValue = string.Empty;
            InventoryGlSalesThirdPartyReportDescription = string.Empty;
            InventoryGlPurchasesRelatedCompanyCodeValue = string.Empty;
            InventoryGlPurchasesRelatedCompanyReportDescription = string.Empty;
            InventoryGlCogsRelatedCompanyCodeValue = string.Empty;
            InventoryGlCogsRelatedCompanyReportDescription = string.Empty;
            InventoryGlSalesRelatedCompanyCodeValue = string.Empty;
            InventoryGlSalesRelatedCompanyReportDescription = string.Empty;
            ClassCodeId = string.Empty;
            CashId = Guid.Empty;
            CashPayToCompany = string.Empty;
            CashAmountPaid = 0;
            CashPaidDate = null;
            TransferredToAccounting = false;
            DateTransferredToAccounting = null;
            CheckId = Guid.Empty;
            CheckAccountsPayableCashierId = Guid.Empty;
            CheckNumber = 0;
            CheckAmount = 0;
            CheckPayToTheOrderOf = string.Empty;
            CheckDate = null;
            CheckStatus = 0;
            CheckAccountName = string.Empty;
            CheckAccountDescription = string.Empty;
            CheckAccountGlAccountCodeValue = string.Empty;
            CheckAccountGlAccountCodeReportDescription = string.Empty;
            // The 0.00m literal keeps a scale of two, so ToString() gives "0.00" rather than "0".
            TotalDollarOfChecksPosted = 0.00m;
            AccountPayableLineItemInformationList = new List<AccountPayableLineItemInformation>();
            WriteOffId = Guid.Empty;
            WriteOffPayToCompany = string.Empty;
            WriteOffPaidDate = null;
            WriteOffAmountPaid = 0;
            // Conversion factors start at 1.00 rather than 0. Multiplying or dividing an amount by
            // 1.00 leaves it unchanged, while 0 would zero it or throw DivideByZeroException in
            // decimal division.
            ConversionFactorAtClose = 1.00M;
            ConversionFactorAtPayment = 1.00M;
            IsPaidInDefaultCurrency = false;
            CurrencyId = Guid.Empty;
            CurrencyCode = string.Empty;
            ExchangeGainOrLoss = 0;
            TransferReferenceNumber = string.Empty;
            IsTransferred = false;
            VendorName = string.Empty;
            DefaultVendorName = string.Empty;
            CashRemainderPaid = 0;
            PaymentMethodDeduction = 0;
            TicketNumber = 0;
            SettlementNumber = 0;
            CompanyName = string.Empty;
            // PostingDate is non-nullable and is taken from DateHelper.Now() when the object is
            // built, so it holds the construction time until overwritten.
            PostingDate = DateHelper.Now();
        }
        #endregion

        #region Properties
        /// <summary>
        /// IsRequired acts on deserialization: an incoming message that lacks any of these members
        /// raises a SerializationException.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TotalDollarOfChecksPosted { get; set; }
        [DataMember(IsRequired = true)]
        public string Category { get; set; }
        [DataMember(IsRequired = true)]
        public int GlType { get; set; }
        [DataMember(IsRequired = true)]
        public string PurchaseStatus { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsItemTaxed { get; set; }
        [DataMember(IsRequired = true)]
        public string TaxCode { get; set; }
        [DataMember(IsRequired = true)]
        public bool TransferredToAccounting { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? DateTransferredToAccounting { get; set; }
        /// <summary>
        /// RoundAmount has no constructor assignment, so it starts at 0m.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal RoundAmount { get; set; }
        [DataMember(IsRequired = true)]
        public string ClassCodeId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid WriteOffId { get; set; }
        [DataMember(IsRequired = true)]
        public string WriteOffPayToCompany { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? WriteOffPaidDate { get; set; }
        [DataMember(IsRequired = true)]
        public decimal WriteOffAmountPaid { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CheckId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CheckAccountsPayableCashierId { get; set; }
        [DataMember(IsRequired = true)]
        public int CheckNumber { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CheckAmount { get; set; }
        [DataMember(IsRequired = true)]
        public string CheckPayToTheOrderOf { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? CheckDate { get; set; }
        [DataMember(IsRequired = true)]
        public int CheckStatus { get; set; }
        [DataMember(IsRequired = true)]
        public string CheckAccountName { get; set; }
        [DataMember(IsRequired = true)]
        public string CheckAccountDescription { get; set; }
        [DataMember(IsRequired = true)]
        public string CheckAccountGlAccountCodeValue { get; set; }
        [DataMember(IsRequired = true)]
        public string CheckAccountGlAccountCodeReportDescription { get; set; }
        /// <summary>
        /// Declared as IEnumerable but seeded with a List. Code that must add items has to cast or
        /// replace it, since the interface has no Add.
        /// </summary>
        [DataMember(IsRequired = true)]
        public IEnumerable<AccountPayableLineItemInformation> AccountPayableLineItemInformationList { get; set; }
        #endregion

        [DataMember(IsRequired = true)]
        public Guid TicketItemId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TicketItemTax { get; set; }
        [DataMember(IsRequired = true)]
        public int TicketHeadTicketStatus { get; set; }
        [DataMember(IsRequired = true)]
        public Guid TicketHeadYardId { get; set; }
        /// <summary>
        /// Ticket numbers here are Int64 while CheckNumber is an int, so moving a ticket number
        /// into a check number needs an explicit conversion that can overflow.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Int64 TicketHeadTicketNumber { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? TicketItemLogActionDateTime { get; set; }
        [DataMember(IsRequired = true)]
        public Guid TicketItemLogId { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TicketItemLogPrice { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TicketItemLogNetWeight { get; set; }
        [DataMember(IsRequired = true)]
        public string TicketItemLogUnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TicketItemLogExtendedAmount { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TicketItemTruncatedAmount { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TicketItemLogQuantity { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? TicketItemLogTransferDate { get; set; }

        /// <summary>
        /// A concrete List, unlike the IEnumerable collections, so callers can add tax entries
        /// directly.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<GeneralLedgerTicketItemTaxInformation> TicketItemTaxCollection { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CommodityPercentage { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CostPercentage { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryCode { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryPrintDesctiption { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryGeneralLedgerIdCode { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryGlPurchasesThirdPartyCodeValue { get; set; }
        /// <summary>
        /// The purchases and COGS third-party GL Ids are nullable and left null by the constructor,
        /// while their code and description strings start empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? InventoryGlPurchasesThirdPartyId { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryGlPurchasesThirdPartyReportDescription { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryGlCogsThirdPartyCodeValue { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? InventoryGlCogsThirdPartyId { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryGlCogsThirdPartyReportDescription { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryGlSalesThirdPartyCodeValue { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryGlSalesThirdPartyReportDescription { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryGlPurchasesRelatedCompanyCodeValue { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryGlPurchasesRelatedCompanyReportDescription { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryGlCogsRelatedCompanyCodeValue { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryGlCogsRelatedCompanyReportDescription { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryGlSalesRelatedCompanyCodeValue { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryGlSalesRelatedCompanyReportDescription { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CashId { get; set; }
        [DataMember(IsRequired = true)]
        public string CashPayToCompany { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CashAmountPaid { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? CashPaidDate { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ConversionFactorAtPayment { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ConversionFactorAtClose { get; set; }

        [DataMember(IsRequired = true)]
        public string TransferReferenceNumber { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsTransferred { get; set; }

        /// <summary>
        /// CurrencyId here is a non-nullable Guid, so Guid.Empty is the only unset value it can
        /// carry.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsPaidInDefaultCurrency { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ExchangeGainOrLoss { get; set; }
        /// <summary>
        /// Not initialized by the constructor, so it is null on a new instance, and enumerating it
        /// without a null check throws.
        /// </summary>
        [DataMember(IsRequired = true)]
        public IEnumerable<TicketCloseCurrencyConversions> TicketCloseCurrencyConversionsList { get; set; }

        [DataMember(IsRequired = true)]
        public string DefaultVendorName { get; set; }

        [DataMember(IsRequired = true)]
        public string VendorName { get; set; }

        [DataMember(IsRequired = true)]
        public string CurrencyCode { get; set; }
        [DataMember(IsRequired = true)]
        public string TicketItemScaleUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public decimal CashRemainderPaid { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? TaxCodeId { get; set; }

        [DataMember(IsRequired = true)]
        public Int64 TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Int64 SettlementNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string CompanyName { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime PostingDate { get; set; }

        [DataMember(IsRequired = true)]
        public Guid PayToId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal PaymentMethodDeduction { get; set; }
    }

    /// <summary>
    /// Pairs a ticket head Id and ticket number with a list of currency conversions. There is no
    /// constructor, so on a new instance CurrencyConversions is null, TicketHeadId is Guid.Empty
    /// and TicketNumber is 0.
    /// </summary>
    [DataContract]
    public class TicketCloseCurrencyConversions
    {
        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }
        [DataMember(IsRequired = true)]
        public Int64 TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public List<CurrencyConversionInformation> CurrencyConversions { get; set; }
    }
}
