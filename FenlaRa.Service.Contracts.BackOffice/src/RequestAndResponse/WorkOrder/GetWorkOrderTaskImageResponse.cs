/*
 * Response for one work order task image; all of its members come from
 * GetResponse<WorkOrderTaskImageInformation>.
 */
#region

using FenlaRa.Service.Contracts.BackOffice.Information.WorkOrder;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder
{
    public class GetWorkOrderTaskImageResponse : GetResponse<WorkOrderTaskImageInformation>
    {
    }
}
