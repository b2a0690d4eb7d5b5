/*
 * Returns one role with its positions. The default Role gets a fresh random Id from the
 * RoleInformation constructor, so an unfilled response still carries a non-empty id.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetRoleAndPositionsResponse : BaseResponse
    {
        public GetRoleAndPositionsResponse()
        {
            this.Role = new RoleInformation();
            this.Positions = new System.Collections.Generic.List<PositionInformation>();
        }
        [DataMember(IsRequired = true)]
        public System.Collections.Generic.List<PositionInformation> Positions { get; set; }
        [DataMember(IsRequired = true)]
        public RoleInformation Role { get; set; }
    }
}
