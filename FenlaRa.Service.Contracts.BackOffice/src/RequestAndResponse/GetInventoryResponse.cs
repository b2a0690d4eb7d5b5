/*
 * Returns the matching inventories as a list of InventoryListInformation, which starts empty so a
 * search with no hits still carries a list.
 */
using System.Runtime.Serialization;

using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetInventoryResponse : BaseResponse
    {
        public GetInventoryResponse()
        {
            Inventories = new List<InventoryListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<InventoryListInformation> Inventories { get; set; }
    }
}
