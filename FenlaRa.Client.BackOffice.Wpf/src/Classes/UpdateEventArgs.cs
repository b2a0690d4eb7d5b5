/*
 * Carries the server, database and client versions together with flags saying which database
 * schema, data and finalization steps apply, whether the server is compatible with the database,
 * whether there is a single server and whether the update is bypassed.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class UpdateEventArgs
    {
        public FenlaRaVersions FenlaRaVersions { get; set; }

        public bool IsDatabaseSchemaUpdateRequired { get; set; }

        public bool IsDatabaseDataUpdateRequired { get; set; }

        public bool IsDatabaseFinalizationRequired { get; set; }

        public bool IsServerCompatibleWithDatabase { get; set; }

        public bool HasDatabaseFinalizationBeenRun { get; set; }

        public bool IsSingleServer { get; set; }

        public bool BypassUpdate { get; set; }
    }

    public class FenlaRaVersions
    {
        public Version ServerVersion { get; set; }

        public Version DatabaseVersion { get; set; }

        public Version ClientVersion { get; set; }
    }
}
