/*
 * Returns matches as UserListInformation entries, the same shape GetUsersResponse uses, in a list
 * created empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class SearchUsersResponse: BaseResponse
    {
        public SearchUsersResponse()
        {
            this.Users = new System.Collections.Generic.List<UserListInformation>();
        }
        [DataMember(IsRequired = true)]
        public System.Collections.Generic.List<UserListInformation> Users { get; set; }
    }
}
