/*
 * Sends one position with its roles to be saved. The default Position has Guid.Empty as its Id,
 * while any default RoleInformation gets a random one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class SavePositionAndRolesRequest : BaseRequest
    {
        public SavePositionAndRolesRequest()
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
