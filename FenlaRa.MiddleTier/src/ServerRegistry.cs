/*
 * Describes one registered server: its name, IP address, distributor and active flags and
 * timestamps, tied to one Version by VersionId and to any number of MAC addresses and yards
 * through its two collections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenlaRa.MiddleTier
{
    public class ServerRegistry
    {
        public ServerRegistry()
        {
            // Both collections start empty rather than null, so a caller can add MAC addresses or
            // yard links to a new instance without a null check.
            this.ServerMacAddresses = new HashSet<ServerMacAddress>();
            this.ServerRegistryYardXLinks = new HashSet<ServerRegistryYardXLink>();
        }

        public System.Guid Id { get; set; }
        public System.Guid VersionId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string IpAddress { get; set; }
        public bool IsDistributor { get; set; }
        public bool IsActive { get; set; }
        public System.DateTime DateCreated { get; set; }
        public Nullable<System.DateTime> DateModified { get; set; }

        public virtual ICollection<ServerMacAddress> ServerMacAddresses { get; set; }
        public virtual Version Version { get; set; }
        public virtual ICollection<ServerRegistryYardXLink> ServerRegistryYardXLinks { get; set; }
    }
}
