/*
 * Holds one record of a database update outcome for a server registry entry, with a Version
 * string, a VersionId and a Version1 reference that are each set independently.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class DatabaseUpdateStatusLog
    {
        public System.Guid Id { get; set; }
        public System.Guid ServerRegistryId { get; set; }
        public string Version { get; set; }
        public System.Guid VersionId { get; set; }
        public int Type { get; set; }
        public bool Successful { get; set; }
        public System.DateTime DateCreated { get; set; }
    
        public virtual Version Version1 { get; set; }
    }
}
