using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// LoadChildCommoditiesRequest is the parameters to be sent to the service for
	/// the LoadChildCommodities request. 
	/// </summary>
	public class LoadChildCommoditiesRequest : BaseRequest
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public LoadChildCommoditiesRequest()
		{
			// Guid.Empty means no item has been set, and the caller supplies the inventory item
			// whose type selects the commodities.
			InventoryId = Guid.Empty;
		}
		
        /// <summary>
		/// The unique inventory identifier to used to deterimine the inventory type.
		/// </summary>
        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }
    }
}
