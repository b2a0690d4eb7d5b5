using System;
using FenlaRa.GeneralLedger.Objects.Enumerations;

namespace FenlaRa.GeneralLedger.Objects.BaseClasses
{
    /// <summary>
    /// One line of a transfer group; Success and FailureInformation are set by the transfer.
    /// </summary>
    public class GeneralLedgerObjectBase : ITransfer
    {
        public string Id { get; set; }

        public decimal Amount { get; set; }

        public string Vendor { get; set; }

        public decimal ExchangeRate { get; set; }

        public DateTime? TransactionDate { get; set; }

        public GeneralLedgerObjectGrouping TransferObjectGrouping { get; set; }

        public bool Success { get; set; }

        public string FailureInformation { get; set; }
    }
}
