/*
 * Reply whose single Value flag answers the yard id check; it defaults to false.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.JpeggerSettings
{
    public class GetIsJpeggerYardIdUsedResponse : BaseResponse
    {
        [DataMember]
        public bool Value { get; set; }
    }
}
