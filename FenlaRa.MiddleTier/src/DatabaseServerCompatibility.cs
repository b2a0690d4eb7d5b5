/*
 * Pairs a database version string with a server version string.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class DatabaseServerCompatibility
    {
        public System.Guid Id { get; set; }
        public string DatabaseVersion { get; set; }
        public string ServerVersion { get; set; }
    }
}
