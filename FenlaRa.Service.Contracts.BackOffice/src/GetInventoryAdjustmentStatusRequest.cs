using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryAdjustmentStatusRequest is the parameters to be sent to the service for
	/// the GetInventoryAdjustmentStatusRequest request. 
	/// </summary>
	public class GetInventoryAdjustmentStatusRequest : BaseRequest
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryAdjustmentStatusRequest()
		{
            // Guid.Empty means no inventory item has been set, and the caller supplies it.
            InventoryId = Guid.Empty;
            // The beginning date defaults to the value DateHelper.Now() returns, so callers must
            // set an earlier date to include older quantities.
            BeginningDate = DateHelper.Now();
		}

        /// <summary>
        /// The earliest date to include when determining the inventory quantities on hand.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime BeginningDate { get; set; }

        /// <summary>
		/// The unique inventory identifier.
		/// </summary>
        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }
    }
}
