using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains information needed to get packs by pack status.
    /// </summary>
    public class GetPacksByPackStatusRequest : BaseRequest
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetPacksByPackStatusRequest()
        {
            // Closed is the default filter, so a caller that leaves PackStatus alone gets closed
            // packs.
            PackStatus = PackStatus.Closed;
            // An empty list is sent rather than null because YardIds is a required member.
            YardIds = new List<Guid>();
            UseInventoryPrintDescription = false;
        }

        /// <summary>
        /// PackStatus
        /// </summary>
        [DataMember(IsRequired = true)]
        public PackStatus PackStatus { get; set; }

        /// <summary>
        /// A list of yard ids
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> YardIds { get; set; }

        /// <summary>
        /// Selects which description text the returned packs carry; false by default.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool UseInventoryPrintDescription { get; set; }
    }
}
