/*
 * Plain record for one log entry: identifier, entry time, description text, error flag and the
 * step it belongs to.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class SdcToSdxConversionLog
    {
        public System.Guid Id { get; set; }
        public System.DateTime EntryDate { get; set; }
        public string Description { get; set; }
        public bool IsError { get; set; }
        public string ConversionStep { get; set; }
    }
}
