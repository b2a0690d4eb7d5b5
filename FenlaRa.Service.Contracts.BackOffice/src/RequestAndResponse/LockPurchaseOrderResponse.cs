using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Defines a response object returned by <see cref="ILockPurchaseOrderRequestHandler"/> 
    /// to a "LockPurchaseOrderRequest" request.
    /// </summary>
    public class LockPurchaseOrderResponse : BaseResponse
    {
        /// <summary>
        /// Status of the response.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ItemLockEnum ItemLockEnum { get; set; }
    }
}
