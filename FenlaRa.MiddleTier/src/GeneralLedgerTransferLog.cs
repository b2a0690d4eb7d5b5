/*
 * Records one general ledger transfer for a yard: its date, reference number and summary text,
 * together with the cashier entries and ticket item logs that point to it.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public partial class GeneralLedgerTransferLog
    {
        public GeneralLedgerTransferLog()
        {
            // Both sets start empty, so the entries of a transfer can be added at once.
            this.AccountsPayableCashiers = new HashSet<AccountsPayableCashier>();
            this.TicketItemLogs = new HashSet<TicketItemLog>();
        }
    
        public System.Guid Id { get; set; }
        public System.DateTime Date { get; set; }
        public string ReferenceNumber { get; set; }
        public string TransferSummary { get; set; }
        public System.Guid YardId { get; set; }
    
        public virtual ICollection<AccountsPayableCashier> AccountsPayableCashiers { get; set; }
        public virtual Yard Yard { get; set; }
        public virtual ICollection<TicketItemLog> TicketItemLogs { get; set; }
    }
}
