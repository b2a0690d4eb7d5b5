/*
 * Describes a named image stamp's font name, table name and font settings. Every font setting is
 * nullable, and no Guid key is declared here.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public partial class ImageStamp
    {
        public string StampName { get; set; }
        public string FontName { get; set; }
        public string TableName { get; set; }
        public Nullable<int> FontColor { get; set; }
        public Nullable<int> FontHeight { get; set; }
        public Nullable<int> FontStyle { get; set; }
        public Nullable<short> FontShadow { get; set; }
    }
}
