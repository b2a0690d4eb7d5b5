using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryStatusRequest is the parameters to be sent to the service for
	/// the GetInventoryStatusRequest request. 
	/// </summary>
	public class GetInventoryStatusRequest : BaseRequest
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryStatusRequest()
		{
            // Guid.Empty means no item has been set, and the caller supplies the inventory item.
            InventoryId = Guid.Empty;
            // The beginning date defaults to the value DateHelper.Now() returns, so callers who
            // want older quantities must set an earlier date.
            BeginningDate = DateHelper.Now();
		}

        /// <summary>
        /// The earliest date to include when determining the inventory quantities on hand.
        /// </summary>
        [DataMember(IsRequired=true)]
        public DateTime BeginningDate { get; set; }

        /// <summary>
		/// The unique inventory identifier.
		/// </summary>
        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }
    }
}
