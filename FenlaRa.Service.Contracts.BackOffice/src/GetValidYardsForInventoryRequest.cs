using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetValidYardsForInventoryRequest is the parameters to be sent to the service for
	/// the GetValidYardsForInventory request. 
	/// </summary>
	public class GetValidYardsForInventoryRequest : BaseRequest
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetValidYardsForInventoryRequest()
		{
            // The yard list starts empty, and the caller adds the yards to test.
            Yards = new List<Guid>();
		}

        /// <summary>
        /// The collectoin of yards (user's yards) to test.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> Yards { get; set; }
    }
}
