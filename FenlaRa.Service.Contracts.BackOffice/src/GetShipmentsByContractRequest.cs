/*
 * Request contract carrying one required contract id, which the constructor starts at Guid.Empty,
 * for the shipments-by-contract call.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShipmentsByContractRequest : BaseRequest
    {
        public GetShipmentsByContractRequest()
        {
            ContractId = Guid.Empty;
        }

        [DataMember(IsRequired = true)] public Guid ContractId { get; set; }
    }
}
