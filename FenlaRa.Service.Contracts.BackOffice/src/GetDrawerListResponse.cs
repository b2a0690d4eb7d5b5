/*
 * Response returning DrawerListInformation items, the same element type GetDrawersByYardResponse
 * returns; the list starts empty rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetDrawerListResponse : BaseResponse
    {
        public GetDrawerListResponse()
        {
            DrawerList = new List<DrawerListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<DrawerListInformation> DrawerList { get; set; }
    }
}
