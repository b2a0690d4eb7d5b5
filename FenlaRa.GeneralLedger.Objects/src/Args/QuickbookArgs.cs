/*
 * Settings for two general ledger transfers. QuickbookArgs carries the date range, reference,
 * class and account codes, along with the posting options of a QuickBooks transfer, and
 * CurrencyArgs carries a list of currencies. Both get the command name, plug-in file, groups and
 * outcome from ArgsBase.
 */
using System;
using System.Collections.Generic;
using FenlaRa.GeneralLedger.Objects.BaseClasses;

namespace FenlaRa.GeneralLedger.Objects.Args
{
    /// <summary>
    /// Accounts, class and options of a QuickBooks transfer.
    /// </summary>
    public class QuickbookArgs : ArgsBase
    {
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public string ReferenceNumber { get; set; }

        public string ClassCode { get; set; }

        public string AccountsPayableAccountCode { get; set; }

        public string CashAccountCode { get; set; }

        public string EzCashAccountCode { get; set; }

        public string CreditCardAccountCode { get; set; }

        public string WriteOffAccountCode { get; set; }

        public string PaymentMethodDeductionCode { get; set; }

        public string SalesTaxAccountCode { get; set; }

        public string DefaultExchangeGainOrLossCode { get; set; }

        public string ExchangeGainLossCode { get; set; }

        public bool IsByItem { get; set; }

        public bool IsPostPurchasesToCogs { get; set; }

        public bool IsPostPurchasesToInventory { get; set; }

        public bool IsTransferIndividualChecks { get; set; }

        public bool IsMultiCurrency { get; set; }

        public bool AreTaxesPostedToSeparateAccount { get; set; }
    }

    /// <summary>
    /// The currency command fills CurrencyInformationList.
    /// </summary>
    public class CurrencyArgs : ArgsBase
    {
        /// <summary>
        /// The list is not created by a constructor, so it stays null until it is set.
        /// </summary>
        public List<CurrencyInformation> CurrencyInformationList { get; set; }
    }
}
