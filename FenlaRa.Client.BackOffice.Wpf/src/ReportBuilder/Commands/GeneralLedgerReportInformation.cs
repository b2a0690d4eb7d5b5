/*
 * Holds the grouped general ledger data written to the report database: the reported date ranges
 * plus one list per payment or purchase category. Lists are left null when the matching group
 * produced no items.
 */
using System.Collections.Generic;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    public class GeneralLedgerReportInformation
    {
        public List<ReportExtendedDateInfo> ReportRanges { get; set; }
        public List<CashPayment> CashItems { get; set; }
        public List<EzCashPayment> EzCashItems { get; set; }
        public List<WriteOffPayment> WriteOffItems { get; set; }
        public List<CheckPayment> CheckItems { get; set; }
        public List<PurchaseObject> PurchaseItems { get; set; }
        public List<PurchaseObject> PurchaseAdjustmentItems { get; set; }
        public List<CreditCardPayment> CreditCardItems { get; set; }
        public List<PaymentMethodDeduction> PaymentMethodDeductions { get; set; }
    }
}
