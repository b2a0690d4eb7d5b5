/*
 * Response returning contract, shipment and pack list numbers as long values.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveSpotContractResponse : BaseResponse
    {
        public SaveSpotContractResponse()
        {
            // All three start at zero, so a response that is never filled in shows zero for each.
            ContractNumber = 0;
            ShipmentNumber = 0;
            PackListNumber = 0;
        }
        [DataMember(IsRequired = true)]
        public long ContractNumber { get; set; }

        [DataMember(IsRequired = true)]
        public long PackListNumber { get; set; }

        [DataMember(IsRequired = true)]
        public long ShipmentNumber { get; set; }
    }
}
