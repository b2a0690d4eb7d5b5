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
    }
}
