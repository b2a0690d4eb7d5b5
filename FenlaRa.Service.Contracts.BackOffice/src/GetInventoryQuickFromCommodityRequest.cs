using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryQuickFromCommodityRequest is the parameters to be sent to the service for
	/// the GetInventoryQuickFromCommodity request. 
	/// </summary>
	public class GetInventoryQuickFromCommodityRequest : BaseRequest
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryQuickFromCommodityRequest()
		{
			// Guid.Empty means no commodity has been set, and the caller supplies the one to look
			// up.
			CommodityId = Guid.Empty;
		}

        /// <summary>
        /// The commodity to retrieve the inventory information for.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }
    }
}
