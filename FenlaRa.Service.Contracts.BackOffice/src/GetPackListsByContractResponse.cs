/*
 * Response returning PackListHeadInformation items, the same element type
 * GetPackListsByShipmentResponse uses; the list starts empty rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetPackListsByContractResponse : BaseResponse
    {
        public GetPackListsByContractResponse()
        {
            PackLists = new List<PackListHeadInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<PackListHeadInformation> PackLists { get; set; }
    }
}
