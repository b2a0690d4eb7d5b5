/*
 * Asks for one role and its positions by RoleId, which stays Guid.Empty until the caller sets it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetRoleAndPositionsRequest : BaseRequest
    {
        public GetRoleAndPositionsRequest()
        {
            this.RoleId = Guid.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid RoleId { get; set; }
    }
}
