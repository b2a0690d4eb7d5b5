/*
 * Data contract linking a user menu item to a position by id, with its own id; the constructor
 * sets all three ids to Guid.Empty until the caller fills them.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class UserMenuItemPositionXLinkInformation
    {
        public UserMenuItemPositionXLinkInformation()
        {
            Id = Guid.Empty;
            UserMenuItemId = Guid.Empty;
            PositionId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UserMenuItemId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid PositionId { get; set; }
    }
}
