/*
 * Sends one dispatch container to be added. The constructor creates Container, so a new request
 * never holds a null container.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api
{
    [DataContract]
    public class ApiAddDispatchContainerRequest : BaseRequest
    {
        public ApiAddDispatchContainerRequest()
            : base()
        {
            this.Container = new DispatchContainerInformation();
        }

        [DataMember(IsRequired = true)]
        public DispatchContainerInformation Container { get; set; }
    }
}
