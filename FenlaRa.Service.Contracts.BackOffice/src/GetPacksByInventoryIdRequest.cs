/*
 * Asks for the packs of one inventory, filtered by a numeric pack status code.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetPacksByInventoryIdRequest : BaseRequest
    {
        public GetPacksByInventoryIdRequest()
        {
            InventoryId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

        /// <summary>
        /// A plain int code that stays 0 when it is not assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int PackStatusFilter { get; set; }
    }
}
