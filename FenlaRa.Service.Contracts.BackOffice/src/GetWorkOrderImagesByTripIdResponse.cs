/*
 * Response contract returning work order task images as WorkOrderTaskImageInformation entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.WorkOrder;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetWorkOrderImagesByTripIdResponse : RequestAndResponse.BaseResponse
    {
        public GetWorkOrderImagesByTripIdResponse()
        {
            // Starts empty, so no images means an empty list, not null.
            this.Images = new List<WorkOrderTaskImageInformation>();
        }

        [DataMember( IsRequired = true )]
        public List<WorkOrderTaskImageInformation> Images { get; set; }
    }
}
