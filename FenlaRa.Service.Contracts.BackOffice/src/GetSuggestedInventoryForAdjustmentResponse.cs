using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetSuggestedInventoryForAdjustmentResponse contains the return parameters to the calling
	/// function.
	/// </summary>
	public class GetSuggestedInventoryForAdjustmentResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetSuggestedInventoryForAdjustmentResponse()
		{
            // The list starts empty rather than null, so callers can enumerate it even when there
            // are no suggested items.
            InventoryItems = new List<InventoryListInformation>();
        }

        /// <summary>
        /// The inventory items collection to be used to suggest possible dates of adjustment
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<InventoryListInformation> InventoryItems { get; set; }
    }
}
