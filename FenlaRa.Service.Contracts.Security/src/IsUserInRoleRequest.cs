/*
 * Asks about role membership by role name as a string, unlike the permission requests, which use
 * integer identifiers or Guids.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class IsUserInRoleRequest : BaseRequest
    {
        public IsUserInRoleRequest()
        {
            this.Role = string.Empty;
        }
        [DataMember(IsRequired = true)]
        public string Role { get; set; }
    }

}
