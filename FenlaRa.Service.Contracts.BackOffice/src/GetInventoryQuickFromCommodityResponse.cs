using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryQuickFromCommodityResponse contains the return parameters to the calling
	/// function.
	/// </summary>
	public class GetInventoryQuickFromCommodityResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryQuickFromCommodityResponse()
		{
            // The list starts empty rather than null, so callers can enumerate it when no items
            // are tied to the commodity.
            InventoryQuickInfo = new List<InventoryValueQuickInformation>();
        }

        /// <summary>
        /// List of items tied to the commodity passed.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<InventoryValueQuickInformation> InventoryQuickInfo { get; set; }
    }
}
