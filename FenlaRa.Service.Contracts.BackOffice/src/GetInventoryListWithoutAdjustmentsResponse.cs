using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryListWithoutAdjustmentsResponse contains the return parameters to the calling
	/// function.
	/// </summary>
	public class GetInventoryListWithoutAdjustmentsResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryListWithoutAdjustmentsResponse()
		{
            // The list starts empty rather than null, so callers can enumerate the result without
            // a null check.
            InventoryItems = new List<InventoryListInformation>();
		}

        /// <summary>
        /// The list of inventory items requested.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<InventoryListInformation> InventoryItems { get; set; }
    }
}
