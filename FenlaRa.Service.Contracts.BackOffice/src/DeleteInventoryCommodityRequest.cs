using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// DeleteInventoryCommodityRequest is the parameters to be sent to the service for
	/// the DeleteInventoryCommodity request. 
	/// </summary>
	public class DeleteInventoryCommodityRequest : SessionUpdateRequest
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public DeleteInventoryCommodityRequest()
		{
            // Guid.Empty means no item has been chosen, and the caller sets the inventory item to
            // delete.
            InventoryId = Guid.Empty;
			// This sets the session item type inherited from SessionUpdateRequest.
			// GetInventoryItemRequest sets the same value, 13.
			SessionItemType = 13;
        }

		/// <summary>
		/// The unique inventory identifier to delete the 
		/// </summary>
        [DataMember(IsRequired=true)]
		public Guid InventoryId { get; set; }
	}
}
