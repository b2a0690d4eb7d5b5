/*
 * Returns one RolePermissionInformation per checked role, pairing each identifier with its flag;
 * the list starts empty, not null, for a response built in code.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetRolesPermissionResponse : BaseResponse
    {
        public GetRolesPermissionResponse()
        {
            this.RolePermissions = new System.Collections.Generic.List<RolePermissionInformation>();
        }
        [DataMember(IsRequired = true)]
        public List<RolePermissionInformation> RolePermissions { get; set; }
    }
}
