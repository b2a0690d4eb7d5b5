/*
 * Records one database update attempt: when it ran, its version as text and as a VersionId link,
 * whether it succeeded, any exception text, a decimal CompleteIndex and an int type.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class DatabaseUpdateLog
    {
        public System.Guid Id { get; set; }
        public System.DateTime Date { get; set; }
        public string Version { get; set; }
        public System.Guid VersionId { get; set; }
        public bool Successful { get; set; }
        public string Exception { get; set; }
        public decimal CompleteIndex { get; set; }
        public int Type { get; set; }
    
        public virtual Version Version1 { get; set; }
    }
}
