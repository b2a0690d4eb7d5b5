/*
 * Reply to the existence check; Exists stays false unless the service sets it.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Commodity
{
    public class GetDoesCommodityExistResponse : BaseResponse
    {
        [DataMember]
        public bool Exists { get; set; }
    }
}
