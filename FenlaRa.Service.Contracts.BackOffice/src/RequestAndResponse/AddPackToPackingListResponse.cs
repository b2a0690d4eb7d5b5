using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Response for adding a pack to a packlist item
    /// </summary>
    public class AddPackToPackingListResponse : BaseResponse
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AddPackToPackingListResponse()
        {
            // Empty rather than null; it is filled when the pack can go to more than one contract
            // item.
            AvailableContractItems = new List<ContractItemInformation>();
        }

        /// <summary>
        /// Available Responses
        /// </summary>
        public Dictionary<int, string> AvailableResponses = new Dictionary<int, string>
        {
            {0, "Success. No response needed."},
            {1, "More than one contract item."},
            {2, "New contract item needed. Add new?"}
        };

        /// <summary>
        /// A list of contract items to choose from when a pack can be added to multiple contract items
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<ContractItemInformation> AvailableContractItems { get; set; }

        /// <summary>
        /// The response code and message of the attempt to add a pack.
        /// </summary>
        [DataMember(IsRequired = true)]
        public KeyValuePair<int, string> Response { get; set; }
    }
}
