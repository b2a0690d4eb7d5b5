/*
 * One report row pairing a user (Id, user name, first and last name) with a position (Id, name and
 * description) and a role with its description.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class UserPositionReportInformation
    {
        public UserPositionReportInformation()
        {
            // Every string starts empty and both Ids start as Guid.Empty, so a default row can be
            // read without null checks.
            UserId = Guid.Empty;
            UserName = String.Empty;
            FirstName = String.Empty;
            LastName = String.Empty;
            PositionId = Guid.Empty;
            PositionName = String.Empty;
            PositionDescription = String.Empty;
            Role = String.Empty;
            RoleDescription = String.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }

        [DataMember(IsRequired = true)]
        public string UserName { get; set; }

        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }

        [DataMember(IsRequired = true)]
        public string LastName { get; set; }

        [DataMember(IsRequired = true)]
        public Guid PositionId { get; set; }

        [DataMember(IsRequired = true)]
        public string PositionName { get; set; }

        [DataMember(IsRequired = true)]
        public string PositionDescription { get; set; }

        /// <summary>
        /// Role and RoleDescription are plain strings, not Ids, so the row carries no key for the
        /// role.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Role { get; set; }

        [DataMember(IsRequired = true)]
        public string RoleDescription { get; set; }
    }
}
