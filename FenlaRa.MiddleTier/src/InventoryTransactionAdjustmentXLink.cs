/*
 * Holds only a Guid key and an int TransactionNumber.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class InventoryTransactionAdjustmentXLink
    {
        public System.Guid Id { get; set; }
        public int TransactionNumber { get; set; }
    }
}
