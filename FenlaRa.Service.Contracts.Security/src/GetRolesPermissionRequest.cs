/*
 * Batch form of the role permission check: one yard and a list of integer role identifiers, with
 * an empty list as the default.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetRolesPermissionRequest : BaseRequest
    {
        public GetRolesPermissionRequest()
        {
            // UserId is an inherited member; it is reset to Guid.Empty alongside the declared
            // ones.
            this.UserId = Guid.Empty;
            this.YardId = Guid.Empty;
            this.RoleIdentifiers = new System.Collections.Generic.List<int>();
        }
        [DataMember(IsRequired = true)]
        public List<int> RoleIdentifiers { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
