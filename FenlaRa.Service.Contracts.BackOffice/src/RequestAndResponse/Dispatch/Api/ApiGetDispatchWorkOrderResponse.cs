/*
 * Returns one work order as MobileWorkOrderInformation. It is created empty in the constructor, so
 * DispatchWorkOrder is not null on a new response.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api
{
    public class ApiGetDispatchWorkOrderResponse : BaseResponse
    {
        public ApiGetDispatchWorkOrderResponse() : base()
        {
            this.DispatchWorkOrder = new MobileWorkOrderInformation();
        }

        [DataMember(IsRequired = true)]
        public MobileWorkOrderInformation DispatchWorkOrder { get; set; }
    }
}
