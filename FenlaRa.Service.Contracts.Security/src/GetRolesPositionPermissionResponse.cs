/*
 * Returns roles and positions as two separate lists. Both are created empty in the constructor, so
 * a response built in code does not send them as null unless they are reassigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetRolesPositionPermissionResponse : BaseResponse
    {
        public GetRolesPositionPermissionResponse()
        {
            this.Roles = new System.Collections.Generic.List<RoleInformation>();
            this.Positions = new System.Collections.Generic.List<PositionInformation>();
        }
        [DataMember(IsRequired = true)]
        public List<PositionInformation> Positions { get; set; }
        [DataMember(IsRequired = true)]
        public List<RoleInformation> Roles { get; set; }
    }
}
