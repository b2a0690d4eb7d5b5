using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryAdjustmentListResponse contains the return parameters to the calling
	/// function.
	/// </summary>
	public class GetInventoryAdjustmentListResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryAdjustmentListResponse()
		{
            // The list starts empty rather than null, so callers can enumerate the result even
            // when no adjustments match the filters.
            InventoryAdjustments = new List<InventoryAdjustmentListInformation>();
        }

        /// <summary>
		/// List of the inventory adjustments.
		/// </summary>
        [DataMember(IsRequired = true)]
        public List<InventoryAdjustmentListInformation> InventoryAdjustments { get; set; }
	}
}
