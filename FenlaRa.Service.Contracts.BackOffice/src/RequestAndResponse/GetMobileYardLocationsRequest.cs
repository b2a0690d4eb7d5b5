/*
 * Sends a list of yard ids whose locations are wanted. The list starts empty, so callers can Add
 * ids directly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetMobileYardLocationsRequest : BaseRequest
    {
        public GetMobileYardLocationsRequest()
        {
            YardIdList = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public List<Guid> YardIdList { get; set; }
    }
}
