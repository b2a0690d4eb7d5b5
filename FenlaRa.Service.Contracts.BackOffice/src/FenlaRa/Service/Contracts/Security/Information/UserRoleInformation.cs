/*
 * Plain data holder linking a user and a yard to a role, giving the role type both as text and as
 * a number.
 */
using System;

namespace FenlaRa.Service.Contracts.Security.Information
{
    public class UserRoleInformation
    {
        public Guid UserId { get; set; }
        public Guid YardId { get; set; }
        public string RoleType { get; set; }
        public int RoleTypeNumber { get; set; }
        public string RoleName { get; set; }
    }
}
