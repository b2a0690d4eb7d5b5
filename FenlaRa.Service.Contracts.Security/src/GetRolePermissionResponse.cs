/*
 * Answers a single role permission check; HasRolePermission starts false, so a response left unset
 * reads as no permission.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetRolePermissionResponse : BaseResponse
    {
        public GetRolePermissionResponse()
        {
            this.HasRolePermission = false;
        }
        [DataMember(IsRequired = true)]
        public bool HasRolePermission { get; set; }
    }
}
