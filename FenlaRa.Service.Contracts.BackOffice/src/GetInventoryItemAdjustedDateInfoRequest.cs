using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryItemAdjustedDateInfoRequest is the parameters to be sent to the service for
	/// the GetInventoryItemAdjustedDateInfo request. 
	/// </summary>
	public class GetInventoryItemAdjustedDateInfoRequest : BaseRequest
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryItemAdjustedDateInfoRequest()
		{
            // Guid.Empty means no inventory item has been set, and the caller supplies it.
            InventoryId = Guid.Empty;
            // The adjustment date defaults to the value DateHelper.Now() returns. Callers set the
            // date whose cumulative figures they want.
            DateOfAdjustment = DateHelper.Now();
        }

        /// <summary>
        /// The date on which the inventory item was adjusted
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime DateOfAdjustment { get; set; }

        /// <summary>
		/// The unique inventory identifier.
		/// </summary>
        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }
    }
}
