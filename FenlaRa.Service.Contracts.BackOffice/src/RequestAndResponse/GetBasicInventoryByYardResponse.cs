/*
 * Returns the yard's inventory as a list of BasicInventoryInformation. The constructor creates an
 * empty list, so a reply with no inventory still holds a list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.Information.Inventory;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetBasicInventoryByYardResponse : BaseResponse
    {
        public GetBasicInventoryByYardResponse()
        {
            InventoryList = new List<BasicInventoryInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<BasicInventoryInformation> InventoryList { get; set; }
    }
}
