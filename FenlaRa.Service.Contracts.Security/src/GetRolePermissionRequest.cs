/*
 * Asks for a role permission check at one yard, with the role given as an integer RoleIdentifier
 * rather than a Guid.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetRolePermissionRequest : BaseRequest
    {
        public GetRolePermissionRequest()
        {
            // UserName and UserId are not declared here and so are inherited members; the
            // constructor resets them together with the declared ones, so UseLogin false and
            // RoleIdentifier zero are the starting values.
            this.UseLogin = false;
            this.UserName = string.Empty;
            this.Password = string.Empty;
            this.UserId = Guid.Empty;
            this.YardId = Guid.Empty;
            this.RoleIdentifier = 0;
        }
        [DataMember(IsRequired = true)]
        public string Password { get; set; }
        [DataMember(IsRequired = true)]
        public int RoleIdentifier { get; set; }
        [DataMember(IsRequired = true)]
        public bool UseLogin { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
