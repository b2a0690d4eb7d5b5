/*
 * Holds one row of a general ledger transfer log as plain settable properties, with no logic of
 * its own.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger
{
    public class GeneralLedgerTransferLogItemInformation
    {
        public decimal Amount { get; set; }
        public decimal Cost { get; set; }
        public string Category { get; set; }
        public DateTime Date { get; set; }
        public string Error { get; set; }
        public string Name { get; set; }
        public decimal Quantity { get; set; }
        public string ReferenceNumber { get; set; }
        /// <summary>
        /// Success and Factor are strings here, not bool or numeric values.
        /// </summary>
        public string Success { get; set; }
        public string TaxCode { get; set; }
        public string VendorName { get; set; }
        public string Factor { get; set; }
    }
}
