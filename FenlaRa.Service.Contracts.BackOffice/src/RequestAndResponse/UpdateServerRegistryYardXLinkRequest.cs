/*
 * Request linking one server registry entry, by Guid, to a list of yard Guids.
 */
#region

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class UpdateServerRegistryYardXLinkRequest : BaseRequest
    {
        public UpdateServerRegistryYardXLinkRequest()
        {
            ServerRegistryId = Guid.Empty;
            // The list starts empty, so an unfilled request carries no yards, and duplicate ids
            // are not filtered here.
            YardIdList = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public Guid ServerRegistryId { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> YardIdList { get; set; }
    }
}
