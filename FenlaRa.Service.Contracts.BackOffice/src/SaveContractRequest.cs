/*
 * Request that saves a contract head together with its shipments and pack lists in one call, and
 * can ask for the new id back. It derives from SessionUpdateRequest and tags itself with the
 * contract head session item type.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveContractRequest : SessionUpdateRequest
    {
        public SaveContractRequest()
        {
            Contract = new ContractHeadInformation();
            Shipments = new List<ShipmentHeadInformation>();
            PackLists = new List<PackListHeadInformation>();
            ReturnNewId = false;
            // The BackOffice. prefix selects the enum rather than the inherited SessionItemType
            // property, whose int slot receives the cast value.
            SessionItemType = (int) BackOffice.SessionItemType.ContractHead;
        }
        [DataMember(IsRequired = true)]
        public ContractHeadInformation Contract { get; set; }

        [DataMember(IsRequired = true)]
        public List<PackListHeadInformation> PackLists { get; set; }

        [DataMember(IsRequired = true)]
        public bool ReturnNewId { get; set; }

        [DataMember(IsRequired = true)]
        public List<ShipmentHeadInformation> Shipments { get; set; }

    }
}
