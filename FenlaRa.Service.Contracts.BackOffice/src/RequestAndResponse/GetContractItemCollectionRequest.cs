using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Use to load a collection of <see cref="ContractItem"/>
    /// </summary>
    public class GetContractItemCollectionRequest : BaseRequest
    {
        /// <summary>
        /// ContractHeadId
        /// </summary>
        [DataMember]
        public Guid ContractHeadId { get; set; }
    }
}
