/*
 * Holds one item row of a sent transfer (inventory name, description and net weight) and is the
 * element type of TransferSentListInformation.Items. The constructor starts both strings empty and
 * the weight at 0.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class TransferSentItemListInformation
    {
        public TransferSentItemListInformation()
        {
            // set initial values here...
            InventoryName = String.Empty;
            Description = String.Empty;
            NetWeight = 0;
        }

        [DataMember(IsRequired = true)]
        public string InventoryName { get; set; }
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }
    }
}
