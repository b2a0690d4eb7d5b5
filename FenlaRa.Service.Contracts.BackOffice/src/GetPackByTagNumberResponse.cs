/*
 * Response holding one PackInformation, the same type GetPackBySearchStringResponse returns,
 * created empty in the constructor.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetPackByTagNumberResponse : BaseResponse
    {
        public GetPackByTagNumberResponse()
        {
            Pack = new PackInformation();
        }

        [DataMember(IsRequired = true)]
        public PackInformation Pack { get; set; }
    }
}
