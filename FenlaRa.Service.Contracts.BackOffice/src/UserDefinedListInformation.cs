/*
 * Describes a user-defined list: its id, the CodeMast text, a disabled flag, a last-update time
 * and the values it holds as UserDefinedListValueInformation entries.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class UserDefinedListInformation
    {
        public UserDefinedListInformation()
        {
            this.Id = Guid.NewGuid();
            this.CodeMast = string.Empty;
            this.IsDisabled = false;
            this.LastUpdate = DateHelper.Now();
            // The values list starts empty and LastUpdate takes DateHelper.Now(), so a fresh list
            // counts as just updated.
            this.UserDefinedListValues = new List<UserDefinedListValueInformation>();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string CodeMast { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime LastUpdate { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueInformation> UserDefinedListValues { get; set; }
    }
}
