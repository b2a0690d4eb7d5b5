using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryAdjustmentsRequest is the parameters to be sent to the service for
	/// the GetInventoryAdjustments request. 
	/// </summary>
	public class GetInventoryAdjustmentsRequest : BaseRequest
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryAdjustmentsRequest()
		{
            // The beginning date defaults to the value DateHelper.Now() returns, so callers who
            // want history must set an earlier date.
            BeginningDate = DateHelper.Now();
            // Guid.Empty means no inventory item has been set, and the caller must supply one.
            InventoryId = Guid.Empty;
            // The type starts at zero, and callers set the cost or quantity type they want.
            AdjustmentType = 0;
		}

        /// <summary>
        /// The type of adjustment we desire a listing for (cost or quantity).
        /// </summary>
        [DataMember(IsRequired = true)]
        public int AdjustmentType { get; set; }

        /// <summary>
        /// The earliest date we wish to retrieve data for.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime BeginningDate { get; set; }

        /// <summary>
        /// The inventory identifier
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }
	}
}
