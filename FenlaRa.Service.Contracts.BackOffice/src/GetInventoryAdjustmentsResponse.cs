using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryAdjustmentsResponse contains the return parameters to the calling
	/// function.
	/// </summary>
	public class GetInventoryAdjustmentsResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryAdjustmentsResponse()
		{
            // The list starts empty rather than null, so it can be enumerated safely.
            InventoryAdjustments = new List<InventoryAdjustmentInformation>();
            // The flag defaults to false, meaning no movements after the date are reported until
            // the service sets it.
            MovementsExist = false;
        }

        /// <summary>
		/// List of inventory adjustments for the inventory item/date
		/// </summary>
        [DataMember(IsRequired = true)]
        public List<InventoryAdjustmentInformation> InventoryAdjustments { get; set; }

        /// <summary>
		/// Flag is true if movements exist after the date passed false otherwise
		/// </summary>
        [DataMember(IsRequired = true)]
        public bool MovementsExist { get; set; }
    }
}
