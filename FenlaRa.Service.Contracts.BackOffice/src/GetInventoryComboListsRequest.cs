using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// GetInventoryComboListsRequest is the parameters to be sent to the service for
	/// the GetInventoryComboListsRequest request. 
	/// </summary>
	public class GetInventoryComboListsRequest : BaseRequest
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public GetInventoryComboListsRequest()
		{
            // The request list starts empty, so only the flagged extras come back until the caller
            // adds user-defined types.
            RequestList = new List<UserDefinedType>();
            // Yards and units are left out unless the caller turns these flags on.
            IncludeYards = false;
            IncludeUnits = false;
        }

        /// <summary>
        /// Include units along with the suplied request list
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IncludeUnits { get; set; }

        /// <summary>
        /// Include all yards along with the suplied request list
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IncludeYards { get; set; }

        /// <summary>
        /// List of user defined data to return with this information
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<UserDefinedType> RequestList { get; set; }
	}
}
