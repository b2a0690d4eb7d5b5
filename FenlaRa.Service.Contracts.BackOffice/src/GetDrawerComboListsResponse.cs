/*
 * Response bundling two independent lookup lists, DrawerTypes and YardList, each created empty in
 * the constructor; YardList holds YardListInformation, the same element type GetDrawerListRequest
 * sends as its yard filter.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetDrawerComboListsResponse : BaseResponse
    {
        public GetDrawerComboListsResponse()
        {
            DrawerTypes = new List<DrawerTypeListInformation>();
            YardList = new List<YardListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<DrawerTypeListInformation> DrawerTypes { get; set; }

        [DataMember(IsRequired = true)]
        public List<YardListInformation> YardList { get; set; }
    }
}
