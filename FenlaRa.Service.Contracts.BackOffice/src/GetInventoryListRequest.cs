using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryListRequest is the parameters to be sent to the service for
	/// the GetInventoryListRequest request. 
	/// </summary>
	public class GetInventoryListRequest : BaseRequest
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryListRequest()
		{
            // All three flags default to false, so the default request asks for every item, active
            // or not and parent or child, with processing off.
            ProcessingOn = false;
            ActiveOnly = false;
            ParentsOnly = false;
            // The yard list starts empty, and the caller adds the user's yards to search.
            Yards = new List<Guid>();
		}

        /// <summary>
        /// Flag if the inventory list should display only active items or all active and inactive items.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool ActiveOnly { get; set; }

        /// <summary>
        /// Flag if the inventory list should display only parent (non child) items.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool ParentsOnly { get; set; }

		/// <summary>
		/// Flag is true if processing is on false otherwise
		/// </summary>
		[DataMember(IsRequired = true)]
		public bool ProcessingOn { get; set; }

        /// <summary>
        /// The collectoin of yards (user's yards) to retrieve the inventory items for. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> Yards { get; set; }
    }
}
