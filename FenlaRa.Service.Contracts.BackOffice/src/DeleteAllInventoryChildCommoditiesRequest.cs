using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// DeleteAllInventoryChildCommoditiesRequest is the parameters to be sent to the service for
	/// the DeleteAllInventoryChildCommodities request. 
	/// </summary>
	public class DeleteAllInventoryChildCommoditiesRequest : BaseRequest
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public DeleteAllInventoryChildCommoditiesRequest()
		{
			// Guid.Empty means no inventory item has been chosen yet. The caller must set the
			// parent item whose child commodities are all to be deleted.
			InventoryId = Guid.Empty;
		}
			
		/// <summary>
		/// The unique inventory identifier to delete the 
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid InventoryId { get; set; }
	}
}
