using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetSuggestedInventoryForAdjustmentRequest is the parameters to be sent to the service for
	/// the GetSuggestedInventoryForAdjustment request. 
	/// </summary>
	public class GetSuggestedInventoryForAdjustmentRequest : BaseRequest
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetSuggestedInventoryForAdjustmentRequest()
		{
            // Guid.Empty means no item has been set, and the caller supplies it.
            InventoryId = Guid.Empty;
            // BeginningDate is not set here, so it keeps DateTime's default until the caller sets
            // it. BeginningDateForMovements defaults to the value DateHelper.Now() returns.
            BeginningDateForMovements = DateHelper.Now();
            // A null LatestDate means no upper limit on the items returned.
            LatestDate = null;
		}

        /// <summary>
        /// The beginning date by which to retrieve inventory items.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime BeginningDate { get; set; }

        /// <summary>
        /// The beginning date by which to retrieve inventory movements (for totals calculations).
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime BeginningDateForMovements { get; set; }
		
        /// <summary>
		/// The unique inventory identifier associated to this adjustment.
		/// </summary>
        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

        /// <summary>
        /// If supplied, the latest date to be included in the inventory list returned (for adjustment purposes).
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? LatestDate { get; set; }
	}
}
