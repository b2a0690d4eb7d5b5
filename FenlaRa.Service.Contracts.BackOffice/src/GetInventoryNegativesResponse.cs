using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryNegativesResponse contains the return parameters to the calling
	/// function.
	/// </summary>
	public class GetInventoryNegativesResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryNegativesResponse()
		{
            // The list starts empty rather than null, so it can be enumerated when no items are
            // negative.
            InventoryNegativesList = new List<InventoryNegativesListInformation>();
        }

        /// <summary>
        /// List of negative inventory items. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<InventoryNegativesListInformation> InventoryNegativesList { get; set; }
    }
}
