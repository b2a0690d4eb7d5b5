/*
 * Data contract linking a user menu item to a user, with its own id, an access count, a last
 * access time and a list position. The constructor sets the three ids to Guid.Empty; AccessCount
 * and PositionInList start at zero and LastAccess at DateTime.MinValue until assigned.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class UserMenuItemAndUserXLinkInformation
    {
        public UserMenuItemAndUserXLinkInformation()
        {
            Id = Guid.Empty;
            UserMenuItemId = Guid.Empty;
            UserId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UserMenuItemId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }

        [DataMember(IsRequired = true)]
        public int AccessCount { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime LastAccess { get; set; }

        [DataMember(IsRequired = true)]
        public int PositionInList { get; set; }
    }
}
