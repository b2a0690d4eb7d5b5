using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder
{
    /// <summary>
    /// class GetUserWorkOrderCollectionResponse
    /// </summary>
    public class GetUserWorkOrderCollectionResponse : PaginatedResponse<WorkOrderInformation>
    {
    }
}
