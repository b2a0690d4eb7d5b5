using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Mobile response for saving a Pack Shipment
    /// </summary>
    public class SaveMobilePackListResponse : SavePackListResponse
    {
        /// <summary>
        /// A list of contract items that the user can assign the new packs to
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<ContractItemInformation> AvailableItems { get; set; }
    }
}
