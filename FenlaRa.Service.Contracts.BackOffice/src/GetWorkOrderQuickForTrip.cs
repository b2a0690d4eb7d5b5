/*
 * Session-aware contract pair that fetches one work order in its trip-related form for trip
 * planning and returns it in WorkOrder.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetWorkOrderQuickForTripRequest : SessionUpdateRequest
    {
        public GetWorkOrderQuickForTripRequest()
        {
            WorkOrderId = Guid.Empty;
            SkipSessionValidation = true;
			// The BackOffice prefix reaches the enum, because inside this class the bare name
			// SessionItemType means the inherited property being assigned.
			SessionItemType = (int)BackOffice.SessionItemType.TripPlanning;
        }

        [DataMember(IsRequired = true)]
        public Guid WorkOrderId { get; set; }
    }

    public class GetWorkOrderQuickForTripResponse : SessionUpdateResponse<WorkOrderTripRelatedListInformation>
    {
        public GetWorkOrderQuickForTripResponse()
        {
            WorkOrder = new WorkOrderTripRelatedListInformation();
        }

        [DataMember(IsRequired = true)]
        public WorkOrderTripRelatedListInformation WorkOrder { get; set; }        
    }
}
