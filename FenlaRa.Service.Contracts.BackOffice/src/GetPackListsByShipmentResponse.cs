/*
 * Response returning PackListHeadInformation items, the same element type the by-contract response
 * uses; the constructor starts the list empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetPackListsByShipmentResponse : BaseResponse
    {
        public GetPackListsByShipmentResponse()
        {
            PackLists = new List<PackListHeadInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<PackListHeadInformation> PackLists { get; set; }
    }
}
