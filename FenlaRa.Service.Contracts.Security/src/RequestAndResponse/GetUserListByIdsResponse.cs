/*
 * Returns UserListInformation entries for the requested ids, in a list created empty so that by
 * default the response does not send a null collection.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.Security.RequestAndResponse
{
    public class GetUserListByIdsResponse : BaseResponse
    {
        public GetUserListByIdsResponse()
        {
            this.UsersInformation = new List<UserListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<UserListInformation> UsersInformation { get; set; }
    }
}
