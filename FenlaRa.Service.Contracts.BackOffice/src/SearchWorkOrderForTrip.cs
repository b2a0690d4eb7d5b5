/*
 * Contract pair for free-text work order search during trip planning: the request filters by time
 * window flags, truck types, statuses, source yards and an optional trip, and the response returns
 * WorkOrderTripRelatedListInformation rows. Unlike GetWorkOrdersForTripPlanningRequest, it derives
 * from BaseRequest and has no Past or WorkOrderUnassigned members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SearchWorkOrderForTripRequest : BaseRequest
    {
        public SearchWorkOrderForTripRequest()
        {
            SearchText = string.Empty;                       
            TripRelatedOnly = false;
            // Current starts true and Future starts false; this request has no Past flag.
            Current = true;            
            Future = false;
            TruckTypes = new List<Guid>();
            Statuses = new List<int>();
            SourceYardIds = new List<Guid>();        
        }

        [DataMember(IsRequired = true)]
        public string SearchText { get; set; }

        [DataMember(IsRequired = true)]
        public bool TripRelatedOnly { get; set; }

        [DataMember(IsRequired = true)]
        public bool Current { get; set; }

        [DataMember(IsRequired = true)]                
        public bool Future { get; set; }

        [DataMember(IsRequired = true)]        
        public List<Guid> TruckTypes { get; set; }

        [DataMember(IsRequired = true)]        
        public List<int> Statuses { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> SourceYardIds { get; set; }

        /// <summary>
        /// Not set in the constructor, so it holds null, the Guid? default, until assigned.
        /// </summary>
        [DataMember(IsRequired = true)] 
        public Guid? RequestedTripId { get; set; }
    }

    public class SearchWorkOrderForTripResponse : BaseResponse
    {
        public SearchWorkOrderForTripResponse()
        {
            WorkOrders = new List<WorkOrderTripRelatedListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<WorkOrderTripRelatedListInformation> WorkOrders { get; set; }             
    }
}
