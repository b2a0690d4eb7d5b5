/*
 * Response listing the contracts found for a status and yard.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetContractsByStatusResponse : BaseResponse
    {
        public GetContractsByStatusResponse()
        {
            // Starts empty so a response with no matches carries an empty list, not null.
            Contracts = new List<ContractListInformation>();
        }
        [DataMember(IsRequired = true)]
        public List<ContractListInformation> Contracts { get; set; }
    }
}
