/*
 * Request selecting pack lists by one required ContractId Guid, which the constructor sets to
 * Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetPackListsByContractRequest : BaseRequest
    {
        public GetPackListsByContractRequest()
        {
            ContractId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid ContractId { get; set; }
    }
}
