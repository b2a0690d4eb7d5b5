using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// SaveInventoryAdjustmentFromLineItemRequest is the parameters to be sent to the service for
	/// the SaveInventoryAdjustmentFromLineItem request. 
	/// </summary>
	public class SaveInventoryAdjustmentFromLineItemRequest : BaseRequest
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public SaveInventoryAdjustmentFromLineItemRequest()
		{
            // The id list starts empty rather than null, so callers can add the ticket items
            // directly.
            TicketItemIds = new List<Guid>();
            // Existing adjustment transactions are kept unless the caller sets this flag.
            VoidExisting = false;
        }

        /// <summary>
        /// List of ticket items that adjustments are being taken against
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> TicketItemIds { get; set; }

        /// <summary>
        /// Should I delete an existing Adjustment Transaction?
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool VoidExisting { get; set; }
    }
}
