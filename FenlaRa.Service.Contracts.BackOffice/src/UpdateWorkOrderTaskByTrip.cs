/*
 * Contract pair for updating a work order task by trip: the request carries the trip, work order
 * and task function ids, a TaskStatus and a reason, and the response adds nothing to BaseResponse.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UpdateWorkOrderTaskByTripRequest : BaseRequest
    {
        public UpdateWorkOrderTaskByTripRequest()
        {
            WorkOrderId = Guid.Empty;
            WorkOrderTaskFunctionId = Guid.Empty;
            TripId = Guid.Empty;
            // The property shares its type's name, so TaskStatus.Started here resolves to the
            // type's Started member, which is the default status.
            TaskStatus = TaskStatus.Started;
            Reason = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid TripId { get; set; }

        [DataMember(IsRequired = true)]
        public TaskStatus TaskStatus { get; set; }

        [DataMember(IsRequired = true)]
        public string Reason { get; set; }

        [DataMember(IsRequired = true)]
        public Guid WorkOrderId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid WorkOrderTaskFunctionId { get; set; }
    }

    public class UpdateWorkOrderTaskByTripResponse : BaseResponse
    {
        public UpdateWorkOrderTaskByTripResponse()
        {            
        }
    }
}
