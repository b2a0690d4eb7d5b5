using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Defines a request object used by <see cref="ILockPurchaseOrderRequestHandler"/> to process a
    /// "LockPurchaseOrderRequest" 
    /// </summary>
    public class LockPurchaseOrderRequest : BaseRequest
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public LockPurchaseOrderRequest()
        {
            // Starts as Guid.Empty, which names no purchase order until the caller sets one.
            PurchaseOrderId = Guid.Empty;
        }

        /// <summary>
        /// PurchaseOrderId of the purchase order to lock
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid PurchaseOrderId { get; set; }
    }
}
