using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Defines a request object used by <see cref="IChangeShipmentContractRequestHandler"/> to process a "ChangeShipmentContract" request.
    /// </summary>
    public class ChangeShipmentContractRequest : BaseRequest
    {
        public ChangeShipmentContractRequest()
        {
            // Every listed shipment is moved to the single ContractHeadId; an empty list moves
            // none.
            ShipmentHeadIdList = new List<Guid>();
            ContractHeadId = Guid.Empty;
        }

        /// <summary>
        /// List shipment head ids
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> ShipmentHeadIdList { get; set; }

        /// <summary>
        /// Contract Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ContractHeadId { get; set; }
    }
}
