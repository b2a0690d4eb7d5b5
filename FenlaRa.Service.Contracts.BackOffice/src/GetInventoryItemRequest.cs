using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryItemRequest is the parameters to be sent to the service for
	/// the GetInventoryItem request. 
	/// </summary>
	public class GetInventoryItemRequest : SessionUpdateRequest
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryItemRequest()
		{
            // Guid.Empty means neither the item nor the yard has been set, and the caller supplies
            // both.
            Id = Guid.Empty;
            YardId = Guid.Empty;
            // This sets the session item type inherited from SessionUpdateRequest.
            // DeleteInventoryCommodityRequest sets the same value, 13.
            SessionItemType = 13;
		}

        /// <summary>
        /// The unique inventory identifier to retrieve.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
		
        /// <summary>
		/// The unique yard identifier this inventory is associated to.
		/// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
