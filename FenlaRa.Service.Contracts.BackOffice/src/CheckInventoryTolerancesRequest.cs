using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// CheckInventoryTolerancesRequest is the parameters to be sent to the service for
	/// the CheckInventoryTolerances request. 
	/// </summary>
	public class CheckInventoryTolerancesRequest : BaseRequest
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public CheckInventoryTolerancesRequest()
		{
			// The list starts empty rather than null, so callers can add shipment items directly.
			// An empty list still serializes, because the member is required.
			Inventory = new List<InventoryToleranceData>();
            // The net weight starts at zero, and the caller sets the real outbound weight before
            // sending the tolerance check.
            ShipmentNetWeight = 0.0M;
		}

		/// <summary>
		/// List of Inventory Items being sold in this shipment
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<InventoryToleranceData> Inventory { get; set; }

        /// <summary>
		/// Net weight of shipment on its way out
		/// </summary>
        [DataMember(IsRequired = true)]
        public decimal ShipmentNetWeight { get; set; }
    }
}
