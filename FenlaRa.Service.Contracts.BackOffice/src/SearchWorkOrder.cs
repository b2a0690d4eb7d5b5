/*
 * Contract pair for free-text work order search: the request adds SearchText to the customer,
 * priority, status, date range and source yard filters, and the response returns
 * WorkOrderListInformation rows.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SearchWorkOrderRequest : BaseRequest
    {
        public SearchWorkOrderRequest()
        {
            // An empty string, not null, so code reading the text can call string methods on it
            // without a null check.
            SearchText = string.Empty;
            CustomerId = Guid.Empty;
            StartDate = DateHelper.Now();
            // Both dates default to readings of DateHelper.Now(), so the range sits at the present
            // moment until the caller sets it.
            EndDate = DateHelper.Now(); 
            SourceYardIds = new List<Guid>();
            PriorityTypes = new List<int>();
            Status = null;
        }

        [DataMember(IsRequired = true)]        
        public string SearchText { get; set; }

        [DataMember(IsRequired = true)]
		public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public List<int> PriorityTypes { get; set; }

        [DataMember(IsRequired = true)]
        public int? Status { get; set; }
                
        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

		[DataMember(IsRequired = true)]   
		public List<Guid> SourceYardIds { get; set; }
    }

    public class SearchWorkOrderResponse : BaseResponse
    {
        public SearchWorkOrderResponse()
        {
            WorkOrders = new List<WorkOrderListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<WorkOrderListInformation> WorkOrders { get; set; }        
    }
}
