/*
 * Contract pair for a filtered work order list: the request combines a date range, customer,
 * source yards, priority types, an optional status and a FromTouchMenu flag, and the response
 * returns the rows as WorkOrderListInformation entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetWorkOrderListRequest : BaseRequest
    {
        public GetWorkOrderListRequest()
        {
            CustomerId = Guid.Empty;
            // Both dates come from separate DateHelper.Now() calls, so by default StartDate and
            // EndDate are both the current time until the caller sets the range.
            StartDate = DateHelper.Now();
            EndDate = DateHelper.Now();
            SourceYardIds = new List<Guid>();
            PriorityTypes = new List<int>();
            // Null is the default, and int? keeps it apart from a status value of 0.
            Status = null;
            FromTouchMenu = false;
        }

        [DataMember(IsRequired = true)]        
        public List<int> PriorityTypes { get; set; }

        [DataMember(IsRequired = true)]        
        public int? Status { get; set; }
                
        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

        [DataMember(IsRequired = true)]
		public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]   
        public List<Guid> SourceYardIds { get; set; }

        [DataMember(IsRequired = true)]
        public bool FromTouchMenu { get; set; }
    }

    public class GetWorkOrderListResponse : BaseResponse
    {
        public GetWorkOrderListResponse()
        {
            WorkOrders = new List<WorkOrderListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<WorkOrderListInformation> WorkOrders { get; set; }               
    }
}
