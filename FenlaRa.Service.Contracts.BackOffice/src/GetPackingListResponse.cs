/*
 * Returns the head information of one packing list with the shared response fields; PackList
 * starts as an empty object, not null.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetPackingListResponse : BaseResponse
    {
        public GetPackingListResponse()
        {
            PackList = new PackListHeadInformation();
        }

        [DataMember(IsRequired = true)]
        public PackListHeadInformation PackList { get; set; }
    }
}
