using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// CanDeleteInventoryCommodityRequest is the parameters to be sent to the service for
	/// the CanDeleteCommodity request. 
	/// </summary>
	public class CanDeleteInventoryCommodityRequest : BaseRequest
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public CanDeleteInventoryCommodityRequest()
		{
			// The request starts with no inventory item, as Guid.Empty. Callers fill in the real
			// id before asking whether the commodity can be deleted.
			InventoryId = Guid.Empty;
		}

		/// <summary>
		/// Commodity id cancelling
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid InventoryId { get; set; }
	}
}
