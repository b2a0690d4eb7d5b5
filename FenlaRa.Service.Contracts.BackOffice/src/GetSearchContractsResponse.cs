/*
 * Response listing the contracts found by a text search.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetSearchContractsResponse : BaseResponse
    {
        public GetSearchContractsResponse()
        {
            // Starts empty so a response with no matches carries an empty list, not null.
            Contracts = new List<ContractListInformation>();
        }
        [DataMember(IsRequired = true)]
        public List<ContractListInformation> Contracts { get; set; }
    }
}
