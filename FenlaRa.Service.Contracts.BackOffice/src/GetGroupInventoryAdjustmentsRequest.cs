using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetGroupInventoryAdjustmentsRequest is the parameters to be sent to the service for
	/// the GetGroupInventoryAdjustments request. 
	/// </summary>
	public class GetGroupInventoryAdjustmentsRequest : BaseRequest
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetGroupInventoryAdjustmentsRequest()
		{
            // The request starts with no transaction, as Guid.Empty. The caller sets the
            // transaction whose grouped adjustments should be returned.
            InventoryTransactionId = Guid.Empty;
        }

        /// <summary>
        /// The unique transaction identifier associated with the adjustments to retrieve.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid InventoryTransactionId { get; set; }
	}
}
