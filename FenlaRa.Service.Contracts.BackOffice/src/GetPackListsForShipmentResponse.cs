/*
 * Response listing pack lists as PackListHeadInformation entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPackListsForShipmentResponse : BaseResponse
    {
        public GetPackListsForShipmentResponse()
        {
            // Starts empty so a response with no pack lists carries an empty list, not null.
            PackLists = new List<PackListHeadInformation>();
        }
        [DataMember(IsRequired = true)]
        public List<PackListHeadInformation> PackLists { get; set; }
    }
}
