/*
 * Adds an integer TransactionNumber, 0 by default, to the members inherited from BaseInformation.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

namespace FenlaRa.Service.Contracts.BackOffice.Information.Inventory
{
    public class InventoryTransactionAdjustmentXLinkInformation : BaseInformation
    {
        [DataMember]
        public int TransactionNumber { get; set; }
    }
}
