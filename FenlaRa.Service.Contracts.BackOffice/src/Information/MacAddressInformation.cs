/*
 * Describes one network adapter's MAC address as four text fields: address, name, description and
 * type.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class MacAddressInformation
    {
        /// <summary>
        /// Each string starts empty rather than null, so reading a default instance needs no null
        /// checks.
        /// </summary>
        public MacAddressInformation()
        {
            Address = string.Empty;
            Name = string.Empty;
            Description = string.Empty;
            Type = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string Address { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public string Type { get; set; }
    }
}
