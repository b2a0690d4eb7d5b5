/*
 * Returns the service version as a string, which starts as an empty string rather than null.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetServiceVersionResponse : BaseResponse
    {
        public GetServiceVersionResponse()
        {
            Version = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string Version { get; set; }
    }
}
