/*
 * Response contract that returns a single TransferPackListHeadWithSentHeadInformation object.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTransferPackingListResponse : BaseResponse
    {
        public GetTransferPackingListResponse()
        {
            // A new empty instance is created here, so the property is non-null when code fills in
            // a fresh response.
            TransferPackList = new TransferPackListHeadWithSentHeadInformation();
        }

        [DataMember(IsRequired = true)]
        public TransferPackListHeadWithSentHeadInformation TransferPackList { get; set; }
    }
}
