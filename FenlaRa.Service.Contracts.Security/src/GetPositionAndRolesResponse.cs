/*
 * Returns one position with its roles. Both members are created in the constructor, so a response
 * built in code sends an empty position and an empty role list rather than nulls.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetPositionAndRolesResponse : BaseResponse
    {
        public GetPositionAndRolesResponse()
        {
            this.Position = new PositionInformation();
            this.Roles = new System.Collections.Generic.List<RoleInformation>();
        }
        [DataMember(IsRequired = true)]
        public PositionInformation Position { get; set; }
        [DataMember(IsRequired = true)]
        public System.Collections.Generic.List<RoleInformation> Roles { get; set; }
    }

}
