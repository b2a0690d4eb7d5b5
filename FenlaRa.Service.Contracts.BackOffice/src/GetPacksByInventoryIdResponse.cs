/*
 * Returns the packs matching an inventory id and status filter; Packs starts as an empty list
 * rather than being left null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetPacksByInventoryIdResponse : BaseResponse
    {
        public GetPacksByInventoryIdResponse()
        {
            Packs = new List<PackInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<PackInformation> Packs { get; set; }
    }
}
