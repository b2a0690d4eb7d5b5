/*
 * Describes one menu entry offered to a user as a data contract: an id, a name, a display caption,
 * the controller and view names it carries, an icon brush resource key and a disabled flag.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class UserMenuItemInformation
    {
        public UserMenuItemInformation()
        {
            Id = Guid.Empty;
            Name = string.Empty;
            Caption = string.Empty;
            ControllerName = string.Empty;
            ViewName = string.Empty;
            IconBrushResource = string.Empty;
            // IsDisabled starts false, so a newly built item is enabled unless a caller sets it,
            // and all string members start empty rather than null.
            IsDisabled = false;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public string Caption { get; set; }

        [DataMember(IsRequired = true)]
        public string ControllerName { get; set; }

        [DataMember(IsRequired = true)]
        public string ViewName { get; set; }

        [DataMember(IsRequired = true)]
        public string IconBrushResource { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }
    }
}
