using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Defines a request object used by <see cref="IUnlockAllPurchaseOrdersRequestHandler"/> to process an
    /// "UnlockAllPurchaseOrdersRequest" 
    /// </summary>
    public class UnlockAllPurchaseOrdersRequest : BaseRequest
    {
    }
}
