/*
 * Defines the request that saves a container type, which carries one ContainerTypeInformation that
 * starts as a new object, and a response that adds nothing to BaseResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice 
{
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    public class SaveDispatchContainerTypeRequest : BaseRequest
    {
        public SaveDispatchContainerTypeRequest()
            : base()
        {
            this.ContainerType = new ContainerTypeInformation();
        }
        [DataMember(IsRequired = true)]
        public ContainerTypeInformation ContainerType { get; set; }
    }

    public class SaveDispatchContainerTypeResponse : BaseResponse
    {
        public SaveDispatchContainerTypeResponse()
            : base() { }
    }
}
