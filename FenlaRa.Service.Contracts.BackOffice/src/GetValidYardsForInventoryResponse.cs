using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetValidYardsForInventoryResponse contains the return parameters to the calling
	/// function.
	/// </summary>
	public class GetValidYardsForInventoryResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetValidYardsForInventoryResponse()
		{
            // The list starts empty rather than null, so it can be enumerated when no yards are
            // valid.
            ValidYards = new List<YardInventoryListInformation>();
        }

        /// <summary>
        /// The list of valid or active yard departments.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<YardInventoryListInformation> ValidYards { get; set; }
    }
}
