using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Defines a request object used by <see cref="IUnlockPurchaseOrderRequestHandler"/> to process a
    /// "UnlockPurchaseOrderRequest" 
    /// </summary>
    public class UnlockPurchaseOrderRequest : BaseRequest
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public UnlockPurchaseOrderRequest()
        {
            // Starts as Guid.Empty, which names no purchase order until the caller sets one.
            PurchaseOrderId = Guid.Empty;
        }

        /// <summary>
        /// PurchaseOrderId of the purchase order to unlock.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid PurchaseOrderId { get; set; }
    }
}
