/*
 * Contract pair for searching work orders for buying at one yard by text and start date, returned
 * as WorkOrderListInformation rows.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SearchWorkOrdersForBuyRequest : BaseRequest
    {
        public SearchWorkOrdersForBuyRequest()
        {
            YardId = Guid.Empty;
            SearchText = string.Empty;
            // .Date drops the time of day. If it is 14:30 now, StartDate is midnight three days
            // earlier, the start of that day.
            StartDate = DateHelper.Now().AddDays(-3).Date;
        }

		[DataMember(IsRequired = true)]
		public Guid YardId { get; set; }

		[DataMember(IsRequired = true)]
		public string SearchText { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }
    }

    public class SearchWorkOrdersForBuyResponse : BaseResponse
    {
        public SearchWorkOrdersForBuyResponse()
        {
            WorkOrders = new List<WorkOrderListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<WorkOrderListInformation> WorkOrders { get; set; }        
    }
}
