/*
 * Describes one place a shortcut can be put, with an Id, a name, a description, and a flag for
 * whether the shortcut is currently in it.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [System.Runtime.Serialization.DataContract]
    // ReSharper disable once InconsistentNaming
    public class ShortcutPositionInformation
    {
        public ShortcutPositionInformation()
        {
            // Only Id is set. Name and Description start null on a new instance.
            Id = System.Guid.Empty;
        }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string Name { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string Description { get; set; }

        /// <summary>
        /// This is the only optional member in the contract. A message that leaves it out still
        /// deserializes, and the flag stays false.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool ShortcutIsInPosition { get; set; }
    }
}
