using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// RecalculateStaticInventoryResponse contains the return parameters to the calling
	/// function.
	/// </summary>
	public class RecalculateStaticInventoryResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public RecalculateStaticInventoryResponse()
		{
            // The lock starts as null. It is filled only when the request asked for a lock, and
            // the caller then passes it into the save so the lock is released.
            InventoryLockInformation = null;
        }

        /// <summary>
		/// Lock for this routine to be passed into the save to release the lock.
		/// </summary>
        [DataMember(IsRequired = true)]
        public InventoryAdjustmentLockInformation InventoryLockInformation { get; set; }
    }
}
