/*
 * Connection details for an archive: an int key, an optional database type code, and server,
 * archive name, login and password strings.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class MountedArchive
    {
        public int ID { get; set; }
        public Nullable<int> DBType { get; set; }
        public string Server { get; set; }
        public string Archive { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
    }
}
