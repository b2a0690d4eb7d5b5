/*
 * Pairs one integer role identifier with its permission flag. With the defaults of zero and false,
 * an unfilled entry reports no permission for identifier zero.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.Security
{
    [DataContract]
    public class RolePermissionInformation
    {
        public RolePermissionInformation()
        {
            this.RoleIdentifier = 0;
            this.RolePermission = false;
        }
        [DataMember(IsRequired = true)]
        public int RoleIdentifier { get; set; }
        [DataMember(IsRequired = true)]
        public bool RolePermission { get; set; }
    }
}
