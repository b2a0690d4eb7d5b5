/*
 * Returns a list of contract summaries for the mobile contract search, which filters by search
 * text, yard and whether finished contracts are included.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains a collection <see cref="ContractListInformation"/>
    /// </summary>
    public class GetMobileContractsResponse : BaseResponse
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetMobileContractsResponse()
        {
            // The list starts empty, so a response with no matches returns an empty collection
            // rather than null.
            Contracts = new List<ContractListInformation>();
        }

        /// <summary>
        /// Contracts
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<ContractListInformation> Contracts { get; set; }
    }
}
