using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Defines a response object returned by <see cref="IUnlockPurchaseOrderRequestHandler"/> 
    /// to a "UnlockPurchaseOrderRequest" request.
    /// </summary>
    public class UnlockPurchaseOrderResponse : BaseResponse
    {
        /// <summary>
        /// Status of the response
        /// </summary>
        [DataMember(IsRequired = true)]
        public ItemLockEnum ItemLockEnum { get; set; }
    }
}
