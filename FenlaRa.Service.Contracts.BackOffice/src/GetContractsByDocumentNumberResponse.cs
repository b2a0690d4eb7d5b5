/*
 * Response listing the contracts matched by document number.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetContractsByDocumentNumberResponse : BaseResponse
    {
        public GetContractsByDocumentNumberResponse()
        {
            // Starts empty so a response with no matches carries an empty list, not null.
            Contracts = new List<ContractListInformation>();
        }
        [DataMember(IsRequired = true)]
        public List<ContractListInformation> Contracts { get; set; }
    }
}
