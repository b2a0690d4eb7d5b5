using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryAdjustmentResponse contains the return parameters to the calling
	/// function.
	/// </summary>
	public class GetInventoryAdjustmentResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryAdjustmentResponse()
		{
            // The list starts empty rather than null, so callers can enumerate the returned
            // adjustments without a null check.
            InventoryAdjustments = new List<InventoryAdjustmentInformation>();
        }

        /// <summary>
		/// List of the inventory adjustments returning.
		/// </summary>
        [DataMember(IsRequired = true)]
        public List<InventoryAdjustmentInformation> InventoryAdjustments { get; set; }
	}
}
