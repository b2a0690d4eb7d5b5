using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryListResponse contains the return parameters to the calling
	/// function.
	/// </summary>
	public class GetInventoryListResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryListResponse()
		{
            // The list starts empty rather than null, so it can be enumerated when no items are
            // returned.
            InventoryItems = new List<InventoryListInformation>();
		}

        /// <summary>
        /// The list of inventory items requested.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<InventoryListInformation> InventoryItems { get; set; }
    }
}
