/*
 * Request carrying both a single YardId and a list of YardIds, plus an integer DrawerStatus and an
 * IncludeInactive flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetDrawersByYardRequest : BaseRequest
    {
        public GetDrawersByYardRequest()
        {
            YardId = Guid.Empty;
            YardIds = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> YardIds { get; set; }

        /// <summary>
        /// DrawerStatus is a plain int with no default set here, so an unset request sends 0.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int DrawerStatus { get; set; }

        [DataMember(IsRequired = true)]
        public bool IncludeInactive { get; set; }
    }
}
