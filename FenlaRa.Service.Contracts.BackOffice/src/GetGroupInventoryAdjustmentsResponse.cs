using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetGroupInventoryAdjustmentsResponse contains the return parameters to the calling
	/// function.
	/// </summary>
	public class GetGroupInventoryAdjustmentsResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetGroupInventoryAdjustmentsResponse()
		{
            // The list starts empty rather than null, so a response with no adjustments for the
            // group still gives callers a list they can enumerate without a null check.
            InventoryAdjustments = new List<InventoryAdjustmentInformation>();
        }

        /// <summary>
        /// List of inventory adjustments for the associated group id
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<InventoryAdjustmentInformation> InventoryAdjustments { get; set; }
	}
}
