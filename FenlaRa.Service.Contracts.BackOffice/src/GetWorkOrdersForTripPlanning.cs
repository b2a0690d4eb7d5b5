/*
 * Session-aware contract pair for the trip planning work order list: the request filters by time
 * window flags, truck types, statuses, source yards, unassigned state and an optional trip, and
 * the response returns WorkOrderTripRelatedListInformation rows.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetWorkOrdersForTripPlanningRequest : SessionUpdateRequest
    {
        public GetWorkOrdersForTripPlanningRequest()
        {
            WorkOrderUnassigned = false;
            TripRelatedOnly = false;
            // Of the three time window flags, only Current starts true; Future and Past start
            // false.
            Current = true;
            Future = false;
            Past = false;
            TruckTypes = new List<Guid>();
            Statuses = new List<int>();
            SourceYardIds = new List<Guid>();
            // Null by default, since Guid? lets a request carry no trip id at all.
            RequestedTripId = null;
            // Sets this inherited flag to true, whereas GetWorkOrderQuickForTripRequest sets
            // SkipSessionValidation instead.
            IsServiceSideValidator = true;
            // The BackOffice prefix reaches the enum, because the bare name here means the
            // inherited property being assigned.
            SessionItemType = (int)BackOffice.SessionItemType.TripPlanning;
        }

        [DataMember(IsRequired = true)]
        public bool TripRelatedOnly { get; set; }

        [DataMember(IsRequired = true)]
        public bool Current { get; set; }

        [DataMember(IsRequired = true)]
        public bool Future { get; set; }

        [DataMember(IsRequired = true)]
        public bool Past { get; set; }
                
        [DataMember(IsRequired = true)]        
        public List<Guid> TruckTypes { get; set; }

        [DataMember(IsRequired = true)]        
        public List<int> Statuses { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> SourceYardIds { get; set; }

        [DataMember(IsRequired = true)]
        public bool WorkOrderUnassigned { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? RequestedTripId { get; set; }
    }

    public class GetWorkOrdersForTripPlanningResponse : SessionUpdateResponse<WorkOrderTripRelatedListInformation>
    {
        public GetWorkOrdersForTripPlanningResponse()
        {
            WorkOrders = new List<WorkOrderTripRelatedListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<WorkOrderTripRelatedListInformation> WorkOrders { get; set; }             
    }
}
