/*
 * Asks for shipped amounts of one contract item, whose id is flagged IsRequired and starts as
 * Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetContractItemShippedAmountsRequest : BaseRequest
    {
        public GetContractItemShippedAmountsRequest()
        {
            ContractItemId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid ContractItemId { get; set; }
    }
}
