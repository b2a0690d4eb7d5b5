/*
 * Stores a double ratio between a source and a target unit, both named by strings; using it with
 * the decimal weights needs an explicit cast.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class UnitConversion
    {
        public System.Guid Id { get; set; }
        public string Source { get; set; }
        public string Target { get; set; }
        public string SourceUnit { get; set; }
        public string TargetUnit { get; set; }
        public double ConversionRatio { get; set; }
    }
}
