/*
 * Requests roles and positions for one yard, given by YardId, which stays Guid.Empty unless the
 * caller sets it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetRolesPositionPermissionRequest : BaseRequest
    {
        public GetRolesPositionPermissionRequest()
        {
            this.YardId = Guid.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
