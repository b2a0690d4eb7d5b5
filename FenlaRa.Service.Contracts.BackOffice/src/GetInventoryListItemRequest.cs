using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryListItemRequest is the parameters to be sent to the service for
	/// the GetInventoryListItem request. 
	/// </summary>
	public class GetInventoryListItemRequest : BaseRequest
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryListItemRequest()
		{
            // Guid.Empty means neither the item nor the yard has been set, and the caller supplies
            // both before sending.
            Id = Guid.Empty;
            YardId = Guid.Empty;
        }

        /// <summary>
        /// The unique inventory identifier to retrieve.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
		
        /// <summary>
		/// The unique yard identifier this inventory is associated to.
		/// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
