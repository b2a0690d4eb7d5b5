using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryAdjustmentStatusResponse contains the return parameters to the calling
	/// function.
	/// </summary>
	public class GetInventoryAdjustmentStatusResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryAdjustmentStatusResponse()
		{
            // An empty status object is created up front, so callers can read InventoryItem
            // without a null check when the service fills nothing in.
            InventoryItem = new InventoryStatusInformation();
        }

        /// <summary>
        /// The inventory item and touchs for the status
        /// </summary>
        [DataMember(IsRequired = true)]
        public InventoryStatusInformation InventoryItem { get; set; }
    }
}
