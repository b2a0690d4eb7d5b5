/*
 * Returns one ServerRegistryInformation object with the shared response fields; the constructor
 * supplies an empty instance, so the property starts non-null.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetServerRegistryResponse : BaseResponse
    {
        public GetServerRegistryResponse()
        {
            ServerRegistryInformation = new Information.ServerRegistryInformation();
        }

        [DataMember(IsRequired = true)]
        public Information.ServerRegistryInformation ServerRegistryInformation { get; set; }
    }
}
