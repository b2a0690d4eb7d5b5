/*
 * Response listing the contracts found for a customer as ContractListInformation entries.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetContractsByCustomerResponse : BaseResponse
    {
        public GetContractsByCustomerResponse()
        {
            // Starts empty, so a response with no matches carries an empty list rather than null.
            Contracts = new List<ContractListInformation>();
        }
        [DataMember(IsRequired = true)]
        public List<ContractListInformation> Contracts { get; set; }
    }
}
