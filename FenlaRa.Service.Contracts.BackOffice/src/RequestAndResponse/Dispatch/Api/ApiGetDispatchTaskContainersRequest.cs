/*
 * Names one dispatch task by DispatchTaskId, which starts as Guid.Empty, to fetch the containers
 * tied to that task.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api
{
    public class ApiGetDispatchTaskContainersRequest : BaseRequest
    {
        public ApiGetDispatchTaskContainersRequest() : base()
        {
            this.DispatchTaskId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid DispatchTaskId { get; set; }
    }
}
