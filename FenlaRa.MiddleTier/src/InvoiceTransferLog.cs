/*
 * Logs a transfer run for a yard: the user, the creation time, and a free-text TransferSummary.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class InvoiceTransferLog
    {
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        public System.Guid UserId { get; set; }
        public System.DateTime DateCreated { get; set; }
        public string TransferSummary { get; set; }
    
        public virtual User User { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
