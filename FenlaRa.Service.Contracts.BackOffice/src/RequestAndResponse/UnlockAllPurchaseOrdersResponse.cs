using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Defines a response object returned by <see cref="IUnlockAllPurchaseOrdersRequestHandler"/> 
    /// to a "UnlockAllPurchaseOrders" request.
    /// </summary>
    public class UnlockAllPurchaseOrdersResponse : BaseResponse
    {
    }
}
