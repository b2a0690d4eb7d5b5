/*
 * Asks for users by a list of ids. The list starts empty, so an unfilled request sends an empty
 * list.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.Security.RequestAndResponse
{
    public class GetUserListByIdsRequest : BaseRequest
    {
        public GetUserListByIdsRequest()
        {
            this.UserIds = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public List<Guid> UserIds { get; set; }
    }
}
