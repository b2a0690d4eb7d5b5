/*
 * Request that voids one contract by id and carries the void reason as a VoidReasonInformation.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class VoidSpotContractRequest : BaseRequest
    {
        public VoidSpotContractRequest()
        {
            ContractId = Guid.Empty;
            // VoidReason starts null, so a caller must assign one before the request carries a
            // reason.
            VoidReason = null;
        }
        [DataMember(IsRequired = true)]
        public Guid ContractId { get; set; }

        [DataMember(IsRequired = true)]
        public VoidReasonInformation VoidReason { get; set; }
    }
}
