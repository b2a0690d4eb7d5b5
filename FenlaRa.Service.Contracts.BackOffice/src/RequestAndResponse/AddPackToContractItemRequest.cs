using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Use to add a pack to a contract item
    /// </summary>
    public class AddPackToContractItemRequest : BaseRequest
    {
        /// <summary>
        /// All three ids start empty, and Guid.Empty here means no id was given.
        /// </summary>
        public AddPackToContractItemRequest()
        {
            ContractItemId = Guid.Empty;
            PackId = Guid.Empty;
            PackListId = Guid.Empty;
        }

        /// <summary>
        /// ContractItemId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ContractItemId { get; set; }

        /// <summary>
        /// PackId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid PackId { get; set; }

        /// <summary>
        /// PackListId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid PackListId { get; set; }
    }
}
