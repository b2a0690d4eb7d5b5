/*
 * Request for the pack lists of a contract, with an optional pack id held as a nullable Guid.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPackListsForShipmentRequest : BaseRequest
    {
        public GetPackListsForShipmentRequest()
        {
            ContractId = Guid.Empty;
            // Holds Guid.Empty at construction; null is a separate value the property can also
            // take.
            PackIdToInclude = Guid.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid ContractId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? PackIdToInclude { get; set; }
    }
}
