/*
 * Request for contracts in one yard, filtered by a status code sent as an int.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetContractsByStatusRequest : BaseRequest
    {
        public GetContractsByStatusRequest()
        {
            // Defaults to the NonVoidUnFinished member of ContractStatusType, cast to int because
            // the property is an int.
            ContractStatus = (int)ContractStatusType.NonVoidUnFinished;
            YardId = Guid.Empty;
        }
        [DataMember(IsRequired = true)]
        public int ContractStatus { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
