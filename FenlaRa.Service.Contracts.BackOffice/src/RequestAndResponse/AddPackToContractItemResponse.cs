/*
 * Returns the contract item created or updated when a pack is added to a contract item; it starts
 * null until a handler assigns it.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains the new contract item for the response
    /// </summary>
    public class AddPackToContractItemResponse : BaseResponse
    {
        public AddPackToContractItemResponse()
        {
            NewContractItem = null;
        }

        [DataMember(IsRequired = true)]
        public ContractItemInformation NewContractItem { get; set; }
    }
}
