using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>.
    /// Defines a request object used by <see cref="IGetAllLockedPurchaseOrdersRequestHandler"/> to process a "GetAllLockedPurchaseOrdersRequest" 
    /// </summary>
    public class GetAllLockedPurchaseOrdersRequest : BaseRequest
    {
    }
}
