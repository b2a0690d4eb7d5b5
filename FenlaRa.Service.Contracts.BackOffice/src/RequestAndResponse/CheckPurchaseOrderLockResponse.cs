using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Defines a response object returned by <see cref="ICheckPurchaseOrderLockRequestHandler"/> 
    /// to a "CheckPurchaseOrderLockRequest" request.
    /// </summary>
    public class CheckPurchaseOrderLockResponse : BaseResponse
    {
        public CheckPurchaseOrderLockResponse()
        {
            // Both fields start empty so they are never null when nobody holds the lock.
            ItemLockedBy = string.Empty;
            ItemLockedWorkstation = string.Empty;
        }

        /// <summary>
        /// ItemLockedBy
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ItemLockedBy { get; set; }

        /// <summary>
        /// ItemLockedWorkstation
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ItemLockedWorkstation { get; set; }

        /// <summary>
        /// ItemLockEnum
        /// </summary>
        [DataMember(IsRequired = true)]
        public ItemLockEnum ItemLockEnum { get; set; }
    }
}
