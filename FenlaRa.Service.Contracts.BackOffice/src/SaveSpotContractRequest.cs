/*
 * Request that saves a spot contract with one shipment and one pack list for a yard, plus a
 * VoidExisting flag.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveSpotContractRequest : BaseRequest
    {
        public SaveSpotContractRequest()
        {
            // Unlike most requests here, the contract, shipment and pack list start null, so a
            // caller must assign each object before the request holds one.
            Contract = null;
            Shipment = null;
			PackList = null;
            YardId = Guid.Empty;
            VoidExisting = false;
        }
        [DataMember(IsRequired = true)]
        public ContractHeadInformation Contract { get; set; }
        [DataMember(IsRequired = true)]
        public PackListHeadInformation PackList { get; set; }
        [DataMember(IsRequired = true)]
        public ShipmentHeadInformation Shipment { get; set; }
        [DataMember(IsRequired = true)]
        public bool VoidExisting { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
