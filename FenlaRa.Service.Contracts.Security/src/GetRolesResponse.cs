/*
 * Carries the role list, created empty so callers can add to it or enumerate it without a null
 * check.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetRolesResponse : BaseResponse
    {
        public GetRolesResponse()
        {
            this.Roles = new System.Collections.Generic.List<RoleInformation>();
        }
        [DataMember(IsRequired = true)]
        public System.Collections.Generic.List<RoleInformation> Roles { get; set; }
    }
}
