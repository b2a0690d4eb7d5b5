/*
 * Bundles packs, pack list heads and contract items for the mobile client as three separate lists;
 * nothing here links entries of one list to another.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.Mobile
{
    public class MobilePackListInformation
    {
        public MobilePackListInformation()
        {
            // All three start empty, so a new instance serializes and iterates without null lists.
            Packs = new List<PackListInformation>();
            PackLists = new List<PackListHeadInformation>();
            ContractItems = new List<ContractItemListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<PackListInformation> Packs { get; set; }

        [DataMember(IsRequired = true)]
        public List<PackListHeadInformation> PackLists { get; set; }

        [DataMember(IsRequired = true)]
        public List<ContractItemListInformation> ContractItems { get; set; }
    }
}
