/*
 * Contract pair for listing work orders for buying at a yard from a start date, returned as
 * WorkOrderListInformation rows.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetWorkOrdersForBuyRequest : BaseRequest
    {
        public GetWorkOrdersForBuyRequest()
        {
            YardId = Guid.Empty;
            // Three days before now, keeping the time of day. If it is 14:30 now, StartDate is
            // 14:30 three days earlier, whereas SearchWorkOrdersForBuyRequest truncates to
            // midnight.
            StartDate = DateHelper.Now().AddDays(-3);
        }

        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

		[DataMember(IsRequired = true)]
		public Guid YardId { get; set; }
    }

    public class GetWorkOrdersForBuyResponse : BaseResponse
    {
        public GetWorkOrdersForBuyResponse()
        {
            WorkOrders = new List<WorkOrderListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<WorkOrderListInformation> WorkOrders { get; set; }        
    }
}
