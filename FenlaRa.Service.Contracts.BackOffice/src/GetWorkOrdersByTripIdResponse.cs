/*
 * Response contract returning a list of WorkOrderInformation entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetWorkOrdersByTripIdResponse : RequestAndResponse.BaseResponse
    {
        public GetWorkOrdersByTripIdResponse()
        {
            // Starts empty rather than null.
            this.WorkOrders = new List<WorkOrderInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<WorkOrderInformation> WorkOrders{ get; set; }
    }
}
