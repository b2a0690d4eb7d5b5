using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Defines a request object used by <see cref="ICheckPurchaseOrderLockRequestHandler"/> to process a
    /// "CheckPurchaseOrderLockRequest" 
    /// </summary>
    public class CheckPurchaseOrderLockRequest : BaseRequest
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CheckPurchaseOrderLockRequest()
        {
            // The time limit defaults to 4 hours, so a lock older than that counts as stale.
            PurchaseOrderId = Guid.Empty;
            // TimeLimit is a double, so part hours can be given; 0.5 means 30 minutes.
            TimeLimit = 4;
        }

        /// <summary>
        /// PurchaseOrderId of the purchase order to check
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid PurchaseOrderId { get; set; }

        /// <summary>
        /// Number of hours beyond which a lock would be considered stale
        /// </summary>
        [DataMember(IsRequired = true)]
        public double TimeLimit { get; set; }
    }
}
