/*
 * Response listing the inventory records for the requested ids as InventoryInformation entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetInventoryListByIdsResponse : BaseResponse
    {
        public GetInventoryListByIdsResponse()
        {
            // Starts empty so a response with no matches carries an empty list, not null.
            InventoriesInformation = new List<InventoryInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<InventoryInformation> InventoriesInformation { get; set; }
    }
}
