/*
 * Names a shipment head and a contract head for the call that changes that shipment's items'
 * contract items. Both ids are flagged IsRequired and start as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
   
    public class ChangeShipmentItemsContractItemsRequest : BaseRequest
    {   
        public ChangeShipmentItemsContractItemsRequest()
        {
            ShipmentHeadId = Guid.Empty;
            ContractHeadId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid ShipmentHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ContractHeadId { get; set; }
    }
}
