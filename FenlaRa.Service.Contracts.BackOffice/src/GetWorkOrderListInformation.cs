/*
 * Contract pair for fetching one work order's list row: the request names it by Id, and the
 * response carries a single WorkOrderListInformation.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetWorkOrderListInformationRequest : BaseRequest
    {
        public GetWorkOrderListInformationRequest()
        {
            Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }

    public class GetWorkOrderListInformationResponse : BaseResponse
    {
        public GetWorkOrderListInformationResponse()
        {
            // Starts as a new instance rather than null, so the property can be read before the
            // service fills it.
            WorkOrder = new WorkOrderListInformation();
        }

        [DataMember(IsRequired = true)]
        public WorkOrderListInformation WorkOrder { get; set; }        
    }
}
