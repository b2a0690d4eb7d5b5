/*
 * Describes one numbered storage tier: a base path, database connection details, and copy and
 * purge options, each paired with a day count.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public class StorageTier
    {
        public int TierNbr { get; set; }
        /// <summary>
        /// Every option field is a nullable int, so an unset value is null rather than zero.
        /// </summary>
        public Nullable<int> TierType { get; set; }
        public string BasePath { get; set; }
        public string DBInstance { get; set; }
        public string DBName { get; set; }
        public string DBUserName { get; set; }
        public string DBPassword { get; set; }
        public Nullable<int> CopyOption { get; set; }
        public Nullable<int> CopyAfterDays { get; set; }
        public Nullable<int> PurgeOption { get; set; }
        public Nullable<int> PurgeAfterDays { get; set; }
        public Nullable<int> Edited { get; set; }
    }
}
