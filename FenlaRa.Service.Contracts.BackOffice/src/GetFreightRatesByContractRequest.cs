/*
 * Request for the freight rates tied to one contract head, with an optional carrier id held as a
 * nullable Guid.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetFreightRatesByContractRequest : BaseRequest
    {
        public GetFreightRatesByContractRequest()
        {
            ContractHeadId = Guid.Empty;
            // CarrierId starts null, unlike ContractHeadId, which starts as Guid.Empty.
            CarrierId = null;
        }
        [DataMember(IsRequired = true)]
        public Guid? CarrierId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid ContractHeadId { get; set; }
    }
}
