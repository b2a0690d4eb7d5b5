/*
 * Pairs a source and a target unit name with a ratio between them.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System.Runtime.Serialization;

    [DataContract]
    public class UnitConversionInformation
    {
        public UnitConversionInformation()
        {
            this.SourceUnit = string.Empty;
            this.TargetUnit = string.Empty;
            // The ratio defaults to 0.0, so an unset instance turns any amount into zero if used
            // as a multiplier.
            this.ConversionRatio = 0.0;
        }

        [DataMember(IsRequired = true)]
        public string SourceUnit { get; set; }

        [DataMember(IsRequired = true)]
        public string TargetUnit { get; set; }

        [DataMember(IsRequired = true)]
        public double ConversionRatio { get; set; }
    }
}
