/*
 * Describes a bag of buy settings: yard and currency ids, a start and end date, last and current
 * reference numbers, a vendor, and six ledger account numbers. The accounts cover payables, cash,
 * EzCash, write-offs, and current and default exchange rate gain or loss.
 */
using FenlaRa.Service.Contracts.BackOffice.Information;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.Abstract
{
    public interface IBuyParameters
    {
        Guid YardId { get; set; }
        Guid CurrencyId { get; set; }
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }
        String LastReferenceNumber { get; set; }
        String ReferenceNumber { get; set; }
        /// <summary>
        /// Nullable, unlike StartDate and EndDate, so it can be left unset.
        /// </summary>
        DateTime? LastTransferDate { get; set; }
        String Vendor { get; set; }
        GlAccountNumberInformation AccountsPayableAccountNumber { get; set; }
        GlAccountNumberInformation CashAccountNumber { get; set; }
        GlAccountNumberInformation EzCashAccountNumber { get; set; }
        GlAccountNumberInformation WriteOffAccountNumber { get; set; }
        GlAccountNumberInformation ExchangeRateGainLossAccountNumber { get; set; }
        GlAccountNumberInformation DefaultExchangeRateGainLossAccountNumber { get; set; }
    }
}
