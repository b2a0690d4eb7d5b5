/*
 * Identifies one version by name, description and an integer Sequence. It gathers the client and
 * server registry entries and the database update and status logs that refer to it.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class Version
    {
        /// <summary>
        /// All four collections begin empty.
        /// </summary>
        public Version()
        {
            this.ClientRegistries = new HashSet<ClientRegistry>();
            this.DatabaseUpdateLogs = new HashSet<DatabaseUpdateLog>();
            this.DatabaseUpdateStatusLogs = new HashSet<DatabaseUpdateStatusLog>();
            this.ServerRegistries = new HashSet<ServerRegistry>();
        }
    
        public System.Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// A plain int that starts at zero. Nothing in this class keeps it unique or ordered across
        /// versions.
        /// </summary>
        public int Sequence { get; set; }
    
        public virtual ICollection<ClientRegistry> ClientRegistries { get; set; }
        public virtual ICollection<DatabaseUpdateLog> DatabaseUpdateLogs { get; set; }
        public virtual ICollection<DatabaseUpdateStatusLog> DatabaseUpdateStatusLogs { get; set; }
        public virtual ICollection<ServerRegistry> ServerRegistries { get; set; }
    }
}
