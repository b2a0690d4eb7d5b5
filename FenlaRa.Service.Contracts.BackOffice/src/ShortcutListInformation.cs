/*
 * Holds the shortcut fields shown in a list. These are the same Id, name, path or URL, icon and
 * disabled flag as ShortcutEditInformation, without the positions list.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [System.Runtime.Serialization.DataContract]
    // ReSharper disable once InconsistentNaming
    public class ShortcutListInformation
    {
        public ShortcutListInformation()
        {
            Id = System.Guid.Empty;
            Name = string.Empty;
            AppPathOrUrl = string.Empty;
            // IsDisabled is not set here, so it keeps its default of false. IconImage starts as a
            // zero-length array, not null.
            IconImage = new byte[0];
        }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string Name { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string AppPathOrUrl { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public byte[] IconImage { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }
        
    }
}
