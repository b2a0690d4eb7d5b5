/*
 * Returns one dispatch container. The constructor creates an empty DispatchContainerInformation,
 * so DispatchContainer is never null on a new response.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api
{
    public class ApiGetDispatchContainerResponse : BaseResponse
    {
        public ApiGetDispatchContainerResponse() : base()
        {
            this.DispatchContainer = new DispatchContainerInformation();
        }
        [DataMember(IsRequired = true)]
        public DispatchContainerInformation DispatchContainer { get; set; }
    }
}
