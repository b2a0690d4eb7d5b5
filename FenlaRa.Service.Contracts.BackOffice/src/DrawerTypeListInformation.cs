/*
 * Holds one drawer type for a list as a data contract. Its Id starts as a fresh Guid on each new
 * instance, and its DrawerType text starts empty, never null.
 */
using System;
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable PropertyCanBeMadeInitOnly.Global
// ReSharper disable UnusedAutoPropertyAccessor.Global

namespace FenlaRa.Service.Contracts.BackOffice
{
    [System.Runtime.Serialization.DataContract]
    public class DrawerTypeListInformation
    {
        public DrawerTypeListInformation()
        {
            Id = Guid.NewGuid();
            DrawerType = string.Empty;

        }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string DrawerType { get; set; }
    }
}
