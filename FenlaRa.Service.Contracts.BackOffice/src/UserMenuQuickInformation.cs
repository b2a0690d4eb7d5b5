/*
 * Data contract for one user's menu entry: name, caption, item id, controller and view names, an
 * icon brush resource name, the id of its user link, and access count, last access and list
 * position. The constructor sets Name and Caption to empty strings and UserMenuItemId to
 * Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class UserMenuQuickInformation
    {
        public UserMenuQuickInformation()
        {
            Name = string.Empty;
            UserMenuItemId = Guid.Empty;
            Caption = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UserMenuItemId { get; set; }

        [DataMember(IsRequired = true)]
        public string Caption { get; set; }

        /// <summary>
        /// ControllerName, ViewName and IconBrushResource get no starting value, so they are null
        /// until assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ControllerName { get; set; }

        [DataMember(IsRequired = true)]
        public string ViewName { get; set; }

        [DataMember(IsRequired = true)]
        public string IconBrushResource { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UserMenuItemAndUserXLinkId { get; set; }

        [DataMember(IsRequired = true)]
        public int AccessCount { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime LastAccess { get; set; }

        [DataMember(IsRequired = true)]
        public int PositionInList { get; set; }
    }
}
