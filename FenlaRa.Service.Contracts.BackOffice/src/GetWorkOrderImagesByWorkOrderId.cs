/*
 * Contract pair for listing the images of one work order: the request carries WorkOrderId, and the
 * response returns the images as WorkOrderTaskImageInformation entries.
 */
using FenlaRa.Service.Contracts.BackOffice.Information.WorkOrder;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetWorkOrderImagesByWorkOrderIdRequest : BaseRequest
    {
        public GetWorkOrderImagesByWorkOrderIdRequest()
        {
            // Left as Guid.Empty unless the caller assigns the work order to look up.
            WorkOrderId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid WorkOrderId { get; set; }
    }

    public class GetWorkOrderImagesByWorkOrderIdResponse : BaseResponse
    {
        public GetWorkOrderImagesByWorkOrderIdResponse()
        {
            Images = new List<WorkOrderTaskImageInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<WorkOrderTaskImageInformation> Images { get; set; }
    }
}
