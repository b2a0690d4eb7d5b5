/*
 * Carries a shortcut for editing as a data contract: its name, the application path or URL, the
 * icon bytes, a disabled flag, and the list of positions it can take, each a
 * ShortcutPositionInformation.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [System.Runtime.Serialization.DataContract]
    // ReSharper disable once InconsistentNaming
    public class ShortcutEditInformation
    {
        public ShortcutEditInformation()
        {
            Id = System.Guid.Empty;
            Name = string.Empty;
            AppPathOrUrl = string.Empty;
            // IconImage starts as a zero-length array and Positions as an empty list, not null, so
            // a new instance can be iterated or measured without null checks.
            IconImage = new byte[0];
            IsDisabled = false;
            Positions = new List<ShortcutPositionInformation>();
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
        
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public List<ShortcutPositionInformation> Positions { get; set; }
    }
}
