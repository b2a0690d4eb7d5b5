/*
 * Mirror of the position save: one role and a list of positions. The default Role carries a random
 * Id and the default position list is empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class SaveRoleAndPositionsRequest : BaseRequest
    {
        public SaveRoleAndPositionsRequest()
        {
            this.Role = new RoleInformation();
            this.Positions = new System.Collections.Generic.List<PositionInformation>();
        }
        [DataMember(IsRequired = true)]
        public RoleInformation Role { get; set; }
        [DataMember(IsRequired = true)]
        public System.Collections.Generic.List<PositionInformation> Positions { get; set; }
    }

}
