/*
 * Names a pack and the pack list to remove it from, with both given as Guids.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// RemovePackFromPackListRequest
    /// </summary>
    public class RemovePackFromPackListRequest : BaseRequest
    {
        public RemovePackFromPackListRequest()
        {
            // Both ids start as Guid.Empty and must be set by the caller, since both members are
            // marked as required for serialization.
            PackId = Guid.Empty;
            PackListId = Guid.Empty;
        }

        /// <summary>
        /// PackId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid PackId { get; set; }

        /// <summary>
        /// PackListId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid PackListId { get; set; }
    }
}
