using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Enum defining the different weight units
    /// </summary>
    public enum ConversionWeight
    {
        /// <summary>
        /// Ordinal values; inserting a unit shifts every stored unit.
        /// </summary>
        CW,
        LB,
        GT,
        KG,
        LD,
        EA,
        ST,
        NT,
        MT,
        Actual,
        PerPound,
        TN,
        Ton,
        Tons
    }
}
